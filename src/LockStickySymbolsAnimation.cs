/*
 * Half-second queue step carrying the sticky symbol buffs to lock.
 */
using System.Collections.Generic;
using Engine;

public class LockStickySymbolsAnimation : SlotAnimation
{
    public List<StickySymbolBuff> Stickies;

    public LockStickySymbolsAnimation()
    {
        Duration = 0.5f;
    }
}
