/// <summary>
/// An animation whose duration is fixed when it is created.
/// </summary>
public class BonusFragmentResetAnimation : SlotAnimation
{

    public BonusFragmentResetAnimation(float duration)
    {
        Duration = duration;
    }
}
