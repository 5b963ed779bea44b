/*
 * Builds a single win-summary animation for a spin's credit total, with no per-line highlights,
 * and plays it through PlayPostSpinAnimationGameState; a spin with no credits goes straight to
 * FinalizeSpinGameState.
 */
using Engine;
using System.Collections.Generic;

public class CheckForBigWinAnimationState : SlotsGameState
{
   public CheckForBigWinAnimationState()
   {
   }

   public override void EnterState()
   {
      base.EnterState();

      // add other animations
      List<SlotAnimation> animations = new List<SlotAnimation>();

      double total = LastSpin.AllWinnings().SumResource("Credits");
      if (total > 0)
      {
         BigWinType type = BigWinType.Not;
         // Same tiering as AwardWinningsGameState: strict comparisons against bet times threshold,
         // zero thresholds disabled, the higher tier winning; e.g. bet 100 and mega threshold 25
         // make 2600 a MegaWin.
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
         // Mega and epic wins play no sound; otherwise the first winning's symbol match sound is
         // used, or the machine's sound chosen by total and bet.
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
         // Empty line and scatter lists, and auto spin passed as false, so only the total is
         // presented.
         animations.Add(new AllWinningLinesAnimations(new List<WinningLine>(), new List<WinningScatter>(), LastSpin.AllWinnings().SumResource("Credits"), false, type, sound));
      }

      if (animations.Count > 0)
      {
         StateMachine.TransitionTo(new PlayPostSpinAnimationGameState(animations));
      }
      else
      {
         StateMachine.TransitionTo(new FinalizeSpinGameState());
      }
   }

   public override void ExitState()
   {
      base.ExitState();
   }
}
