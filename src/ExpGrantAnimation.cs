/*
 * One-second queue step that grants experience from a scatter win, with count, bet and
 * double-experience flags.
 */
using Engine;

public class ExpGrantAnimation : SlotAnimation
{
    public WinningIndependantScatter Item;
    public double Count;
    public bool TriggerExpBar;
    public bool DoubleExp;
    public double FromBetAmount;

    public ExpGrantAnimation()
    {
        Duration = 1f;
    }
}
