namespace Engine;

/// <summary>
/// A purchasable package known by its Id; the legacy store packages and sale packages extend it.
/// </summary>
public record PurchasePackage(string Id);
