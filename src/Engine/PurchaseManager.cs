/*
 * Holds the purchase packages it was constructed with.
 */
using System.Collections.Generic;

namespace Engine;

public class PurchaseManager
{
    public List<PurchasePackage> Packages;

    public PurchaseManager(List<PurchasePackage> packages)
    {
        Packages = packages;
    }
}
