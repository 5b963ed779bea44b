/*
 * Lobby bundle settings: the full-lobby flag that IsFullLobby reports, plus the high-roller
 * configs.
 */
using System.Collections.Generic;

namespace Engine;

public class BundleConfig
{
    public bool FullLobby;
    public List<HighRollerConfig> HighRollerConfigs = new List<HighRollerConfig>();

    public bool IsFullLobby()
    {
        return FullLobby;
    }
}
