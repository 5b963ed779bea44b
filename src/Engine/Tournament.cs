/*
 * A machine's tournament window and the spin, bet, win and big-win totals that RecordSpin adds to.
 */
using System;

namespace Engine;

public class Tournament
{
    public string MachineName;
    public DateTime StartDate;
    public DateTime EndDate;
    public int Spins;
    public double TotalBet;
    public double TotalWinnings;
    public int BigWins;
}
