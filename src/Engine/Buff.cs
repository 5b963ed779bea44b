using System;

namespace Engine;

/// <summary>A boost bought or won for one machine, or for every machine when MachineName is null.</summary>
public class Buff
{
    public string MachineName;
    public string Resource = "Credits";
    public DateTime EndDate;
}
