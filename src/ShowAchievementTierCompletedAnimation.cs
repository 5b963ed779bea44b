/// <summary>
/// Mandatory dialog step for an achievement tier reward; its negative Duration waits for the player
/// to close it.
/// </summary>
public class ShowAchievementTierCompletedAnimation : SlotAnimation
{
    public Engine.Config.AchievementGroupReward AchievementReward;

    public ShowAchievementTierCompletedAnimation()
    {
        Duration = -1f;
        Mandatory = true;
    }
}
