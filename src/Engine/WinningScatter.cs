/*
 * A scatter win; it adds no members to the base Winning.
 */
namespace Engine;

public class WinningScatter : Winning
{
}
