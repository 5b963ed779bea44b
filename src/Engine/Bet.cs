/*
 * One selectable bet amount and the lowest user level allowed to choose it.
 */
namespace Engine;

public class Bet
{
    public double BetAmount;
    public int MinLevel;
}
