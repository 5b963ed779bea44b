/*
 * Plays a queue of post-spin animations one step at a time, entering a fresh instance of this
 * state for each step while all instances share one list. Each step shows the head animation and
 * advances on a timer, or on the view's completion event when the duration is negative.
 * CycleAnimation drops the head, re-queues looping ones and picks the next state. A spin press or
 * clear request skips ahead, showing only mandatory animations, then finalizes. Handlers added on
 * entry are removed on exit.
 */
using UnityEngine;
using System.Collections.Generic;
using Engine;
using System;

public class PlayPostSpinAnimationGameState : SlotsGameState
{
   List<SlotAnimation> Animations;

   /// <summary>
   /// Set when handing over to the next step, so exit leaves the running view animations alone.
   /// </summary>
   private bool NextStateIsAnimation;

   public PlayPostSpinAnimationGameState(List<SlotAnimation> anims)
   {
      Animations = anims; // isn't deep copy...
   }

   public override void EnterState()
   {

      // Secondary UI stays off while a melting sticky buff is active.
      if (UserManager.Instance.User.BuffManager.GetValidActiveBuffs(SlotMachine.Config.Name, SlotMachine.Config.BetResource).Find(b => b is MeltingStickySymbolBuff) == null)
      {
         GameLogic.SecondaryUIEnabled = true;
      }

      // subscribe to universal slots events

	   View.OnSpin += View_OnSpin;
	   View.OnClearAnimations += View_OnClearAnimations;
      View.OnFlushMandatoryAnimations += View_FlushMandatoryAnimations;

      GameLogic.OnDoubleOrNothing += TriggerDoubleOrNothing;

      base.EnterState();
      if (Animations.Count > 0)
      {
         SlotAnimation anim = Animations[0];
         anim.RanOnce = true;
         if (anim.UILockTime > 0f)
         {
            View.DragModeEnabled = false;
         }
         else
         {
            View.DragModeEnabled = true;
         }

         // A duration of 0 still goes through the timer, but no notification is shown for it.
         if (anim.Duration >= 0)
         {
            View.AddTimerEntry(anim.Duration, CycleAnimation);
         }
         else
         {
            View.OnAnimationComplete += OnAnimationCompleteCycle;
         }
         View.DisplayAnimation(anim);

         if (anim.Duration != 0 && !string.IsNullOrEmpty(anim.Notif))
         {
            this.GameLogic.UI.UpdateNotif(anim.Notif);
         }
      }
      else
      {
         View.DragModeEnabled = true;
         // An empty queue cycles at once, which finalizes the spin.
         CycleAnimation();
      }
   }

   void OnAnimationCompleteCycle(object sender, EventArgs e)
   {
      CycleAnimation(); // animation stepping
   }

   public override void ExitState()
   {
		View.OnClearAnimations -= View_OnClearAnimations;
      View.OnFlushMandatoryAnimations -= View_FlushMandatoryAnimations;
      View.OnSpin -= View_OnSpin;
      GameLogic.OnDoubleOrNothing -= TriggerDoubleOrNothing;

      GameLogic.SecondaryUIEnabled = false;


      View.OnAnimationComplete -= OnAnimationCompleteCycle;

      if(!NextStateIsAnimation)
         View.StopAnimations(false);

      base.ExitState();
   }

   void View_OnClearAnimations(object sender, EventArgs e)
   {
      // Clearing is refused while any queued animation, not just the current one, has a UI lock
      // time.
      if(Animations.Find(a => a.UILockTime > 0) != null)
      {
         return;
      }
      if (Animations.Count > 0)
         Animations.RemoveAt(0);

      foreach (SlotAnimation anim in Animations)
      {
         if(anim.Mandatory)
            View.DisplayAnimation(anim);
      }

      StateMachine.TransitionTo(new FinalizeSpinGameState());
   }

   void View_FlushMandatoryAnimations(object sender, EventArgs e)
   {
      foreach (SlotAnimation anim in Animations)
      {
         if(anim.Mandatory)
            View.DisplayAnimation(anim);
      }
      
      Animations.Clear();
   }

   public void CycleAnimation()
   {
      // A timer or completion event can fire after this state was left; only the active instance
      // may advance.
      if (Active)
      {
         if (Animations.Count > 0)
         {
            SlotAnimation anim = Animations[0];
            Animations.Remove(anim);

            // A looping animation moves to the back: [A loops, B] becomes [B, A].
            if (anim.CanLoop)
               Animations.Add(anim);
         }


         // Under either kind of auto spin the queue ends once every animation has run once, so
         // loops do not repeat; otherwise it ends only when empty, so looping animations keep
         // cycling until skipped or cleared.
         if (StateMachine is AutoSpinSlotsStateMachine && !HasUnplayedAnimations())
         {
            StateMachine.TransitionTo(new FinalizeSpinGameState());
         }
         else if (Animations.Count == 0)
         {
            StateMachine.TransitionTo(new FinalizeSpinGameState());
         }
         else if (Autospinning && !HasUnplayedAnimations())
         {
            StateMachine.TransitionTo(new FinalizeSpinGameState());
         }
         else
         {
            NextStateIsAnimation = true;
            StateMachine.TransitionTo(new PlayPostSpinAnimationGameState(Animations));
         }
      }
   }

   private bool HasUnplayedAnimations()
   {
      return Animations.Find(a => !a.RanOnce) != null;
   }


   void View_OnSpin(object sender, EventArgs e)
   {
      // dont skip if the winning lines haven't finished yet
      if(Animations.Find(a => a.UILockTime > 0) != null)
      {
         return;
      }
      bool usedCollect = false;
      SlotAnimation current = Animations.Count > 0 ? Animations[0] : null;
      // Skipping a win highlight or summary counts as collecting: FinalizeSpinGameState then spins
      // again at once. Skipping anything else ends in idle unless auto spinning.
      if (current is WinningLineAnimation || current is AllWinningLinesAnimations)
      {
         usedCollect = true;
      }

      if (Animations.Count > 0)
         Animations.RemoveAt(0);

      foreach (SlotAnimation anim in Animations)
      {
         if(anim.Mandatory)
            View.DisplayAnimation(anim);
      }

      StateMachine.TransitionTo(new FinalizeSpinGameState(usedCollect));
   }
}
