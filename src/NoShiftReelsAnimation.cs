/// <summary>
/// Half-second queue step that carries no data of its own.
/// </summary>
public class NoShiftReelsAnimation : SlotAnimation
{
    public NoShiftReelsAnimation()
    {
        Duration = 0.5f;
    }
}
