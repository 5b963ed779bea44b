/*
 * Mandatory level-up dialog; ToString adds the bet only when HasNewBet, e.g. level 12 with bet
 * 5000 gives "Level up! Level 12, new bet 5,000".
 */
using Engine;

public class ShowLevelUpDialogAnimation : SlotAnimation
{
    public Level Level;
    public bool HasNewBet;
    public double NewBet;

    public ShowLevelUpDialogAnimation()
    {
        Duration = -1f;
        Mandatory = true;
    }

    public override string ToString()
    {
        return "Level up! Level " + Level.LevelNum + (HasNewBet ? ", new bet " + NewBet.ToString("N0") : string.Empty);
    }
}
