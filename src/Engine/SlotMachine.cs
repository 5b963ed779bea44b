/*
 * Plays one spin of a machine configuration for a user and reports it. Spin takes the bet, draws a
 * three-row window from each reel strip and overlays active sticky buffs. It then scores the
 * paylines, and after them the scatter and bonus symbols, against the pay table through
 * BestPayout. Last, it credits the spin's Exp and every Credits or Exp winning to the user. Spin
 * itself does not call CanSpin, so a caller checks affordability first; GetBetsForLevel filters
 * the bets a level may pick.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Engine;

public class SlotMachine
{
    public const int Rows = 3;

    public MachineConfig Config;

    public SlotMachine(MachineConfig config)
    {
        Config = config;
    }

    /// <summary>
    /// Keeps the config's order; e.g. level 3 gets 100, 200 and 500.
    /// </summary>
    public List<Bet> GetBetsForLevel(int level)
    {
        return Config.Bets.FindAll(b => b.MinLevel <= level);
    }

    /// <summary>
    /// A bet of zero or less is refused, as is a bet above the summed bet resource.
    /// </summary>
    public bool CanSpin(double bet, User user)
    {
        return bet > 0 && user.Resources.Values.SumResource(Config.BetResource) >= bet;
    }

    /// <summary>
    /// Takes the bet, stops each reel at random, pays lines left to right (wilds stand in), scatters
    /// and bonus symbols anywhere, and credits the user with the credits and Exp won and the
    /// spin's own Exp.
    /// </summary>
    public SpinData Spin(double bet, User user)
    {
        // The bet comes off before anything is drawn, so the credits held drop by the bet even on
        // a losing spin.
        user.UpdateResource(new Resource { Name = Config.BetResource, Count = -bet });
        SpinData spin = new SpinData { BetAmount = bet, User = user };
        SpinResult result = spin.Result;
        // Window[reel][row]: each reel shows three consecutive strip symbols starting at a random
        // stop, wrapping at the end; on a 14-symbol strip a stop of 13 shows indices 13, 0 and 1.
        // Random.Range with int bounds excludes the upper bound.
        result.Window = Config.ReelStrips.Select(strip =>
        {
            int stop = UnityEngine.Random.Range(0, strip.Length);
            return Enumerable.Range(0, Rows).Select(row => strip[(stop + row) % strip.Length]).ToArray();
        }).ToArray();
        // One zero shift per reel.
        result.PositionShifts = Config.ReelStrips.ConvertAll(strip => 0);

        if (!string.IsNullOrEmpty(Config.StickyPattern))
        {
            // Subtypes such as MeltingStickySymbolBuff match too; each buff overwrites its cell
            // after the draw, and a later buff on the same cell wins.
            foreach (StickySymbolBuff sticky in user.BuffManager.GetValidActiveBuffs(Config.Name, Config.BetResource).OfType<StickySymbolBuff>())
                result.Window[sticky.x][sticky.y] = sticky.Symbol;
        }

        foreach (int[] line in Config.Paylines)
        {
            // Each payline entry is a row index, and its position in the line is the reel.
            List<SymbolWithPosition> symbols = line.Select((row, reel) => new SymbolWithPosition { Symbol = result.Window[reel][row], x = reel, y = row }).ToList();
            // The first non-wild symbol decides what pays; a line made only of wilds pays as its
            // first symbol.
            Symbol paying = symbols.Select(s => s.Symbol).FirstOrDefault(s => !IsWild(s)) ?? symbols[0].Symbol;
            // Scatter and bonus symbols are paid by count below, so a line led by one of them pays
            // nothing here.
            if (paying.Type == "Scatter" || paying.Type == "Bonus")
                continue;
            // Only the leading run counts: Wild, Bell, Bell, Cherry, Bell pays Bell for 3.
            Payout payout = BestPayout(paying, symbols.TakeWhile(s => s.Symbol.Name == paying.Name || IsWild(s.Symbol)).Count());
            if (payout != null)
                result.Winnings.Add(new WinningLine { Payout = payout, Symbols = symbols });
        }

        // All 15 cells, flattened for counting.
        List<Symbol> shown = result.Window.SelectMany(reel => reel).ToList();
        // Each scatter or bonus symbol in the pay table is taken once, here Star, Gem and Bonus.
        foreach (Symbol symbol in Config.PayTable.Select(p => p.Symbol).Where(s => s.Type == "Scatter" || s.Type == "Bonus").Distinct())
        {
            Payout payout = BestPayout(symbol, shown.Count(s => s.Name == symbol.Name));
            if (payout == null)
                continue;
            // Bonus symbols become BonusWinning, Exp scatters become WinningIndependantScatter,
            // and other scatters become WinningScatter.
            if (symbol.Type == "Bonus")
                result.Winnings.Add(new BonusWinning { Payout = payout });
            else if (payout.RewardType == "Exp")
                result.Winnings.Add(new WinningIndependantScatter { Payout = payout });
            else
                result.Winnings.Add(new WinningScatter { Payout = payout });
        }

        // The spin's own Exp equals the bet and is credited before the winnings.
        result.SpinExp = bet;
        user.UpdateResource(new Resource { Name = "Exp", Count = result.SpinExp });
        // Only Credits and Exp winnings reach the user here.
        foreach (Resource won in spin.AllWinnings().Where(r => r.Name == "Credits" || r.Name == "Exp"))
            user.UpdateResource(won);

        if (Config.HighRoller)
        {
            // The tier start date is stamped only on a high-roller spin made while it is still
            // unset.
            user.Stats.HighRollerTotalSpins++;
            user.Stats.HighRollerTierSpins++;
            if (user.Stats.HighRollerTierStartDate == null)
                user.Stats.HighRollerTierStartDate = DateTime.UtcNow;
        }
        return spin;
    }

    private static bool IsWild(Symbol symbol)
    {
        return symbol.Type == "Wild" || symbol.Type == "HiddenWild";
    }

    /// <summary>The pay table's entry for the most of these symbols up to count, or null.</summary>
    private Payout BestPayout(Symbol symbol, int count)
    {
        // Picks the largest Count not above count, so 4 Cherries use the entry for 4, and 2
        // Cherries match none.
        return Config.PayTable.Where(p => p.Symbol.Name == symbol.Name && p.Count <= count).OrderByDescending(p => p.Count).FirstOrDefault();
    }
}
