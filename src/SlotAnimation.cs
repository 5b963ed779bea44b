/// <summary>
/// One step of the post-spin queue. A negative Duration waits for the view's OnAnimationComplete;
/// Mandatory steps still show when the player skips; looping ones go back into the queue.
/// </summary>
public class SlotAnimation
{
    public float Duration;
    public float UILockTime;
    public bool Mandatory;
    public bool CanLoop;
    public string Notif;
    public bool RanOnce;

    public override string ToString()
    {
        return GetType().Name + (string.IsNullOrEmpty(Notif) ? string.Empty : ": " + Notif);
    }
}
