/*
 * A machine level reached and the credits granted with it.
 */
namespace Engine;

public class MachineLevelUp
{
    public MachineLevel Level;
    public double GrantedCredits;
}
