/*
 * A sticky symbol buff subtype; spins overlay it like any sticky buff.
 */
namespace Engine;

public class MeltingStickySymbolBuff : StickySymbolBuff
{
}
