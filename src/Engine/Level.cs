/*
 * One level: its number, the total Exp to reach it and the credits granted on reaching it.
 */
namespace Engine;

public class Level
{
    public int LevelNum;
    public double ExpRequired;
    public double CreditGrant;
}
