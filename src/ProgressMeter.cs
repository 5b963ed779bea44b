/// <summary>
/// The in-machine progression meter.
/// </summary>
public class ProgressMeter
{
    public float ResetAnimationTime = 1f;
}
