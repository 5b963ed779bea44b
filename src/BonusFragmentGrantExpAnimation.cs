/*
 * A one-second animation holding a winning, a count, its bet and an Exp bar flag.
 */
using Engine;

public class BonusFragmentGrantExpAnimation : SlotAnimation
{
    public Winning Winning;
    public double Count;
    public double FromBetAmount;
    public bool TriggerExpBar;

    public BonusFragmentGrantExpAnimation()
    {
        Duration = 1f;
    }
}
