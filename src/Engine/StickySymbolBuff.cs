namespace Engine;

/// <summary>Holds a symbol at one reel position (x the reel, y the row) for every spin while it lasts.</summary>
public class StickySymbolBuff : Buff
{
    public Symbol Symbol;
    public int x, y;
    public bool Animated;
}
