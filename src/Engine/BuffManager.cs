using System;
using System.Collections.Generic;

namespace Engine;

public class BuffManager
{
    public List<Buff> Buffs = new List<Buff>();

    /// <summary>The unexpired buffs for the machine, or for every machine, on the given resource.</summary>
    public List<Buff> GetValidActiveBuffs(string machineName, string resource)
    {
        return Buffs.FindAll(b => b.EndDate > DateTime.UtcNow && (b.MachineName == null || b.MachineName == machineName) && b.Resource == resource);
    }
}
