/*
 * Builds the single shared configuration: ten levels with their Exp thresholds and credit grants,
 * lobby wheel spins per level, the lobby bundle, and one five-reel slot machine with its bets,
 * strips, paylines and pay table. Symbol instances are static and shared between the strips and
 * the pay table, and SlotMachine matches them by Name. Users read levels by LevelNum through
 * Instance, and new users take Bundle as their default.
 */
using System.Collections.Generic;
using Engine.Config;

namespace Engine;

/// <summary>
/// Levels, wheel rewards, the lobby bundle and the one machine's settings, built once before first
/// use.
/// </summary>
public class GameConfig
{
    /// <summary>
    /// Symbols with no Type set are Normal; only Seven carries its own match sound.
    /// </summary>
    private static readonly Symbol Cherry = new Symbol { Name = "Cherry" };
    private static readonly Symbol Bell = new Symbol { Name = "Bell" };
    private static readonly Symbol Bar = new Symbol { Name = "Bar" };
    private static readonly Symbol Seven = new Symbol { Name = "Seven", MatchSound = "Audio/SevenMatch" };
    /// <summary>
    /// Wild and Mystery both stand in on paylines, since SlotMachine treats the Wild and HiddenWild
    /// types alike.
    /// </summary>
    private static readonly Symbol Wild = new Symbol { Name = "Wild", Type = "Wild" };
    private static readonly Symbol Mystery = new Symbol { Name = "Mystery", Type = "HiddenWild" };
    /// <summary>
    /// Star and Gem are scatters and Bonus is a bonus symbol: they are counted anywhere in the
    /// window and never paid along a line.
    /// </summary>
    private static readonly Symbol Star = new Symbol { Name = "Star", Type = "Scatter" };
    private static readonly Symbol Gem = new Symbol { Name = "Gem", Type = "Scatter" };
    private static readonly Symbol Bonus = new Symbol { Name = "Bonus", Type = "Bonus" };

    /// <summary>
    /// Declared after the static symbols because static fields initialize in text order; if it were
    /// declared earlier, the machine's strips and pay table would be built from null symbols.
    /// </summary>
    public static GameConfig Instance = new GameConfig();

    /// <summary>
    /// ExpRequired is the total Exp needed to reach a level, checked against all Exp held; e.g.
    /// 2600 Exp at level 1 climbs to level 3 and grants 5000 plus 10000 credits. Each spin adds Exp
    /// equal to its bet, so ten bets of 100 reach level 2.
    /// </summary>
    public List<Level> Levels = new List<Level>
    {
        new Level { LevelNum = 1, ExpRequired = 0, CreditGrant = 0 },
        new Level { LevelNum = 2, ExpRequired = 1000, CreditGrant = 5000 },
        new Level { LevelNum = 3, ExpRequired = 2500, CreditGrant = 10000 },
        new Level { LevelNum = 4, ExpRequired = 5000, CreditGrant = 15000 },
        new Level { LevelNum = 5, ExpRequired = 10000, CreditGrant = 20000 },
        new Level { LevelNum = 6, ExpRequired = 20000, CreditGrant = 30000 },
        new Level { LevelNum = 7, ExpRequired = 35000, CreditGrant = 40000 },
        new Level { LevelNum = 8, ExpRequired = 55000, CreditGrant = 50000 },
        new Level { LevelNum = 9, ExpRequired = 80000, CreditGrant = 75000 },
        new Level { LevelNum = 10, ExpRequired = 120000, CreditGrant = 100000 }
    };

    /// <summary>Lobby wheel spins granted on reaching each level, level 1 first.</summary>
    public List<WheelRewardPayout> WheelRewardPayouts = new List<WheelRewardPayout>
    {
        new WheelRewardPayout { LevelUpSpinReward = 0 },
        new WheelRewardPayout { LevelUpSpinReward = 1 },
        new WheelRewardPayout { LevelUpSpinReward = 1 },
        new WheelRewardPayout { LevelUpSpinReward = 1 },
        new WheelRewardPayout { LevelUpSpinReward = 2 },
        new WheelRewardPayout { LevelUpSpinReward = 1 },
        new WheelRewardPayout { LevelUpSpinReward = 1 },
        new WheelRewardPayout { LevelUpSpinReward = 1 },
        new WheelRewardPayout { LevelUpSpinReward = 1 },
        new WheelRewardPayout { LevelUpSpinReward = 3 }
    };

