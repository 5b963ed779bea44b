/*
 * The winning SlotMachine records for bonus symbols; it adds nothing to Winning.
 */
namespace Engine;

public class BonusWinning : Winning
{
}
