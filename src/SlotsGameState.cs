using System;
using Engine;
using UnityEngine;

public class SlotsGameState
{
   public SlotsStateMachine StateMachine;

   /// <summary>
   /// True between EnterState and ExitState; timers that fire later check it.
   /// </summary>
   public bool Active;

   public GameLogic GameLogic
   {
      get { return StateMachine.GameLogic; }
   }

   public SlotsView View
   {
      get { return GameLogic.View; }
   }

   public SlotMachine SlotMachine
   {
      get { return GameLogic.SlotMachine; }
   }

   public User User
   {
      get { return UserManager.Instance.User; }
   }

   public SpinData LastSpin
   {
      get { return GameLogic.LastSpin; }
   }

   public bool Autospinning
   {
      get { return GameLogic.Autospinning; }
   }

   public virtual void EnterState()
   {
      Active = true;
   }

   public virtual void ExitState()
   {
      Active = false;
   }

   /// <summary>
   /// Spins when the bet can be afforded and goes on to award it, or to the summary win after a
   /// bonus; else autospinning stops and the machine goes idle.
   /// </summary>
   public void AttemptSpin()
   {
      if (SlotMachine.CanSpin(User.BetAmount, User))
      {
         GameLogic.LastSpin = SlotMachine.Spin(User.BetAmount, User);
         View.ShowReels(LastSpin.Result.Window);
         if (LastSpin.Result.Winnings.Exists(w => w is BonusWinning))
            StateMachine.TransitionTo(new CheckForBigWinAnimationState());
         else
            StateMachine.TransitionTo(new AwardWinningsGameState());
      }
      else
      {
         GameLogic.Autospinning = false;
         StateMachine.TransitionTo(new IdleGameState());
      }
   }

   /// <summary>
   /// The last win is doubled or lost at even odds; then the spin is finalized.
   /// </summary>
   public void TriggerDoubleOrNothing(object sender, EventArgs e)
   {
      double win = LastSpin.AllWinnings().SumResource("Credits");
      bool doubled = UnityEngine.Random.Range(0, 2) == 1;
      User.UpdateResource(new Resource { Name = "Credits", Count = doubled ? win : -win });
      Debug.Log((doubled ? "Double: won " : "Nothing: lost ") + win.ToString("N0"));
      GameLogic.ToggleDoubleOrNothing(false);
      GameLogic.UI.UpdateCredits(User.Credits);
      StateMachine.TransitionTo(new FinalizeSpinGameState());
   }
}
