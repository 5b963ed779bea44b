public class SlotsStateMachine
{
   public GameLogic GameLogic;
   public SlotsGameState CurrentState;

   public SlotsStateMachine(GameLogic gameLogic)
   {
      GameLogic = gameLogic;
   }

   /// <summary>
   /// Exits the current state, then enters the new one.
   /// </summary>
   public void TransitionTo(SlotsGameState state)
   {
      if (CurrentState != null)
         CurrentState.ExitState();
      CurrentState = state;
      state.StateMachine = this;
      state.EnterState();
   }
}
