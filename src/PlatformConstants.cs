/*
 * Holds the game's static configuration: product identifiers, purchase and sale packages,
 * incentives, persistence back ends and one settings object per integrated service. Static field
 * initializers run first, in declaration order. The static constructor then builds the persistence
 * list, replaces PlatformConfigs with the service configs and fills the incentive fields. Other
 * code reads the public fields directly, looks up a service's settings with GetConfig by exact
 * type, and gets store product ids from GetPackageNames.
 */
using Engine;
using System;
using System.Collections.Generic;
using System.Linq;

public class PlatformConstants
{
    private static List<object> PlatformConfigs = new List<object>();
    public static IPersistence[] Persistence; 

    public static List<Incentive> RetentionIncentives;
    public static Incentive AfterNoonIncentive; 

    public static string FACEBOOK_APP_ID = string.Empty;
    public static string FACEBOOK_STAGING_APP_ID = "YOUR_FACEBOOK_STAGING_APP_ID";
    public static string FACEBOOK_LIKE_URL = string.Empty;

    public static string APP_PREFIX = "gb";
    public static string LINK_SCHEME = "goldenbuffalo";
    public static string GAME_VERSION = "1.0.0";
    public static string STATS_GAME_VERSION = "1.0.0";
    public static string APP_TYPE = "slots";
    public static string REMOTE_BASE = "https://cdn.slotsstudio.example";
    /// <summary>
    /// This is concatenated once at type initialization, so assigning REMOTE_BASE later leaves this
    /// value unchanged.
    /// </summary>
    public static string REMOTE_GAME_BASE = REMOTE_BASE + "/GoldenBuffalo";
    public static string SUPPORT_EMAIL = "support@slotsstudio.example";
    public static string SUPPORT_FAQ = "https://help.slotsstudio.example/hc/en-us";
    public static string HIGHEST_WIN_LEADERBOARD_NAME = "GBHighestWinLeaderboard";
    /// <summary>
    /// Each id is built from APP_PREFIX at initialization, so changing APP_PREFIX afterwards leaves
    /// these ids as they are.
    /// </summary>
    public static PurchaseManager PurchaseManager = new PurchaseManager(new List<PurchasePackage>
        {
            new LegacyPurchasePackage(APP_PREFIX +"_credits_8000000_9999", 2000000f, 8000000f, 300f, 9999f, 0,0,0),
            new LegacyPurchasePackage(APP_PREFIX +"_credits_2500000_4999", 1000000f , 2500000f, 150f, 4999f, 1,0,0),
            new LegacyPurchasePackage(APP_PREFIX +"_credits_900000_1999", 400000f, 900000f, 125f, 1999f, 2,0,0),
            new LegacyPurchasePackage(APP_PREFIX +"_credits_300000_999", 200000f, 300000f, 50f, 999, 3,0,0),
            new LegacyPurchasePackage(APP_PREFIX +"_credits_130000_499", 100000f, 130000f, 30f, 499, 4,0,0),
            new LegacyPurchasePackage(APP_PREFIX +"_credits_40000_199", 40000f, 40000f, 0f, 199f, 5,0,0)
         });
    /// <summary>
    /// These must stay declared above Sales and OOCv2Packages, because static initializers run in
    /// textual order and a field that is not yet initialized reads as null.
    /// </summary>
    private static SalePackage saleForty1199 = new SalePackage(APP_PREFIX + "_credits_900000_1199_sale40off", 900000f, 1199f, 1999f);
    private static SalePackage saleForty1999 = new SalePackage(APP_PREFIX + "_credits_2250000_1999_sale40off", 2250000f, 1999f, 3499f);
    private static SalePackage saleForty2999 = new SalePackage(APP_PREFIX + "_credits_2500000_2999_sale40off", 2500000f, 2999f, 4999f);
    private static SalePackage saleForty9999 = new SalePackage(APP_PREFIX + "_credits_14000000_9999_sale40off", 14000000f, 9999f, 16999f);

