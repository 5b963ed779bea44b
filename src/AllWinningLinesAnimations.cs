using System.Collections.Generic;
using Engine;

/// <summary>
/// The summary of a spin's win; it locks the UI for as long as it plays, longer for bigger wins.
/// </summary>
public class AllWinningLinesAnimations : SlotAnimation
{
    public List<WinningLine> Lines;
    public List<WinningScatter> Scatters;
    public double Total;
    public bool CouldAutoSpin;
    public BigWinType BigWin;
    public string Sound;

    public AllWinningLinesAnimations(List<WinningLine> lines, List<WinningScatter> scatters, double total, bool couldAutoSpin, BigWinType bigWin, string sound)
    {
        Lines = lines;
        Scatters = scatters;
        Total = total;
        CouldAutoSpin = couldAutoSpin;
        BigWin = bigWin;
        Sound = sound;
        Duration = bigWin == BigWinType.EpicWin ? 9f : bigWin == BigWinType.MegaWin ? 6f : bigWin == BigWinType.Not ? 1f : 4f;
        UILockTime = Duration;
        Notif = "Win " + total.ToString("N0");
    }

    public override string ToString()
    {
        return base.ToString() + " (" + BigWin + ")";
    }
}
