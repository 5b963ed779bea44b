/*
 * Half-second queue step that keeps the caller's list of shifts, not a copy.
 */
using System.Collections.Generic;

public class ShiftReelsAnimation : SlotAnimation
{
    public List<int> Shifts;

    public ShiftReelsAnimation(List<int> shifts)
    {
        Shifts = shifts;
        Duration = 0.5f;
    }
}
