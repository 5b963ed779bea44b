/*
 * Looping one-second step for a scatter win; its notice shows the payout scaled for the bet and
 * user, e.g. "Scatter pays 2,500".
 */
using Engine;

public class WinningScatterAnimation : SlotAnimation
{
    public WinningScatter Scatter;

    public WinningScatterAnimation(WinningScatter scatter, double bet, User user)
    {
        Scatter = scatter;
        Duration = 1f;
        CanLoop = true;
        Notif = "Scatter pays " + scatter.Payout.GetScaledPayout(bet, user).Count.ToString("N0");
    }
}
