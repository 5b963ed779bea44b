/*
 * Totals the counts of resources with a given name; the total is 0 when none match.
 */
using System.Collections.Generic;
using System.Linq;

namespace Engine;

public static class ResourceExtensions
{
    public static double SumResource(this IEnumerable<Resource> resources, string name)
    {
        return resources.Where(r => r.Name == name).Sum(r => r.Count);
    }
}
