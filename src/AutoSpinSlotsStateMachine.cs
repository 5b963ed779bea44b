/// <summary>
/// Runs spins one after another, without player level-ups or per-line animations, until the bet
/// can't be afforded.
/// </summary>
public class AutoSpinSlotsStateMachine : SlotsStateMachine
{
   public double TotalWinnings;

   public AutoSpinSlotsStateMachine(GameLogic gameLogic) : base(gameLogic)
   {
   }
}