    /// <summary>
    /// Both inner lists share saleForty1199 and saleForty9999 and differ only in the middle
    /// package.
    /// </summary>
    public static List<Sale> Sales = new List<Sale> 
    { 
        new Sale( "Sale40Off2", "Sale40Off2", 0.4f, 3, new TimeSpan(1,0,0), new TimeSpan(48, 0, 0), 
            new List<List<SalePackage>> 
            { 
                new List<SalePackage>{ saleForty1199, saleForty2999, saleForty9999 }, 
                new List<SalePackage>{ saleForty1199, saleForty1999, saleForty9999 } 
            })
    };

    public static List<PurchasePackage> OOCv2Packages = new List<PurchasePackage>
        {
            new LegacyPurchasePackage(APP_PREFIX +"_credits_300000_999", 200000f, 300000f, 50f, 999, 3, 0,0),
            new LegacyPurchasePackage(APP_PREFIX +"_credits_130000_499", 100000f, 130000f, 30f, 499, 4, 0,0),
            saleForty1199,
            saleForty1199,
        };    
       
    public static double StartingCredits = 40000;

    static PlatformConstants()
    {
        Persistence = new IPersistence[]
        {
            new LocalFilePersistence()
        };

        // Replaces the empty list from the field initializer. The configs added with Add further
        // down go into this same list, and GetConfig finds them just the same.
        PlatformConfigs = new List<object>() {
            new FlurryConfig("YOUR_FLURRY_API_KEY", "YOUR_FLURRY_SECONDARY_API_KEY"),
            new AdjustConfig("YOUR_ADJUST_APP_TOKEN"),
            new ChartboostConfig("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE"),
            new GooglePaymentConfig("YOUR_GOOGLE_PLAY_LICENSE_KEY"),
            new RateAppConfig("market://details?id=com.ElriRix.GoldenBuffalo"),
            new ApplovinConfig()
        };

        RetentionIncentives = new List<Incentive>
        {
            new RetentionIncentive().Init(1, 25000, 11000),
            new RetentionIncentive().Init(2, 25000, 12000),
            new RetentionIncentive().Init(3, 25000, 13000),
            new RetentionIncentive().Init(5, 25000, 14000),
            new RetentionIncentive().Init(7, 25000, 15000),
        };

        AfterNoonIncentive = new NoonIncentive().Init(10000); 

        PlatformConfigs.Add(new AmplitudeConfig("YOUR_AMPLITUDE_API_KEY", "YOUR_AMPLITUDE_SECRET_KEY"));
        PlatformConfigs.Add(new BugsnagConfig("YOUR_BUGSNAG_API_KEY", Bugsnag.LogSeverity.Error));
        PlatformConfigs.Add(new FacebookGiftConfig
            {
                Gifts = new List<OpenGraphGift>
                {
                    new OpenGraphGift
                    {
                        ObjectId = string.Empty,
                        Title = "Send Credits to your friends",
                        Message = "Gift free credits to your friends",
                        Data = "{\"type\":\"credits\"}"
                    }
                }
            });
        PlatformConfigs.Add(new OOCv2Config { OOCv2PurchasePackage = OOCv2Packages });
    }

    /// <summary>
    /// Matches on the exact runtime type, so a subclass of ConfigType is not found. It returns the
    /// first match, or null when nothing matches or the list is null.
    /// </summary>
    public static ConfigType GetConfig<ConfigType>()
        where ConfigType : class
    {
        if (PlatformConfigs == null)
        {
            return null;
        }
        Type type = typeof(ConfigType);
        return PlatformConfigs.FirstOrDefault(config => config.GetType() == type) as ConfigType;
    }
    public static string[] GetPackageNames()
    {
        // Returns each package's Id in the order PurchaseManager exposes them.
        return PurchaseManager.Packages.Select(p => p.Id).ToArray();
    }
}
