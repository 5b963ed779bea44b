using System;
using Engine;
using UnityEngine;

/// <summary>
/// The start of the machine's screen: loads the user, makes the slot machine and its state
/// machine, wires the buttons and goes idle.
/// </summary>
public class GameLogic : MonoBehaviour
{
    public SlotsUI UI;
    public SlotsView View;
    public ProgressMeter ProgressMeter = new ProgressMeter();
    public SlotMachine SlotMachine;
    public SpinData LastSpin;
    public SlotsStateMachine StateMachine;
    public bool Autospinning;
    public bool SecondaryUIEnabled;
    public bool InMachineProgressionEnabled;

    public event EventHandler OnDoubleOrNothing;

    private float spinButtonLockedUntil;

    void Start()
    {
        UserManager.Instance.Load();
        SlotMachine = new SlotMachine(GameConfig.Instance.Machine);
        StateMachine = new SlotsStateMachine(this);

        UI.SpinButton.OnClick += () =>
        {
            if (Time.time >= spinButtonLockedUntil)
                View.Spin();
        };
        UI.AutospinToggle.OnClick += () =>
        {
            Autospinning = UI.AutospinToggle.IsOn;
            if (Autospinning && StateMachine.CurrentState is IdleGameState)
                StateMachine.CurrentState.AttemptSpin();
        };
        UI.AutoSpinButton.OnClick += StartAutoSpinMachine;
        UI.DoubleOrNothingButton.OnClick += () =>
        {
            if (OnDoubleOrNothing != null)
                OnDoubleOrNothing(this, EventArgs.Empty);
        };

        UI.UpdateCredits(UserManager.Instance.User.Credits);
        StateMachine.TransitionTo(new IdleGameState());
    }

    /// <summary>
    /// From idle, runs spins on an auto-spin state machine until the bet can't be afforded.
    /// </summary>
    private void StartAutoSpinMachine()
    {
        if (!(StateMachine.CurrentState is IdleGameState))
            return;
        StateMachine.CurrentState.ExitState();
        StateMachine = new AutoSpinSlotsStateMachine(this);
        StateMachine.TransitionTo(new FinalizeSpinGameState());
    }

    /// <summary>
    /// Spin presses are ignored for the given seconds.
    /// </summary>
    public void LockSpinButton(float seconds)
    {
        spinButtonLockedUntil = Time.time + seconds;
    }

    public void ToggleDoubleOrNothing(bool show)
    {
        UI.DoubleOrNothingButton.gameObject.SetActive(show);
    }

    public void ToggleWatchToEarn(bool show)
    {
        UI.WatchToEarnButton.gameObject.SetActive(show);
    }

    public void ShowWatchToEarnDialog()
    {
        UI.ShowDialog("Watch a video to earn free credits!");
    }

    /// <summary>
    /// On a win above the big-win threshold, asks once for a rating and says true.
    /// </summary>
    public bool TryRateAppFlow(double winOverBet)
    {
        User user = UserManager.Instance.User;
        if (winOverBet <= SlotMachine.Config.BigWinThreshold || user.Dates.ContainsKey("RateApp"))
            return false;
        user.Dates["RateApp"] = DateTime.UtcNow;
        UI.ShowDialog(GameStrings.RateAppDialogText + " " + GameStrings.RateAppRequestText1 + " " + PlatformConstants.GetConfig<RateAppConfig>().Url);
        return true;
    }
}
