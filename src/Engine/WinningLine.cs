/*
 * A line win, with the symbols and their positions that make it.
 */
using System.Collections.Generic;

namespace Engine;

public class WinningLine : Winning
{
    public List<SymbolWithPosition> Symbols = new List<SymbolWithPosition>();
}
