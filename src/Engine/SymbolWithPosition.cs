/*
 * A symbol on a payline with its reel (x) and row (y).
 */
namespace Engine;

public class SymbolWithPosition
{
    public Symbol Symbol;
    public int x, y;
}
