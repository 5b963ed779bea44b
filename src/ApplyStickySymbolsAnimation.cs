/*
 * A one-second animation carrying the sticky symbol buffs to apply.
 */
using System.Collections.Generic;
using Engine;

public class ApplyStickySymbolsAnimation : SlotAnimation
{
    public List<StickySymbolBuff> Stickies;

    public ApplyStickySymbolsAnimation()
    {
        Duration = 1f;
    }
}
