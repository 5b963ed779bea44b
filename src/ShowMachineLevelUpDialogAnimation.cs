/*
 * Mandatory dialog step; ToString joins MachineName, the new level and the granted credits, e.g.
 * "Name reached level 3, 10,000 credits".
 */
using Engine;

public class ShowMachineLevelUpDialogAnimation : SlotAnimation
{
    public string MachineName;
    public MachineLevelUp LevelUp;
    public string Rarity;

    public ShowMachineLevelUpDialogAnimation()
    {
        Duration = -1f;
        Mandatory = true;
    }

    public override string ToString()
    {
        return MachineName + " reached level " + LevelUp.Level.Level + ", " + LevelUp.GrantedCredits.ToString("N0") + " credits";
    }
}
