/*
 * How many lobby wheel spins a level grants on reaching it.
 */
namespace Engine.Config;

public class WheelRewardPayout
{
    public int LevelUpSpinReward;
}
