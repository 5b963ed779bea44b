using System;
using System.Collections.Generic;

namespace Engine;

/// <summary>A sale open to users from MinimumLevel on, with its tiers of packages.</summary>
public record Sale(string Id, string Name, float Discount, int MinimumLevel, TimeSpan StartDelay, TimeSpan Duration, List<List<SalePackage>> Tiers);
