/*
 * Keeps running totals per source, for general inflows and for wheel spins, plus the high-roller
 * spin counters and tier start date that SlotMachine.Spin updates.
 */
using System;
using System.Collections.Generic;

namespace Engine;

public class UserStats
{
    public Dictionary<string, double> Inflows = new Dictionary<string, double>();
    public Dictionary<string, double> WheelSpinInflows = new Dictionary<string, double>();
    public DateTime? HighRollerTierStartDate;
    public int HighRollerTotalSpins;
    public int HighRollerTierSpins;

    public void TrackInflow(string source, double amount)
    {
        // A new source starts from 0: tracking 100 then 50 stores 150.
        Inflows[source] = Inflows.GetValueOrDefault(source) + amount;
    }

    public void TrackWheelSpinInflow(string source, double amount)
    {
        WheelSpinInflows[source] = WheelSpinInflows.GetValueOrDefault(source) + amount;
    }
}
