/*
 * A pay-table entry; its scaled payout is Amount times the bet, e.g. 0.5 × 100 = 50 credits.
 */
namespace Engine;

public class Payout
{
    public Symbol Symbol;
    public int Count;
    public string RewardType = "Credits";
    /// <summary>Paid per unit of bet.</summary>
    public double Amount;

    public Resource GetScaledPayout(double bet, User user)
    {
        return new Resource { Name = RewardType, Count = Amount * bet };
    }
}
