/*
 * A group achievement entry, known only by its Group name.
 */
namespace Engine.Config;

public class AchievementGroupReward
{
    public string Group;
}
