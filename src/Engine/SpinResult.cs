using System.Collections.Generic;
using Engine.Config;

namespace Engine;

/// <summary>What one spin showed and won. Machine levels, achievements and position shifts have no
/// rules on this machine, so the spin leaves them empty.</summary>
public class SpinResult
{
    public List<Winning> Winnings = new List<Winning>();
    public Symbol[][] Window;
    public List<int> PositionShifts = new List<int>();
    public double SpinExp;
    public MachineLevelUp MachineLevelUp;
    public List<Achievement> CompletedAchievements = new List<Achievement>();
    public List<AchievementGroupReward> CompletedGroupAchievements = new List<AchievementGroupReward>();
}
