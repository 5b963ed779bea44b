/*
 * One-second queue step that keeps the caller's list of symbol swaps with their positions.
 */
using System.Collections.Generic;
using Engine;

public class SwapSymbolAnimation : SlotAnimation
{
    public List<SymbolWithPosition> Swaps;

    public SwapSymbolAnimation(List<SymbolWithPosition> swaps)
    {
        Swaps = swaps;
        Duration = 1f;
    }
}
