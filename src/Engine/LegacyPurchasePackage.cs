namespace Engine;

/// <summary>A store package: BaseCredits grown by PercentMore to Credits, Price in cents, Position in the store.</summary>
public record LegacyPurchasePackage(string Id, float BaseCredits, float Credits, float PercentMore, float Price, int Position, int Badge, int Flags) : PurchasePackage(Id);
