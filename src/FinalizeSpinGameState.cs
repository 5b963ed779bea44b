/*
 * Closes out a spin by stopping view animations, then either starts the next spin or returns to
 * idle. Under the auto-spin state machine it keeps spinning while CanSpin allows. Otherwise it
 * refreshes credits and may stop auto spinning for a post-bonus video or rate-app prompt. It then
 * spins again only when auto spinning or when the player skipped a win animation.
 */
using Engine;

public class FinalizeSpinGameState : SlotsGameState
{
   private bool userInitiated;

   /// <summary>
   /// True when the player skipped a win animation with a spin press; it makes this state start a
   /// new spin at once.
   /// </summary>
   public FinalizeSpinGameState(bool initiated = false)
   {
      userInitiated = initiated;
   }

   public override void EnterState()
   {
      base.EnterState();

      View.StopAnimations(userInitiated);

      if (StateMachine is AutoSpinSlotsStateMachine)
      {
         // When CanSpin fails, auto spin ends through FinishAutoSpin.
         if(SlotMachine.CanSpin(User.BetAmount, User))
         {
            View.SetReelSpinSpeed(SlotMachine.Config.SpinningSpeed);
            AttemptSpin();
         }
         else
         {
            StateMachine.TransitionTo(new FinishAutoSpin());
         }
      }
      else
      {
         GameLogic.UI.UpdateCredits(User.Credits);


         double totalWinnings = LastSpin.AllWinnings().SumResource("Credits");
         double scaledWinnings = totalWinnings / LastSpin.BetAmount;

         bool videoAdFlow = false;

         if(AdManager.Instance.EligableForWatchToEarn())
         {
            if(LastSpin.Result.Winnings.Find(w => w is BonusWinning) != null && AdManager.Instance.HasFullScreenAdReady)
            {
               if(UserManager.Instance.User.Dates.ContainsKey("PostBonusVideo"))
               {
                  // The video is offered after a bonus winning with an ad ready, at most once per
                  // 10 minutes: the stored date is the next allowed time.
                  if(UserManager.Instance.User.Dates["PostBonusVideo"] < System.DateTime.UtcNow)
                     videoAdFlow = true;
               }
               else
               {
                  videoAdFlow = true;
               }
            }
         }

         if(videoAdFlow)
         {
            GameLogic.Autospinning = false;
            UserManager.Instance.User.Dates["PostBonusVideo"] = System.DateTime.UtcNow + System.TimeSpan.FromMinutes(10);
            GameLogic.ShowWatchToEarnDialog();
         }
         else if (GameLogic.TryRateAppFlow(scaledWinnings))
         {
            GameLogic.Autospinning = false;
         }

         if (Autospinning)
         {
            // set auto spinning back to default
            View.SetReelSpinSpeed(SlotMachine.Config.SpinningSpeed);
            AttemptSpin();

            GameLogic.ToggleDoubleOrNothing(false);
         }
         else if (userInitiated)
         {
            AttemptSpin();
         }
         else
         {
            StateMachine.TransitionTo(new IdleGameState());
         }
      }
   }
}
