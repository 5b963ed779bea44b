/*
 * Idle state: while entered, each spin request from the view calls AttemptSpin; exiting
 * unsubscribes so other states ignore spin presses.
 */
using System;

public class IdleGameState : SlotsGameState
{
   public override void EnterState()
   {
      base.EnterState();
      View.OnSpin += View_OnSpin;
   }

   public override void ExitState()
   {
      View.OnSpin -= View_OnSpin;
      base.ExitState();
   }

   void View_OnSpin(object sender, EventArgs e)
   {
      AttemptSpin();
   }
}
