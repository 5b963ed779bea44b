/*
 * A machine's level number, carried by a machine level-up.
 */
namespace Engine;

public class MachineLevel
{
    public int Level;
}
