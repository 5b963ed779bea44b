using System.Collections.Generic;

namespace Engine;

public class MachineConfig
{
    public string Name;
    /// <summary>Win over bet above which a win is big, mega or ultra (epic); 0 turns a tier off.</summary>
    public double BigWinThreshold, MegaWinThreshold, UltraWinThreshold;
    public string MachineRarity;
    public bool HighRoller;
    public string StickyPattern;
    public string BetResource = "Credits";
    public float SpinningSpeed;
    public List<Bet> Bets;
    public List<Symbol[]> ReelStrips;
    /// <summary>One row per reel for each line.</summary>
    public List<int[]> Paylines;
    public List<Payout> PayTable;

    /// <summary>The sound of a win whose symbol has none: the larger one from five times the bet.</summary>
    public string GetWinSound(double win, double bet)
    {
        return win / bet >= 5 ? "Audio/WinLarge" : "Audio/WinSmall";
    }
}
