namespace Engine;

/// <summary>A package on sale: Price in cents, down from OriginalPrice.</summary>
public record SalePackage(string Id, float Credits, float Price, float OriginalPrice) : PurchasePackage(Id);
