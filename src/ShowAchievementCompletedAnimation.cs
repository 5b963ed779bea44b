/// <summary>
/// Mandatory dialog step for an achievement; its negative Duration waits for the player to close
/// it.
/// </summary>
public class ShowAchievementCompletedAnimation : SlotAnimation
{
    public Engine.Config.Achievement Achievement;

    public ShowAchievementCompletedAnimation()
    {
        Duration = -1f;
        Mandatory = true;
    }
}
