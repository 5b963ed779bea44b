namespace Engine.Machine;

public class LobbyWheelMachine
{
    /// <summary>The resource that counts the user's spins of the lobby wheel.</summary>
    public const string SpinAmountKey = "LobbyWheelSpins";
}
