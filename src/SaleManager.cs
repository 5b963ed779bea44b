using Engine;

public class SaleManager
{
    public static SaleManager Instance = new SaleManager();

    /// <summary>
    /// The first sale whose minimum level the user has reached, or null.
    /// </summary>
    public Sale ActiveSale
    {
        get { return PlatformConstants.Sales.Find(s => UserManager.Instance.User.Level.LevelNum >= s.MinimumLevel); }
    }
}
