/*
 * One-second queue step carrying the machine level-up it shows.
 */
using Engine;

public class ShowMachineLevelUpDooberAnimation : SlotAnimation
{
    public MachineLevelUp LevelUp;

    public ShowMachineLevelUpDooberAnimation()
    {
        Duration = 1f;
    }
}
