/*
 * Bundles a spin's bet, result and user; AllWinnings scales each payout by BetAmount, e.g. three
 * Stars at bet 100 give 50 Credits.
 */
using System.Collections.Generic;

namespace Engine;

public class SpinData
{
    public double BetAmount;
    public SpinResult Result = new SpinResult();
    public User User;

    /// <summary>Every winning's payout, scaled by the bet.</summary>
    public List<Resource> AllWinnings()
    {
        return Result.Winnings.ConvertAll(w => w.Payout.GetScaledPayout(BetAmount, User));
    }
}
