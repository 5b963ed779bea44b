/*
 * Builds a set of game objects, each holding one component, wires the UI, big-win display, reel
 * view and game logic together, and runs the player loop once at zero time. Command turns the
 * first typed word into a click on one of the wired buttons or into a call to Lobby, Friend or
 * Gift. It then advances the loop by one frame and prints a status line. GiftCell is set only by
 * Gift, so accept and delete rely on a gift having been made first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Engine;
using UnityEngine;

/// <summary>
/// The host's part: builds the objects that the machine's scene would hold, runs the player loop
/// and passes the player's typed commands on as taps.
/// </summary>
public class Scene
{
    public GameLogic GameLogic;
    public SlotsUI UI;
    public SlotsView View;
    public BigWin BigWin;
    /// <summary>
    /// Null until Gift runs; each Gift call replaces it, so accept and delete act on the newest
    /// cell.
    /// </summary>
    public FBGiftCell GiftCell;

    public Scene()
    {
        PlayerLoop.Reset();
        UI = Add<SlotsUI>("SlotsUI");
        UI.CreditsText = Add<tk2dTextMesh>("Credits");
        UI.NotifText = Add<tk2dTextMesh>("Notif");
        // Objects added with false start inactive.
        UI.DialogText = Add<tk2dTextMesh>("Dialog", false);
        UI.SpinButton = Add<tk2dUIItem>("Spin");
        UI.AutospinToggle = Add<tk2dUIToggleButton>("Autospin");
        UI.AutoSpinButton = Add<tk2dUIItem>("AutoSpin");
        UI.DoubleOrNothingButton = Add<tk2dUIItem>("DoubleOrNothing", false);
        UI.WatchToEarnButton = Add<tk2dUIItem>("WatchToEarn", false);
        UI.SaleHUDButton = Add<tk2dUIItem>("SaleHUD", false);
        UI.DialogCloseButton = Add<tk2dUIItem>("DialogClose", false);

        BigWin = Add<BigWin>("BigWin");
        // The four tier sprites start inactive; PrintScreen lists a tier only while its object is
        // active.
        BigWin.Big = Add<tk2dSprite>("Big", false);
        BigWin.Mega = Add<tk2dSprite>("Mega", false);
        BigWin.Epic = Add<tk2dSprite>("Epic", false);
        BigWin.FiveOfAKind = Add<tk2dSprite>("FiveOfAKind", false);
        BigWin.WinningText = Add<tk2dTextMesh>("WinningText");
        // One empty list is assigned to all four audio fields, so they share a single instance.
        BigWin.BigAudio = BigWin.MegaAudio = BigWin.EpicAudio = BigWin.FiveOfAKindAudio = new List<AudioClip>();

        View = Add<SlotsView>("SlotsView");
        View.UI = UI;
        View.BigWin = BigWin;
        View.ReelsButton = Add<tk2dUIItem>("Reels");

        GameLogic = Add<GameLogic>("GameLogic");
        GameLogic.UI = UI;
        GameLogic.View = View;
        // Runs only after every reference above is assigned, so whatever the loop starts finds
        // them set.
        PlayerLoop.Run(0f);
    }

    /// <summary>
    /// Makes a GameObject with the given name, sets its active state before the component is added,
    /// then adds a component of type T and returns that component.
    /// </summary>
    public static T Add<T>(string name, bool active = true) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(active);
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Passes one typed command on, runs a frame and prints the screen; false on quit.
    /// </summary>
    public bool Command(string line)
    {
        // RemoveEmptyEntries drops runs of spaces, so an empty or blank line yields no words and
        // falls through to the help text.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length > 0 ? words[0] : string.Empty)
        {
            case "spin": UI.SpinButton.Click(); break;
            case "auto": UI.AutospinToggle.Click(); break;
            case "autospin": UI.AutoSpinButton.Click(); break;
            case "double": UI.DoubleOrNothingButton.Click(); break;
            case "clear": View.ReelsButton.Click(); break;
            case "close": UI.DialogCloseButton.Click(); break;
            // Invariant culture makes wait 1.5 parse as one and a half in any locale.
            case "wait": PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "lobby": Lobby(); break;
            // friend and gift take the name as one word and the URL as the next, so a name cannot
            // contain spaces.
            case "friend": Friend(words[1], words[2]); break;
            case "gift": Gift(words[1], words[2]); break;
            case "accept": GiftCell.AcceptButton.Click(); break;
            case "delete": GiftCell.DeleteButton.Click(); break;
            case "quit": return false;
            default: Console.WriteLine("Commands: spin, auto, autospin, double, clear, close, wait N, lobby, friend NAME URL, gift NAME URL, accept, delete, quit"); break;
        }
        // Reached by every command except quit, unknown ones included: one more frame runs, so
        // wait 2 advances by 2 plus FrameTime.
        PlayerLoop.Run(PlayerLoop.FrameTime);
        PrintScreen();
        return true;
    }

    public void PrintScreen()
    {
        // Names of the tier sprites whose objects are active, joined by spaces, e.g. Big Mega;
        // when none are active the string is empty and the big win tag is dropped.
        string bigWin = string.Join(" ", new[] { BigWin.Big, BigWin.Mega, BigWin.Epic, BigWin.FiveOfAKind }.Where(s => s.gameObject.activeSelf).Select(s => s.name));
        Console.WriteLine("[credits " + UI.CreditsText.text + "] [notif " + UI.NotifText.text + "]" + (UI.DialogOpen ? " [dialog " + UI.DialogText.text + "]" : string.Empty) + (bigWin.Length > 0 ? " [big win " + bigWin + "]" : string.Empty));
    }

    /// <summary>
    /// Leaves the machine for the lobby map, whose pins light up to the user's level.
    /// </summary>
    public List<MapDot> Lobby()
    {
        View.FlushMandatoryAnimations();
        // One pin per configured level, numbered from 1, so ten pins with the levels in
        // GameConfig.
        List<MapDot> pins = Enumerable.Range(1, GameConfig.Instance.Levels.Count).Select(level =>
        {
            MapDot pin = Add<MapDot>("Pin" + level);
            // The sprite is needed because the log below reads each pin's CurrentSpriteName.
            pin.gameObject.AddComponent<tk2dSprite>();
            pin.Level = level;
            return pin;
        }).ToList();
        // The loop advances by 5.5 before the pins are read.
        PlayerLoop.Run(5.5f);
        // A pin counts as lit when its sprite name is lobby_pin_light.
        Debug.Log("Lit pins: " + string.Join(" ", pins.Where(p => p.GetComponent<tk2dSprite>().CurrentSpriteName == "lobby_pin_light").Select(p => p.Level)));
        return pins;
    }

    public FBFriendCell Friend(string name, string url)
    {
        FBFriendCell cell = Add<FBFriendCell>("FriendCell");
        cell.Image = Add<tk2dSprite>("FriendImage");
        cell.Name = Add<tk2dTextMesh>("FriendName");
        cell.Checkbox = Add<tk2dUIToggleButton>("FriendCheckbox");
        // Name and FirstName both get the typed name.
        cell.Populate(new FBUser { Name = name, FirstName = name, ImageUrl = url });
        // One frame runs between Populate and the picture check; the log says shown when the image
        // renderer's material has a main texture.
        PlayerLoop.Run(PlayerLoop.FrameTime);
        Debug.Log("Friend " + cell.Name.text + ": picture " + (cell.Image.GetComponent<Renderer>().material.mainTexture != null ? "shown" : "missing"));
        return cell;
    }

    /// <summary>
    /// A gift from the friend, as the gifts dialog shows it; accepting or deleting removes the cell.
    /// </summary>
    public void Gift(string name, string url)
    {
        GiftCell = Add<FBGiftCell>("GiftCell");
        GiftCell.Image = Add<tk2dSprite>("GiftImage");
        GiftCell.Name = Add<tk2dTextMesh>("GiftName");
        GiftCell.AcceptButton = Add<tk2dUIItem>("Accept");
        GiftCell.DeleteButton = Add<tk2dUIItem>("Delete");
        FBUser friend = new FBUser { Name = name, FirstName = name, ImageUrl = url };
        // The friend is both the request's sender and the user passed alongside; the first
        // callback logs the sender's name as an accept, the second logs a delete, and both destroy
        // the cell's object.
        GiftCell.Populate(new FBRequest { From = friend }, friend,
            cell => { Debug.Log("Gift accepted from " + cell.Request.From.Name); UnityEngine.Object.Destroy(cell.gameObject); },
            cell => { Debug.Log("Gift deleted"); UnityEngine.Object.Destroy(cell.gameObject); });
        PlayerLoop.Run(PlayerLoop.FrameTime);
        Debug.Log("Gift cell: " + GiftCell.Name.text + " Picture " + (GiftCell.Image.GetComponent<Renderer>().material.mainTexture != null ? "shown" : "missing"));
    }
}
