/*
 * Rule-level tests that install a chosen last spin, or jump straight into a game state, and check
 * the decisions made from it. They cover big-win tiers and win sounds, level-up grants and
 * dialogs, tournament windows, high-roller unlocks, sticky and hidden-wild symbols, the animation
 * queue's locking and flushing, cooldowns, auto-spin, and how SlotMachine pays lines and scatters.
 * Enter switches the scene's state machine directly, so each state runs against whatever LastSpin
 * set up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Engine;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the game rests on.
/// </summary>
public class RuleTests : Game
{
    /// <summary>
    /// Transitions the scene's own state machine, so the entered state acts on the current LastSpin
    /// and User.
    /// </summary>
    private void Enter(SlotsGameState state)
    {
        Scene.GameLogic.StateMachine.TransitionTo(state);
    }

    /// <summary>
    /// The cases fix the edges: 4 stays Not while 4.5 reaches BigWin, 9 gives MegaWin and 16
    /// EpicWin. A five-symbol line is FiveOfAKind only at a small amount; at 5 it is already a
    /// BigWin. Mega and Epic summaries carry no sound of their own.
    /// </summary>
    [Theory]
    [InlineData(4, 3, BigWinType.Not)]
    [InlineData(4.5, 3, BigWinType.BigWin)]
    [InlineData(9, 3, BigWinType.MegaWin)]
    [InlineData(16, 3, BigWinType.EpicWin)]
    [InlineData(1, 5, BigWinType.FiveOfAKind)]
    [InlineData(5, 5, BigWinType.BigWin)]
    public void BigWinTierStartsStrictlyAboveItsThreshold(double amount, int count, BigWinType type)
    {
        Start();
        LastSpin(Line(Pays("Bell", count, amount), S("Bell"), S("Bell"), S("Bell"), S("Bell"), S("Bell")));
        AllWinningLinesAnimations summary = Build().OfType<AllWinningLinesAnimations>().Single();
        Assert.Equal(type, summary.BigWin);
        Assert.Equal(type == BigWinType.MegaWin || type == BigWinType.EpicWin, summary.Sound == null);
    }

    [Fact]
    public void WinSoundIsTheSymbolsOrElseChosenByWinOverBet()
    {
        Start();
        LastSpin(Line(Pays("Seven", 3, 1), S("Seven"), S("Seven"), S("Seven"), S("Bell"), S("Bell")));
        // A Seven line plays that symbol's own sound.
        Assert.Equal("Audio/SevenMatch", Build().OfType<AllWinningLinesAnimations>().Single().Sound);
        LastSpin(Line(Pays("Bell", 3, 6), S("Bell"), S("Bell"), S("Bell"), S("Bar"), S("Bar")));
        // A Bell line falls back to a sound chosen by its amount; 6 on a bet of 100 gives the
        // large-win sound.
        Assert.Equal("Audio/WinLarge", Build().OfType<AllWinningLinesAnimations>().Single().Sound);
    }

    [Fact]
    public void LevelUpGrantsCreditsWheelSpinsAndAnnouncesTheNewBetAndSale()
    {
        Start();
        // 2500 experience lifts the user from level 1 to level 3 in a single award.
        User.UpdateResource(new Resource { Name = "Exp", Count = 2500 });
        LastSpin();
        Enter(new AwardWinningsGameState());
        Assert.Equal(3, User.LevelNum);
        // Balance after the award, expected as 40000 plus 5000 plus 10000.
        Assert.Equal(40000 + 5000 + 10000, User.Credits);
        Assert.Equal(1, User.Resources[Engine.Machine.LobbyWheelMachine.SpinAmountKey].Count);

        List<SlotAnimation> queue = Build(levelUp: true);
        ShowLevelUpDialogAnimation dialog = queue.OfType<ShowLevelUpDialogAnimation>().Single();
        Assert.True(dialog.HasNewBet);
        // The level-up dialog announces a new bet of 500, and a sale dialog is queued alongside
        // it.
        Assert.Equal(500, dialog.NewBet);
        Assert.Single(queue.OfType<ShowSaleDialogAnimation>());

        User.UpdateResource(new Resource { Name = "Exp", Count = 7500 });
        Assert.True(User.CheckLevelUp(true));
        Assert.Equal(5, User.LevelNum);
        // The balance stays at 55000, so this jump to level 5 adds no credits.
        Assert.Equal(55000, User.Credits);
        // With no experience added since, a second check finds no further level.
        Assert.False(User.CheckLevelUp(false));
    }

    /// <summary>
    /// Only a window that contains now (started an hour ago, ending in an hour) counts the spin.
    /// With a line paying 4 it also counts one big win. Past and future windows count nothing.
    /// </summary>
    [Theory]
    [InlineData(-2, -1, 0)]
    [InlineData(1, 2, 0)]
    [InlineData(-1, 1, 1)]
    public void TournamentRecordsSpinsOnlyWhileItRuns(int startHours, int endHours, int spins)
    {
        Start();
        User.Tournaments.Add(new Tournament { MachineName = Machine.Name, StartDate = DateTime.UtcNow.AddHours(startHours), EndDate = DateTime.UtcNow.AddHours(endHours) });
        LastSpin(Line(Pays("Bell", 3, 4), S("Bell"), S("Bell"), S("Bell"), S("Bar"), S("Bar")));
        Enter(new AwardWinningsGameState());
        Assert.Equal(spins, User.Tournaments[0].Spins);
        Assert.Equal(spins, User.Tournaments[0].BigWins);
    }

    [Fact]
    public void HighRollerTierUnlocksOnce()
    {
        Start();
        User.Experiments["HighRoller"] = 1;
        // 60000 credits with the experiment set is enough to unlock the Vault tier.
        User.UpdateResource(new Resource { Name = "Credits", Count = 60000 });
        LastSpin();
        Enter(new AwardWinningsGameState());
        PlayerLoop.Run(1f);
        Assert.Equal("High roller room unlocked: Vault", Scene.UI.DialogText.text);
        Scene.UI.DialogCloseButton.Click();

        Enter(new AwardWinningsGameState());
        PlayerLoop.Run(1f);
        // The second award shows no dialog, and the unlock resource stays at 1, not 2.
        Assert.False(Scene.UI.DialogOpen);
        Assert.Equal(1, User.Resources["HighRollerUnlock_Vault"].Count);
    }

    [Fact]
    public void StickyBuffsApplyOnceThenLockAndHoldTheirSymbol()
    {
        Start();
        StickySymbolBuff sticky = new StickySymbolBuff { Symbol = S("Wild"), x = 2, y = 1, EndDate = DateTime.UtcNow.AddHours(1) };
        User.BuffManager.Buffs.AddRange(new Buff[]
        {
            sticky,
            new SuperStackSymbolBuff { Symbol = S("Seven"), EndDate = DateTime.UtcNow.AddHours(1) },
            new StickySymbolBuff { EndDate = DateTime.UtcNow.AddHours(-1) }
        });
        LastSpin();
        // Only the live sticky buff is applied, and applying it marks it as animated.
        Assert.Same(sticky, Build().OfType<ApplyStickySymbolsAnimation>().Single().Stickies.Single());
        Assert.True(sticky.Animated);
        // Once animated, the next build locks the sticky instead of applying it again.
        Assert.Single(Build().OfType<LockStickySymbolsAnimation>());
        // A real spin then keeps Wild at column 2, row 1.
        Assert.Equal("Wild", new SlotMachine(Machine).Spin(100, User).Result.Window[2][1].Name);
    }

    [Fact]
    public void HiddenWildsInsideTheMatchSwapOncePerPosition()
    {
        Start();
        Payout bells = Pays("Bell", 3, 1);
        LastSpin(
            Line(bells, S("Bell"), S("Mystery"), S("Bell"), S("Bar"), S("Bar")),
            Line(bells, S("Bell"), S("Mystery"), S("Bell"), S("Bar"), S("Bar")),
            Line(bells, S("Bell"), S("Bell"), S("Bell"), S("Mystery"), S("Bar")));
        SymbolWithPosition swap = Build().OfType<SwapSymbolAnimation>().Single().Swaps.Single();
        Assert.Equal(1, swap.x);
    }

    [Fact]
    public void MachineLevelUpDialogIsHeldBackDuringAutoSpin()
    {
        Start();
        LastSpin().Result.MachineLevelUp = new MachineLevelUp { Level = new MachineLevel { Level = 5 } };
        // During auto-spin the level-5 machine dialog is withheld.
        Assert.Empty(Build(autoSpinMachine: true).OfType<ShowMachineLevelUpDialogAnimation>());
        LastSpin();
        // The withheld dialog appears on the next normal build, even though that spin has no
        // level-up of its own, and only once.
        Assert.Single(Build().OfType<ShowMachineLevelUpDialogAnimation>());
        Assert.Empty(Build().OfType<ShowMachineLevelUpDialogAnimation>());
        LastSpin().Result.MachineLevelUp = new MachineLevelUp { Level = new MachineLevel { Level = 3 } };
        // A level-3 machine level-up plays the doober animation instead of the dialog.
        Assert.Single(Build().OfType<ShowMachineLevelUpDooberAnimation>());
    }

    [Fact]
    public void QueueIgnoresTapsWhileLockedShowsDialogsLoopsAndFlushesMandatorySteps()
    {
        Start();
        LastSpin();
        SpacerAnimation looping = new SpacerAnimation(1f) { CanLoop = true };
        // The first spacer locks the UI for 2 seconds, so the tap that follows is ignored.
        Enter(new PlayPostSpinAnimationGameState(new List<SlotAnimation> { new SpacerAnimation(2f) { UILockTime = 2f }, new ShowSaleDialogAnimation(), looping }));
        Scene.View.ReelsButton.Click();
        Assert.IsType<PlayPostSpinAnimationGameState>(State);
        PlayerLoop.Run(2.1f);
        Assert.True(Scene.UI.DialogOpen);
        Scene.UI.DialogCloseButton.Click();
        PlayerLoop.Run(3f);
        // The looping spacer keeps the queue alive after 3 seconds until the player taps.
        Assert.IsType<PlayPostSpinAnimationGameState>(State);
        Scene.View.ReelsButton.Click();
        Assert.IsType<IdleGameState>(State);

        Enter(new PlayPostSpinAnimationGameState(new List<SlotAnimation> { new SpacerAnimation(1f), new ShowSaleDialogAnimation() }));
        // Flushing jumps straight to the mandatory dialog, and the queue ends after the remaining
        // second.
        Scene.View.FlushMandatoryAnimations();
        Assert.True(Scene.UI.DialogOpen);
        PlayerLoop.Run(1.1f);
        Assert.IsType<IdleGameState>(State);

        foreach (tk2dUIItem button in new[] { Scene.UI.SpinButton, Scene.View.ReelsButton })
        {
            Enter(new PlayPostSpinAnimationGameState(new List<SlotAnimation> { new ShowSaleDialogAnimation() }));
            Scene.View.FlushMandatoryAnimations();
            // With only mandatory steps left, either the spin button or the reels button clears to
            // idle.
            button.Click();
            Assert.IsType<IdleGameState>(State);
        }
    }

    [Fact]
    public void PostBonusVideoIsOfferedAgainOnlyAfterItsCooldown()
    {
        Start();
        AdManager.Instance.WatchToEarnEligible = true;
        AdManager.Instance.HasFullScreenAdReady = true;
        LastSpin(new BonusWinning { Payout = Pays("Bonus", 3, 1) });
        Enter(new FinalizeSpinGameState());
        // Showing the video offer pushes its next date more than 9 minutes ahead.
        Assert.True(User.Dates["PostBonusVideo"] > DateTime.UtcNow.AddMinutes(9));
        Assert.True(Scene.UI.DialogOpen);
        Scene.UI.DialogCloseButton.Click();

        Enter(new FinalizeSpinGameState());
        Assert.False(Scene.UI.DialogOpen);
        // Moving the date into the past ends the cooldown, so the offer shows again.
        User.Dates["PostBonusVideo"] = DateTime.UtcNow.AddMinutes(-1);
        Enter(new FinalizeSpinGameState());
        Assert.True(Scene.UI.DialogOpen);
    }

    [Fact]
    public void RateAppIsAskedOnceOnABigWinAndStopsAutospin()
    {
        Start();
        Scene.GameLogic.Autospinning = true;
        // A line paying 5 on a bet of 100 is a BigWin by the tier rules, which triggers the rate
        // request.
        LastSpin(Line(Pays("Bell", 3, 5), S("Bell"), S("Bell"), S("Bell"), S("Bar"), S("Bar")));
        Enter(new FinalizeSpinGameState());
        Assert.StartsWith(GameStrings.RateAppDialogText, Scene.UI.DialogText.text);
        Assert.False(Scene.GameLogic.Autospinning);
        Scene.UI.DialogCloseButton.Click();
        // The rate request is not repeated on a later big win.
        Enter(new FinalizeSpinGameState());
        Assert.False(Scene.UI.DialogOpen);
    }

    [Fact]
    public void AutoSpinMachineFinishesWhenTheBetCantBeAfforded()
    {
        Start(seed: 4);
        // With 300 credits and bets of 100, the run must end once fewer than 100 remain; seed 4
        // fixes the outcomes.
        User.Resources["Credits"].Count = 300;
        Scene.UI.AutoSpinButton.Click();
        Assert.IsType<AutoSpinSlotsStateMachine>(Scene.GameLogic.StateMachine);
        PlayerLoop.Run(60f);
        // The auto-spin machine is replaced on finishing, and a summary notice is shown.
        Assert.IsNotType<AutoSpinSlotsStateMachine>(Scene.GameLogic.StateMachine);
        Assert.IsType<IdleGameState>(State);
        Assert.True(User.Credits < 100);
        Assert.StartsWith("Auto spin won", Scene.UI.NotifText.text);
    }

    [Fact]
    public void SpinPaysLinesWithWildsStandingInAndScattersAnywhere()
    {
        Start();
        MachineConfig config = new MachineConfig
        {
            Name = "Test",
            ReelStrips = new List<Symbol[]> { new[] { S("Seven") }, new[] { S("Wild") }, new[] { S("Seven") }, new[] { S("Mystery") }, new[] { S("Cherry") } },
            Paylines = new List<int[]> { new[] { 1, 1, 1, 1, 1 } },
            PayTable = Machine.PayTable
        };
        SpinData spin = new SlotMachine(config).Spin(100, User);
        WinningLine line = Assert.IsType<WinningLine>(spin.Result.Winnings.Single());
        Assert.Equal("Seven", line.Payout.Symbol.Name);
        // Wild and Mystery both stand in for Seven, giving a 4-count line; the Cherry ends it.
        Assert.Equal(4, line.Payout.Count);
        // The expected balance is written as 40000, less the 100 bet, plus an 800 win.
        Assert.Equal(40000 - 100 + 800, User.Credits);

        config.ReelStrips = new List<Symbol[]> { new[] { S("Star") }, new[] { S("Gem") }, new[] { S("Bonus") }, new[] { S("Cherry") }, new[] { S("Bell") } };
        spin = new SlotMachine(config).Spin(100, User);
        // Scatters pay without a payline and are listed in this order.
        Assert.Equal(new[] { typeof(WinningScatter), typeof(WinningIndependantScatter), typeof(BonusWinning) }, spin.Result.Winnings.Select(w => w.GetType()));
        // The expected experience across both spins is written as 100 + 100 + 500.
        Assert.Equal(100 + 100 + 500, User.Resources["Exp"].Count);
        // A bet one credit above the balance cannot be spun.
        Assert.False(new SlotMachine(config).CanSpin(User.Credits + 1, User));
    }
}
