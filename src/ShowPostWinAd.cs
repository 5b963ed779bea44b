/// <summary>
/// Queue step lasting zero seconds, neither mandatory nor looping.
/// </summary>
public class ShowPostWinAd : SlotAnimation
{
    public ShowPostWinAd()
    {
        Duration = 0f;
    }
}
