/*
 * A high-roller entry; its unlock key is HighRollerUnlock_ followed by Name, e.g.
 * HighRollerUnlock_Vault.
 */
namespace Engine;

public class HighRollerConfig
{
    public string Name;
    public double CreditAmount;

    public string GetUnlockKey()
    {
        return "HighRollerUnlock_" + Name;
    }
}
