/// <summary>
/// Mandatory dialog step; unless Notif is set, its dialog text is only the type name.
/// </summary>
public class ShowSaleDialogAnimation : SlotAnimation
{
    public ShowSaleDialogAnimation()
    {
        Duration = -1f;
        Mandatory = true;
    }
}
