using System.Collections.Generic;

namespace Engine;

/// <summary>The packages offered when the user is out of credits.</summary>
public class OOCv2Config
{
    public List<PurchasePackage> OOCv2PurchasePackage;
}
