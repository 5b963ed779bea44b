/*
 * Looping one-second step for a line win; its notice shows the payout scaled for the bet and user,
 * e.g. "Line pays 2,500".
 */
using Engine;

public class WinningLineAnimation : SlotAnimation
{
    public WinningLine Line;

    public WinningLineAnimation(WinningLine line, double bet, User user)
    {
        Line = line;
        Duration = 1f;
        CanLoop = true;
        Notif = "Line pays " + line.Payout.GetScaledPayout(bet, user).Count.ToString("N0");
    }
}
