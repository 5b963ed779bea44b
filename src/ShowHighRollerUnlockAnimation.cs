/*
 * Mandatory dialog step whose text, from ToString, names the unlocked high roller room, so Config
 * must be set before it shows.
 */
using Engine;

public class ShowHighRollerUnlockAnimation : SlotAnimation
{
    public HighRollerConfig Config;

    public ShowHighRollerUnlockAnimation()
    {
        Duration = -1f;
        Mandatory = true;
    }

    public override string ToString()
    {
        return "High roller room unlocked: " + Config.Name;
    }
}