    /// <summary>
    /// One high-roller entry, whose unlock key is HighRollerUnlock_Vault.
    /// </summary>
    public BundleConfig Bundle = new BundleConfig
    {
        FullLobby = true,
        HighRollerConfigs = new List<HighRollerConfig> { new HighRollerConfig { Name = "Vault", CreditAmount = 100000 } }
    };

    /// <summary>
    /// Tiers go by win over bet, so a 500 win on a 100 bet (ratio 5) is big but not mega. Bets
    /// unlock by level: level 1 sees 100 and 200, and level 5 adds 500 and 1000. Each strip has 14
    /// symbols, and Mystery appears only on the second and third reels. Each payline gives a row
    /// index per reel. Three Stars at bet 100 pay 0.5 × 100 = 50 credits, while three Gems pay Exp
    /// instead. HighRoller is left false here.
    /// </summary>
    public MachineConfig Machine = new MachineConfig
    {
        Name = "ClassicSevens",
        BigWinThreshold = 4,
        MegaWinThreshold = 8,
        UltraWinThreshold = 15,
        MachineRarity = "Common",
        StickyPattern = "Wild",
        SpinningSpeed = 1f,
        Bets = new List<Bet>
        {
            new Bet { BetAmount = 100, MinLevel = 1 },
            new Bet { BetAmount = 200, MinLevel = 1 },
            new Bet { BetAmount = 500, MinLevel = 3 },
            new Bet { BetAmount = 1000, MinLevel = 5 },
            new Bet { BetAmount = 2500, MinLevel = 8 }
        },
        ReelStrips = new List<Symbol[]>
        {
            new[] { Cherry, Bell, Bar, Cherry, Seven, Bell, Wild, Cherry, Star, Bar, Gem, Bell, Bonus, Cherry },
            new[] { Bell, Cherry, Wild, Bar, Cherry, Star, Bell, Seven, Cherry, Mystery, Bar, Gem, Cherry, Bonus },
            new[] { Cherry, Bar, Bell, Star, Cherry, Seven, Wild, Bell, Cherry, Gem, Bar, Bonus, Bell, Mystery },
            new[] { Bar, Cherry, Bell, Seven, Cherry, Wild, Bell, Star, Cherry, Bar, Gem, Cherry, Bonus, Bell },
            new[] { Cherry, Bell, Seven, Bar, Cherry, Star, Bell, Wild, Cherry, Gem, Bar, Bell, Bonus, Cherry }
        },
        Paylines = new List<int[]>
        {
            new[] { 1, 1, 1, 1, 1 },
            new[] { 0, 0, 0, 0, 0 },
            new[] { 2, 2, 2, 2, 2 },
            new[] { 0, 1, 2, 1, 0 },
            new[] { 2, 1, 0, 1, 2 }
        },
        PayTable = new List<Payout>
        {
            new Payout { Symbol = Cherry, Count = 3, Amount = 0.1 },
            new Payout { Symbol = Cherry, Count = 4, Amount = 0.5 },
            new Payout { Symbol = Cherry, Count = 5, Amount = 3 },
            new Payout { Symbol = Bell, Count = 3, Amount = 0.3 },
            new Payout { Symbol = Bell, Count = 4, Amount = 1.5 },
            new Payout { Symbol = Bell, Count = 5, Amount = 6 },
            new Payout { Symbol = Bar, Count = 3, Amount = 0.8 },
            new Payout { Symbol = Bar, Count = 4, Amount = 3 },
            new Payout { Symbol = Bar, Count = 5, Amount = 12 },
            new Payout { Symbol = Seven, Count = 3, Amount = 2 },
            new Payout { Symbol = Seven, Count = 4, Amount = 8 },
            new Payout { Symbol = Seven, Count = 5, Amount = 25 },
            new Payout { Symbol = Wild, Count = 5, Amount = 50 },
            new Payout { Symbol = Star, Count = 3, Amount = 0.5 },
            new Payout { Symbol = Star, Count = 4, Amount = 5 },
            new Payout { Symbol = Star, Count = 5, Amount = 20 },
            new Payout { Symbol = Gem, Count = 3, RewardType = "Exp", Amount = 5 },
            new Payout { Symbol = Bonus, Count = 3, Amount = 5 }
        }
    };
}
