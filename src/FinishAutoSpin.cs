/// <summary>
/// Ends the auto-spin machine: shows its total, puts a regular state machine back and goes idle.
/// </summary>
public class FinishAutoSpin : SlotsGameState
{
   public override void EnterState()
   {
      base.EnterState();
      GameLogic.UI.UpdateNotif("Auto spin won " + ((AutoSpinSlotsStateMachine)StateMachine).TotalWinnings.ToString("N0"));
      GameLogic.UI.UpdateCredits(User.Credits);
      GameLogic.StateMachine = new SlotsStateMachine(GameLogic);
      GameLogic.StateMachine.TransitionTo(new IdleGameState());
   }
}
