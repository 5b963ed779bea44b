using System;
using System.Collections;
using System.Linq;
using Engine;
using UnityEngine;

/// <summary>
/// The reels and what is shown on them, with the timers that step the animations.
/// </summary>
public class SlotsView : MonoBehaviour
{
    public SlotsUI UI;
    public BigWin BigWin;
    public tk2dUIItem ReelsButton;
    public bool DragModeEnabled;
    public float ReelSpinSpeed;

    public event EventHandler OnSpin;
    public event EventHandler OnClearAnimations;
    public event EventHandler OnFlushMandatoryAnimations;
    public event EventHandler OnAnimationComplete;

    void Start()
    {
        ReelsButton.OnClick += () => Raise(OnClearAnimations);
        UI.DialogCloseButton.OnClick += () =>
        {
            UI.CloseDialog();
            Raise(OnAnimationComplete);
        };
    }

    /// <summary>
    /// The spin button, once GameLogic lets it through.
    /// </summary>
    public void Spin()
    {
        Raise(OnSpin);
    }

    /// <summary>
    /// Leaving the machine: the mandatory animations left in the queue are shown now.
    /// </summary>
    public void FlushMandatoryAnimations()
    {
        Raise(OnFlushMandatoryAnimations);
    }

    public void ShowReels(Symbol[][] window)
    {
        for (int row = 0; row < window[0].Length; row++)
            Debug.Log("| " + string.Join(" | ", window.Select(reel => reel[row].Name.PadRight(7))) + " |");
    }

    public void AddTimerEntry(float seconds, Action action)
    {
        StartCoroutine(Timer(seconds, action));
    }

    private IEnumerator Timer(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }

    /// <summary>
    /// Shows the animation. A dialog stays open until its close button; a wait for a blocking
    /// dialog completes once none is open; a win summary plays its sound and fires BigWin on a big
    /// win.
    /// </summary>
    public void DisplayAnimation(SlotAnimation anim)
    {
        Debug.Log("Animation: " + anim);
        if (anim is WaitForBlockingDialog)
        {
            if (!UI.DialogOpen)
                AddTimerEntry(0f, () => Raise(OnAnimationComplete));
        }
        else if (anim.Duration < 0)
        {
            UI.ShowDialog(anim.ToString());
        }

        AllWinningLinesAnimations summary = anim as AllWinningLinesAnimations;
        if (summary != null)
        {
            if (summary.Sound != null)
                SlotsAudioManager.Instance.Play(Resources.Load(summary.Sound) as AudioClip, 1f, 0f, 0f);
            if (summary.BigWin != BigWinType.Not)
                BigWin.FireBigWin(summary.Duration, summary.BigWin, null);
        }
    }

    /// <summary>
    /// Stops the animations shown, open dialogs aside, and saves the user.
    /// </summary>
    public void StopAnimations(bool userInitiated)
    {
        BigWin.CancelBigWin();
        UI.UpdateNotif(string.Empty);
        SaveUser();
    }

    public void SaveUser()
    {
        UserManager.Instance.Save();
    }

    public void SetReelSpinSpeed(float speed)
    {
        ReelSpinSpeed = speed;
    }

    private void Raise(EventHandler handler)
    {
        if (handler != null)
            handler(this, EventArgs.Empty);
    }
}
