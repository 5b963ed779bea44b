/*
 * Settles a finished spin. It sums the spin's credit winnings and adds them to the auto-spin tally
 * when running under the auto-spin state machine. Outside that machine it also records tournament
 * spins, applies level-up stats and wheel-spin rewards, and unlocks high roller tiers.
 * BuildAnimations turns the spin result into an ordered list of post-spin animations, updating
 * quest counters, stats and buffs on the way. The list goes to PlayPostSpinAnimationGameState with
 * the spin button locked for the summed UI lock time. The static QueuedMachineLevelUp carries a
 * milestone machine level-up from auto spin to a later spin.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Engine;

public class AwardWinningsGameState : SlotsGameState
{
   // machine level up reached on a milestone level during auto spin.
   // its dialog is shown after the next regular spin.
   private static MachineLevelUp QueuedMachineLevelUp;

   public AwardWinningsGameState()
   {
   }

   public override void EnterState()
   {
      double totalWinnings = LastSpin.AllWinnings().SumResource("Credits");

      AutoSpinSlotsStateMachine autoSpinMachine = StateMachine as AutoSpinSlotsStateMachine;
      // The as-cast gives null for any other state machine, so only auto spin accumulates a
      // running total here.
      if(autoSpinMachine != null)
      {
         autoSpinMachine.TotalWinnings += totalWinnings;
      }

      base.EnterState();

      float lockTime = 0f;
      bool userLeveledUp = false;

      // Holds the last tier unlocked by the loop below; if one spin unlocks several tiers, all get
      // their keys but only the last one is passed on for an unlock animation.
      HighRollerConfig unlock = null;

      // only give out credits and level up normally
      if(!(StateMachine is AutoSpinSlotsStateMachine))
      {
         // update the tournament results
         User user = UserManager.Instance.User;
         // A spin counts for the tournament only if the user has one for this machine that has
         // started and not expired. The big-win flag here is inclusive: with threshold 10 and bet
         // 100, a 1000 credit win counts, while BuildAnimations needs more than 1000.
         if(user.HasTournamentForMachine(SlotMachine.Config.Name))
            if(user.HasTournamantStarted(SlotMachine.Config.Name))
               if(!user.HasTournamantExpired(SlotMachine.Config.Name))
                  user.RecordSpin(SlotMachine.Config.Name, LastSpin.BetAmount, totalWinnings,
                                  totalWinnings >= SlotMachine.Config.BigWinThreshold * LastSpin.BetAmount);

         // The result drives both the stats and rewards below and the level-up dialog in
         // BuildAnimations; under auto spin it stays false.
         userLeveledUp = User.CheckLevelUp(false);

         if (userLeveledUp)
         {
            StatsManager.Instance.EndTimedEvent("levelUp");
            StatsManager.Instance.LogEvent("levelUp", new Dictionary<string, object>() { { "level", User.Level.LevelNum.ToString() } }, true);

            StatsManager.Instance.Milestone("level_" + User.Level.LevelNum);

            if (User.Level.CreditGrant > 0)
            {
               UserManager.Instance.User.Stats.TrackInflow("levelUp", User.Level.CreditGrant);
            }

            if (User.LastBundleConfig.IsFullLobby())
            {
               // Payout entries are indexed from level 1, so reaching level 3 reads entry 2;
               // levels past the end of the list grant no wheel spins.
               int index = User.Level.LevelNum - 1;
               if (index < GameConfig.Instance.WheelRewardPayouts.Count)
               {
                  Engine.Config.WheelRewardPayout payout = GameConfig.Instance.WheelRewardPayouts[index];
                  if (payout.LevelUpSpinReward > 0)
                  {
                     UserManager.Instance.User.Stats.TrackWheelSpinInflow("playerLevelUp", payout.LevelUpSpinReward);
                     User.UpdateResource(new Engine.Resource { Name = Engine.Machine.LobbyWheelMachine.SpinAmountKey, Count = payout.LevelUpSpinReward });
                  }
               }
            }

            GameLogic.UI.UpdateCredits(User.Credits);
         }

         foreach(HighRollerConfig config in User.LastBundleConfig.HighRollerConfigs)
         {
            string key = config.GetUnlockKey();
            // The unlock key doubles as a once-only marker: a tier unlocks when the balance first
            // reaches its CreditAmount, and storing the key with count 1 keeps later spins from
            // unlocking it again.
            if(!User.Resources.ContainsKey(key) && User.Credits >= config.CreditAmount)
            {
               Debug.Log("Unlocking HighRoller: " + config.GetUnlockKey());
               User.Resources.Add(key, new Resource {Name = key, Count = 1});
               unlock = config;
            }
         }
      }

      // Under auto spin the level-up flag is false and no unlock is passed, so those dialogs are
      // not built.
      List<SlotAnimation> animations = BuildAnimations(userLeveledUp, unlock);
      if (animations.Count > 0)
      {
         bool isBigWin = animations.Find(a => a is AllWinningLinesAnimations && (((AllWinningLinesAnimations)a).BigWin == BigWinType.MegaWin || (a as AllWinningLinesAnimations).BigWin == BigWinType.EpicWin)) != null;
         if (isBigWin) StatsManager.Instance.FTUEBigWin();

         StateMachine.TransitionTo(new PlayPostSpinAnimationGameState(animations));

         foreach (SlotAnimation anim in animations)
         {
            // Lock times add up, so two animations locking 1.5 and 2 seconds hold the spin button
            // for 3.5 seconds.
            lockTime += anim.UILockTime;
         }

         GameLogic.LockSpinButton(lockTime);

         if(!(StateMachine is AutoSpinSlotsStateMachine))
            UserManager.Instance.User.Stats.TrackInflow(SlotMachine.Config.Name, LastSpin.AllWinnings().SumResource("Credits"));
      }
      else
      {
         View.SaveUser();
         StateMachine.TransitionTo(new FinalizeSpinGameState());
      }
   }

   /// <summary>
   /// List order is playback order: blocking-dialog wait, reel shift, experience grants, level-up
   /// and sale dialogs, high roller unlock, machine level-up, achievements, sticky symbols, hidden
   /// wild swaps, win summary, per-line highlights, spacer and bonus meter reset. Building also
   /// sets quest resources, logs stats, marks sticky buffs, queues machine level-ups and toggles
   /// UI.
   /// </summary>
   public List<SlotAnimation> BuildAnimations(bool levelUp, HighRollerConfig highRollerUnlock)
   {
      List<SlotAnimation> animations = new List<SlotAnimation>();

      animations.Add(new WaitForBlockingDialog());

      bool hasShifted = false;
      // Any non-zero shift picks the shift animation, e.g. shifts {0, 0, 2, 0}; all zeros give the
      // no-shift animation.
      foreach(int shift in LastSpin.Result.PositionShifts)
      {
         if (shift != 0)
         {
            hasShifted = true;
            break;
         }
      }

      if (hasShifted) animations.Add(new ShiftReelsAnimation(LastSpin.Result.PositionShifts));
      else animations.Add(new NoShiftReelsAnimation());

      bool triggerExpBar = true; // only trigger the animation off of the first winning that gives exp 

      Winning conditionalScatter = LastSpin.Result.Winnings.FirstOrDefault(w => w is ConditionalGrantResult && w.Payout.RewardType == "Exp");
      if(conditionalScatter != null)
      {
         animations.Add(new BonusFragmentGrantExpAnimation
                        {
                           Winning = conditionalScatter, 
                           Count = conditionalScatter.Payout.GetScaledPayout(LastSpin.BetAmount, User).Count, 
                           FromBetAmount = LastSpin.BetAmount, 
                           TriggerExpBar = triggerExpBar
                        });
      }

      // add any scatter win xp payouts
      bool hasCredits = false;
      List<Winning> scatterExpWins = LastSpin.Result.Winnings.FindAll(w => w is WinningIndependantScatter && w.Payout.RewardType == "Exp" && !((WinningIndependantScatter)w).DoubleExpAdded);
      // Starts from the spin's base experience and adds each scatter grant scaled to the bet, e.g.
      // 10 plus grants of 5 and 5 gives 20; the conditional grant above is not added. Reported
      // later as Single_Spin_Diamonds.
      double expAdd = LastSpin.Result.SpinExp;
      foreach (Winning w in scatterExpWins)
      {
         animations.Add(new ExpGrantAnimation {Item = w as WinningIndependantScatter, Count = w.Payout.GetScaledPayout(LastSpin.BetAmount, User).Count, TriggerExpBar = triggerExpBar, DoubleExp = false, FromBetAmount = LastSpin.BetAmount});
         triggerExpBar = false;
         expAdd += w.Payout.GetScaledPayout(LastSpin.BetAmount, User).Count;
      }

      if (levelUp)
      {
         List<Engine.Bet> betsForNewLevel = SlotMachine.GetBetsForLevel(User.Level.LevelNum);

         double newBet = 0;
         // A new bet is one whose MinLevel equals the level just reached; without one, NewBet
         // stays 0.
         bool hasNewBet = betsForNewLevel.Find(b => b.MinLevel == User.Level.LevelNum) != null;

         if (hasNewBet)
         {
            Engine.Bet newLevelBet = betsForNewLevel.Find(b => b.MinLevel == User.Level.LevelNum);
             newBet = newLevelBet.BetAmount;
         }

         animations.Add(new ShowLevelUpDialogAnimation { Level = User.Level, HasNewBet = hasNewBet, NewBet = newBet });

         //Show sale dialog at minimum Sale level
         Sale sale = SaleManager.Instance.ActiveSale;

         // The sale dialog joins only on the exact level matching the active sale's MinimumLevel,
         // not on later levels.
         if (sale != null && sale.MinimumLevel == User.Level.LevelNum)
         {
            GameLogic.UI.SaleHUDButton.gameObject.SetActive(SaleManager.Instance.ActiveSale != null);
            animations.Add(new ShowSaleDialogAnimation());
         }            
      }

      // Without the HighRoller experiment the unlock key is still stored by EnterState, but no
      // event or animation follows.
      if (highRollerUnlock != null && UserManager.Instance.GetExperiment("HighRoller") > 0)
      {
         StatsManager.Instance.LogEvent("HighRollerUnlock", new Dictionary<string, object>
         {
            { "level", User.Level.LevelNum }
         });
         animations.Add(new ShowHighRollerUnlockAnimation { Config = highRollerUnlock });
      }

      if (LastSpin.Result.MachineLevelUp != null || QueuedMachineLevelUp != null)
      {
         // A level-up from this spin takes priority over a queued one, and only a fresh one is
         // tracked and logged, so a queued one is never counted twice.
         MachineLevelUp machineLevelUp = LastSpin.Result.MachineLevelUp;
         if (machineLevelUp == null)
         {
            machineLevelUp = QueuedMachineLevelUp;
         }
         else
         {
            User.Stats.TrackInflow("machineLevel", machineLevelUp.GrantedCredits);
            StatsManager.Instance.LogEvent("levelUpMachine", new Dictionary<string, object>
            {
               { "machineLevel", machineLevelUp.Level.Level}
            });
         }

         // Every fifth machine level is a milestone: level 10 gets the full dialog, level 11 only
         // a doober. During auto spin the milestone is queued, replacing any earlier one, and
         // shown on a later spin outside auto spin.
         if (machineLevelUp.Level.Level % 5 == 0)
         {
            if (StateMachine is AutoSpinSlotsStateMachine)
            {
               QueuedMachineLevelUp = machineLevelUp;
            }
            else
            {
               QueuedMachineLevelUp = null;
               animations.Add(new ShowMachineLevelUpDialogAnimation { MachineName = SlotMachine.Config.Name, LevelUp = machineLevelUp, Rarity = SlotMachine.Config.MachineRarity });
            }
         }
         else
         {
            animations.Add(new ShowMachineLevelUpDooberAnimation() { LevelUp = machineLevelUp });
         }
      }

      // add achievements
      if (SlotMachine.Config.HighRoller)
      {
         List<Engine.Config.Achievement> achievementUnlocks = LastSpin.Result.CompletedAchievements;
         if (achievementUnlocks != null && achievementUnlocks.Count > 0)
         {
            foreach (Engine.Config.Achievement achievement in achievementUnlocks)
            {
               animations.Add(new ShowAchievementCompletedAnimation {Achievement = achievement});
               
               TimeSpan timeSinceAvailable = DateTime.UtcNow - (DateTime)User.Stats.HighRollerTierStartDate;
               var achievementComletedParameters = new Dictionary<string, object>
               {
                  { "achievementName", achievement.Id },
                  { "spinsTotal", User.Stats.HighRollerTotalSpins },
                  { "spinsSinceAvailable", User.Stats.HighRollerTierSpins },
                  { "hoursTotalSinceAvailable", timeSinceAvailable.TotalHours }
               };

               StatsManager.Instance.LogEvent("HighRollerAchievementComplete", achievementComletedParameters);
            }
         }
         
         List<Engine.Config.AchievementGroupReward> achievementTierUnlocks = LastSpin.Result.CompletedGroupAchievements;
         if (achievementTierUnlocks != null && achievementTierUnlocks.Count > 0)
         {
            foreach (Engine.Config.AchievementGroupReward achievement in achievementTierUnlocks)
            {
               animations.Add(new ShowAchievementTierCompletedAnimation() {AchievementReward = achievement});

               var tierCompletedParameters = new Dictionary<string, object>
               {
                  { "tier", achievement.Group },
                  { "spinsTotal", User.Stats.HighRollerTotalSpins },
                  { "spinsSinceAvailable", User.Stats.HighRollerTierSpins }
               };

               StatsManager.Instance.LogEvent("HighRollerTierComplete", tierCompletedParameters);
            }
            // Once any tier completes in this spin, the tier spin count and start date restart, so
            // the next tier's stats count from now.
            User.Stats.HighRollerTierSpins = 0;
            User.Stats.HighRollerTierStartDate = DateTime.UtcNow;
         }
      }

      if (!string.IsNullOrEmpty(SlotMachine.Config.StickyPattern))
      {

         var stickies = new List<StickySymbolBuff>();

         List<Buff> buffs = User.BuffManager.GetValidActiveBuffs(SlotMachine.Config.Name, SlotMachine.Config.BetResource);
         foreach (Buff b in buffs)
         {
            // Only plain sticky buffs qualify; the super stack and super replace subclasses are
            // excluded.
            if (b is StickySymbolBuff && !(b is SuperStackSymbolBuff) && !(b is SuperSymbolReplaceBuff))
               stickies.Add(b as StickySymbolBuff);
         }

         // If any sticky is not yet animated, all of them get the apply animation and are marked,
         // so later spins only show the lock animation.
         if (stickies.Find(s => !s.Animated) != null)
         {
            animations.Add(new ApplyStickySymbolsAnimation {Stickies = stickies});
            foreach (StickySymbolBuff s in stickies)
            {
               s.Animated = true;
            }
         }
         else if (stickies.Count > 0)
         {
            animations.Add(new LockStickySymbolsAnimation {Stickies = stickies});
         }
      }

      // animate hiddenwilds
      List<SymbolWithPosition> hiddenSwaps = new List<SymbolWithPosition>();
      foreach (Winning w in LastSpin.Result.Winnings)
      {
         if (!(w is WinningLine))
            continue;

         var wl = w as WinningLine;

         for (int j = 0; j < wl.Symbols.Count; j++)
         {
            var sym = wl.Symbols[j];
            // Only the matched part of a line counts: a three-of-a-kind on a five-symbol line
            // checks positions 0 to 2. Cells shared by several lines are added once, by x and y.
            if (wl.Payout.Count > j)
            {
               if (sym.Symbol.Type == "HiddenWild" && hiddenSwaps.Find(s => s.x == sym.x && s.y == sym.y) == null)
               {
                  hiddenSwaps.Add(sym);
               }
            }
         }
      }

      if (hiddenSwaps.Count > 0)
      {
         animations.Add(new SwapSymbolAnimation(hiddenSwaps));
      }

      
      // The filter keeps only Credits rewards, so the comparer's type branches never differ and
      // the sort is by amount, largest first: 50, 200, 100 becomes 200, 100, 50.
      List<Winning> sortedWinnings = LastSpin.Result.Winnings.FindAll(w => (w is WinningLine || w is WinningScatter) && w.Payout.RewardType == "Credits");
      sortedWinnings.Sort((a, b) =>
      {
         // if they are the same sort by bigger money first
         if (a.Payout.RewardType == b.Payout.RewardType)
         {
            return -a.Payout.Amount.CompareTo(b.Payout.Amount);
         }

         // sort with credits first
         if (a.Payout.RewardType == "Credits")
            return -1;

         // other sorts
         return 1;
      });

      List<WinningLine> lineWinnings = new List<WinningLine>();
      List<WinningScatter> scatterWinnings = new List<WinningScatter>();
      bool hasFiveOfAKind = false;

      foreach (Winning w in sortedWinnings)
      {
         if (w is WinningLine)
         {
            lineWinnings.Add(w as WinningLine);
            if((w as WinningLine).Payout.Count == 5)
               hasFiveOfAKind = true;
         }
         else if (w is WinningScatter)
         {
            scatterWinnings.Add(w as WinningScatter);
         }
      }        

      if (LastSpin.AllWinnings().SumResource("Credits") > 0)
      {
         hasCredits = true;
         bool couldAutoSpin = StateMachine is AutoSpinSlotsStateMachine;
         BigWinType type = BigWinType.Not;
         double total = LastSpin.AllWinnings().SumResource("Credits");
         // Each threshold multiplies the bet, and a zero threshold disables its tier. Later checks
         // override earlier ones, so any threshold tier replaces FiveOfAKind: with bet 100 and
         // thresholds 10, 25, 50, a total of 1500 is BigWin, 3000 EpicWin, and exactly 1000 stays
         // as before.
         if (hasFiveOfAKind)
         {
            type = BigWinType.FiveOfAKind;
         }
         if (SlotMachine.Config.BigWinThreshold > 0 && total > LastSpin.BetAmount * SlotMachine.Config.BigWinThreshold)
         {
            type = BigWinType.BigWin;
            if (SlotMachine.Config.MegaWinThreshold > 0 && total > LastSpin.BetAmount * SlotMachine.Config.MegaWinThreshold)
            {
               type = BigWinType.MegaWin;
            }
            if (SlotMachine.Config.UltraWinThreshold > 0 && total > LastSpin.BetAmount * SlotMachine.Config.UltraWinThreshold)
            {
               type = BigWinType.EpicWin;
            }
         }
         string sound = null;
         // Mega and epic wins get no sound here; otherwise the first unsorted winning's symbol
         // match sound is used, or the machine's sound chosen by total and bet.
         if (type != BigWinType.MegaWin && type != BigWinType.EpicWin)
         {
            Winning first = null;
            if (LastSpin.Result.Winnings.Count > 0)
            {
               first = LastSpin.Result.Winnings[0];
            }
            if (first == null || first.Payout == null || first.Payout.Symbol == null || string.IsNullOrEmpty(first.Payout.Symbol.MatchSound))
            {
               sound = SlotMachine.Config.GetWinSound(LastSpin.AllWinnings().SumResource("Credits"), LastSpin.BetAmount);
            }
            else
            {
               sound = first.Payout.Symbol.MatchSound;
            }
         }
         animations.Add(new AllWinningLinesAnimations(lineWinnings, scatterWinnings, LastSpin.AllWinnings().SumResource("Credits"), couldAutoSpin, type, sound));

         // The win as a multiple of the bet, e.g. 1500 on a bet of 100 gives 15.
         double scaledWinnings = total / LastSpin.BetAmount;
         UserManager.Instance.SetQuestResource("Single_Spin_Multiplier", scaledWinnings, false);
         UserManager.Instance.SetQuestResource("Single_Spin_Absolute", total, false);
         UserManager.Instance.SetQuestResource(SlotMachine.Config.Name + "_Credits_Earned", total, true);
         // The pending post-bonus ad flag is cleared here so the ad is queued once.
         if (AdManager.Instance.WaitingForPostBonusAd)
         {
            AdManager.Instance.WaitingForPostBonusAd = false;
            animations.Add(new ShowPostWinAd());
         }

      }

      // skip line winning animations for mass collecting
      if (!Autospinning)
      {
         foreach (Winning w in sortedWinnings)
         {
            if (w is WinningLine)
            {
               animations.Add(new WinningLineAnimation(w as WinningLine, LastSpin.BetAmount, User));
            }
            else if (w is WinningScatter)
            {
               animations.Add(new WinningScatterAnimation(w as WinningScatter, LastSpin.BetAmount, User));
            }
         }
      }


      if(!hasCredits)
      { 
         if(Autospinning || StateMachine is AutoSpinSlotsStateMachine)
            animations.Add(new SpacerAnimation(0.4f));
      }

      if(hasCredits)
      {
         // A credit win passes 1 with true to Concurrent_Win and sets Concurrent_Loss to 0; a loss
         // does the reverse.
         UserManager.Instance.SetQuestResource("Concurrent_Win", 1, true);
         UserManager.Instance.SetQuestResource("Concurrent_Loss", 0, false);

         if(!(StateMachine is AutoSpinSlotsStateMachine))
         {
            GameLogic.ToggleDoubleOrNothing(true);
            GameLogic.ToggleWatchToEarn(false);
         }
      }
      else
      {
         UserManager.Instance.SetQuestResource("Concurrent_Loss", 1, true);
         UserManager.Instance.SetQuestResource("Concurrent_Win", 0, false);
      }

      UserManager.Instance.SetQuestResource("Single_Spin_Diamonds", expAdd, false);

      // Stat: BonusFragmentTrade
      TradeResult trade = LastSpin.Result.Winnings.Find(w => w is TradeResult) as TradeResult;
      // Only the first TradeResult is checked; the reset plays when it pays Bonus and in-machine
      // progression is on.
      if (GameLogic.InMachineProgressionEnabled && trade != null && trade.Payout.RewardType == "Bonus")
      {
         animations.Add(new BonusFragmentResetAnimation(GameLogic.ProgressMeter.ResetAnimationTime));
      }

      return animations;
   }
}
