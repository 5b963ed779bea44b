/// <summary>
/// Queue step with no content that lasts exactly the duration it is given.
/// </summary>
public class SpacerAnimation : SlotAnimation
{

    public SpacerAnimation(float duration)
    {
        Duration = duration;
    }
}
