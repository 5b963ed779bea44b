/*
 * Animates the win banner: FireBigWin stores the tier, duration and hit callback in fields and
 * starts the BigWinAnimation coroutine by name, so CancelBigWin can stop it by that same name. The
 * coroutine drops the Big banner, or FiveOfAKind alone, and for Mega and Epic swaps in the next
 * banner after computed waits. Each drop pulses WinningText and calls the hit callback. The run
 * ends with a last flash, after which ClearSprites fades the banner that matches WinType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Engine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class BigWin : MonoBehaviour
{
    public tk2dSprite Big, Epic, Mega, FiveOfAKind;
    public tk2dTextMesh WinningText;
    public List<AudioClip> BigAudio, MegaAudio, EpicAudio, FiveOfAKindAudio;
    
    public BigWinType WinType;

    public float AnimTime;

    public GameObject BigWinExplosion;

    public event System.Action OnShakeScreen;
    public event System.Action<float> OnMusicPlayed;
    public event System.Action OnAnimationHit;
 
    /// <summary>
    /// Starts the sprite transparent at y 450 and slides it to y 330 over 0.25 s while fading it
    /// in. When it lands at 0.25 s, actionOnHit fires, the text scale pops to 25 and settles at 20
    /// by 0.625 s, and the flash rises to 0.5 and falls back to 0.
    /// </summary>
    public void DropSpriteAndFlashNumbers(tk2dSprite toDrop, System.Action actionOnHit)
    {
        toDrop.gameObject.SetActive(true);
        toDrop.color = new Color(1f, 1f, 1f, 0f);
        toDrop.transform.localScale = new Vector3(1, 1, 1);
        toDrop.transform.localPosition = new Vector3(0, 450, 0);
        var seq = new Holoville.HOTween.Sequence()
            .Insert(0.25f, HOTween.To(WinningText, 0.125f, new TweenParms().Prop("scale", new Vector3(25f, 25f, 25f)).Ease(Holoville.HOTween.EaseType.EaseOutQuad)))
            .Insert(0.375f, HOTween.To(WinningText, 0.25f, new TweenParms().Prop("scale", new Vector3(20f, 20f, 20f)).Ease(Holoville.HOTween.EaseType.EaseInQuad)))
            .Insert(0f, HOTween.To(toDrop.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(0, 330, 0)).Ease(Holoville.HOTween.EaseType.Linear)))
            .Insert(0f, HOTween.To(toDrop, 0.25f, new TweenParms().Prop("color", Color.white).Ease(Holoville.HOTween.EaseType.Linear)))
            .Insert(0.25f, HOTween.To(this, 0.125f, new TweenParms().Prop("WinningTextFlash", 0.5f).Ease(Holoville.HOTween.EaseType.EaseOutQuad)))
            .Insert(0.375f, HOTween.To(this, 0.25f, new TweenParms().Prop("WinningTextFlash", 0).Ease(Holoville.HOTween.EaseType.EaseInQuad)));
        if (actionOnHit != null)
        {
            seq.InsertCallback(0.25f, () => { actionOnHit(); });
        }
        seq.Play();
    }
    public void ClearSprite(tk2dSprite toClear)
    {
        // The three 0.5 s tweens run together, and the fade's completion deactivates the object.
        HOTween.To(toClear, 0.5f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).OnComplete(() => { toClear.gameObject.SetActive(false); }));
        HOTween.To(toClear.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(0.1f, 0.1f, 0.1f)));
        HOTween.To(toClear.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(120f, 50f, 0)));
    }

    private float winningTextFlash;

    /// <summary>
    /// HOTween reaches this property through the string "WinningTextFlash", so a rename must be
    /// mirrored in those strings; the setter forwards each value to the _Amount float of the text
    /// material.
    /// </summary>
    public float WinningTextFlash
    {
        get
        {
            return winningTextFlash;
        }
        set
        {
            winningTextFlash = value;
            WinningText.GetComponent<Renderer>().material.SetFloat("_Amount", value);
        }
    }

    public void FireBigWin(float time, BigWinType type, System.Action actionOnHit)
    {
        WinType = type;
        AnimTime = time;
        ActionOnHit = actionOnHit;
        this.StartCoroutine("BigWinAnimation");
    }

    private System.Action ActionOnHit;

    public IEnumerator BigWinAnimation()
    {
        float timePassed = 0f;
        float travelTime = 0.25f;
        // Resets every banner to opaque white and hidden so nothing from an earlier run stays
        // visible.
        List<tk2dSprite> sprites = new List<tk2dSprite> { Big, Epic, Mega, FiveOfAKind };
        foreach (var sprite in sprites)
        {
            sprite.color = Color.white;
            sprite.gameObject.SetActive(false);
        }

        if (WinType == BigWinType.FiveOfAKind)
        {
            SlotsAudioManager.Instance.PlayFromSet(FiveOfAKindAudio);
             DropSpriteAndFlashNumbers(FiveOfAKind, ActionOnHit);
        }
        else
        {

            DropSpriteAndFlashNumbers(Big, ActionOnHit);
            SlotsAudioManager.Instance.PlayFromSet(BigAudio);
            // Epic also takes this branch, so Mega shows before Epic. The first wait is AnimTime/2
            // for Mega or AnimTime/3 for Epic, minus 0.5 s; with AnimTime 8, a MegaWin waits 3.5
            // s.
            if (WinType == BigWinType.MegaWin || WinType == BigWinType.EpicWin)
            {
                AudioClip rollup = Resources.Load("Audio/CreditRoll_MusicLoop") as AudioClip;
                // The length returned here is handed to OnMusicPlayed subscribers.
                float length = SlotsAudioManager.Instance.Play(rollup, 1f, 0f, AnimTime - 1f);
                if (OnMusicPlayed != null)
                {
                    OnMusicPlayed(length);
                }
                float baseTime = 0;
                if (WinType == BigWinType.MegaWin)
                {
                    baseTime = (AnimTime / 2) - (travelTime * 2);
                }
                else
                {
                    baseTime = (AnimTime / 3) - (travelTime * 2);
                }
                yield return new WaitForSeconds(baseTime);
                timePassed += baseTime;
                ClearSprite(Big);
                DropSpriteAndFlashNumbers(Mega, ActionOnHit);
                SlotsAudioManager.Instance.PlayFromSet(MegaAudio);
            }
            if (WinType == BigWinType.EpicWin)
            {
                float baseTime = (AnimTime / 3) - (travelTime * 2);
                yield return new WaitForSeconds(baseTime);
                timePassed += baseTime;
                ClearSprite(Mega);
                DropSpriteAndFlashNumbers(Epic, ActionOnHit);
                SlotsAudioManager.Instance.PlayFromSet(EpicAudio);
            }
        }
            // Leaves 1 s of AnimTime for the closing flash and its 0.5 s pause. For Epic with
            // AnimTime 9, two 2.5 s waits make timePassed 5, this waits 9-1-5 = 3 s, and the whole
            // run lasts 8.5 s.
            yield return new WaitForSeconds(AnimTime - 0.5f - 0.5f - timePassed);
            var seq = new Holoville.HOTween.Sequence()
            .Insert(0f, HOTween.To(this, 0.125f, new TweenParms().Prop("WinningTextFlash", 0.5f).Ease(Holoville.HOTween.EaseType.EaseOutQuad)))
            .Insert(0.125f, HOTween.To(this, 0.25f, new TweenParms().Prop("WinningTextFlash", 0).Ease(Holoville.HOTween.EaseType.EaseInQuad)));

            seq.Play();
            yield return new WaitForSeconds(0.5f);
        ClearSprites();
    }

    /// <summary>
    /// Fades only the banner still shown, which is the last one the coroutine dropped for this
    /// WinType.
    /// </summary>
    public void ClearSprites()
    {
        switch (WinType)
        {
            case BigWinType.FiveOfAKind:
                ClearSprite(FiveOfAKind);
                break;
            case BigWinType.BigWin:
                ClearSprite(Big);
                break;
            case BigWinType.MegaWin:
                ClearSprite(Mega);
                break;
            case BigWinType.EpicWin:
                ClearSprite(Epic);
                break;
        }
    }

    public void RaiseShake()
    {
        // Raises OnShakeScreen only when something is subscribed.
        if (OnShakeScreen != null)
        {
            OnShakeScreen();
        }
    }

    /// <summary>
    /// Hides every banner at once rather than fading it; tweens that were already started are not
    /// stopped here.
    /// </summary>
    public void CancelBigWin()
    {
        this.StopCoroutine("BigWinAnimation");
        List<tk2dSprite> sprites = new List<tk2dSprite> { Big, Epic, Mega, FiveOfAKind };
        foreach (var sprite in sprites)
        {
            sprite.color = Color.white;
            sprite.gameObject.SetActive(false);
        }
    }
}
