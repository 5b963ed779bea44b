/// <summary>
/// Completes once no dialog is open.
/// </summary>
public class WaitForBlockingDialog : SlotAnimation
{
    public WaitForBlockingDialog()
    {
        Duration = -1f;
    }
}
