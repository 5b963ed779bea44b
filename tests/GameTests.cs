/*
 * End-to-end tests that drive the game through its UI buttons and advance time with
 * PlayerLoop.Run. They check what the player would see: dialog and notice text, game state, user
 * resources and files on disk. The tests cover the spin award, the animation queue,
 * double-or-nothing, big-win banners, friend and gift cells, lobby pins, save migration and
 * platform constants. Each test starts from a fresh scene through Start.
 */
using System;
using System.IO;
using System.Linq;
using Engine;
using Engine.Machine;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each part of the game, through GameLogic as the example wires it.
/// </summary>
public class GameTests : Game
{
    private static string Picture(byte[] bytes)
    {
        // Writes under the current save folder, so it is only valid after Start has set that
        // folder.
        string path = Path.Combine(Application.persistentDataPath, Guid.NewGuid() + ".png");
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllBytes(path, bytes);
        return path;
    }

    /// <summary>
    /// Picture content the cells are expected to load, in contrast to the five arbitrary bytes used
    /// for the bad case.
    /// </summary>
    private static readonly byte[] Png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 };

    [Fact]
    public void SpinIsAwardedWithTournamentLevelUpWheelSpinsHighRollerAndQuests()
    {
        Start();
        User.Tournaments.Add(new Tournament { MachineName = Machine.Name, StartDate = DateTime.UtcNow.AddHours(-1), EndDate = DateTime.UtcNow.AddHours(1) });
        // 900 experience before the spin is expected to be enough for this one spin to reach level
        // 2.
        User.UpdateResource(new Resource { Name = "Exp", Count = 900 });
        // 70000 credits together with the HighRoller experiment is expected to unlock the
        // high-roller room on this spin.
        User.UpdateResource(new Resource { Name = "Credits", Count = 70000 });
        User.Experiments["HighRoller"] = 1;

        Scene.UI.SpinButton.Click();
        PlayerLoop.Run(1f);

        Assert.Equal(1, User.Tournaments[0].Spins);
        Assert.Equal(Scene.GameLogic.LastSpin.AllWinnings().SumResource("Credits"), User.Tournaments[0].TotalWinnings);
        Assert.Equal(2, User.LevelNum);
        Assert.Equal(1, User.Resources[LobbyWheelMachine.SpinAmountKey].Count);
        Assert.Equal(1, User.QuestResources["Concurrent_Win"]);
        // The level-up dialog comes first, and the high-roller dialog only appears after it is
        // closed.
        Assert.Equal("Level up! Level 2", Scene.UI.DialogText.text);
        Scene.UI.DialogCloseButton.Click();
        PlayerLoop.Run(0.1f);
        Assert.Equal("High roller room unlocked: Vault", Scene.UI.DialogText.text);
    }

    [Fact]
    public void QueueLoopsLinesUntilSpinCollectsAndTapClearsToIdleSavingTheUser()
    {
        Start();
        Scene.UI.SpinButton.Click();
        // After 5 seconds the queue is still cycling line notices rather than returning to idle.
        PlayerLoop.Run(5f);
        Assert.IsType<PlayPostSpinAnimationGameState>(State);
        Assert.StartsWith("Line pays", Scene.UI.NotifText.text);

        SpinData first = Scene.GameLogic.LastSpin;
        Scene.UI.SpinButton.Click();
        // Pressing spin during the post-spin queue collects it and starts a new spin at once.
        Assert.NotSame(first, Scene.GameLogic.LastSpin);

        PlayerLoop.Run(6f);
        Scene.View.ReelsButton.Click();
        Assert.IsType<IdleGameState>(State);
        Assert.Equal(string.Empty, Scene.UI.NotifText.text);
        // Clearing to idle is expected to have saved the user to disk.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "user.json")));
    }

    [Fact]
    public void DoubleOrNothingDoublesOrLosesTheWin()
    {
        Start();
        Scene.UI.SpinButton.Click();
        PlayerLoop.Run(2f);
        double credits = User.Credits;
        Scene.UI.DoubleOrNothingButton.Click();
        // Math.Abs covers both outcomes: the balance moves by exactly the win, either up or down.
        Assert.Equal(Scene.GameLogic.LastSpin.AllWinnings().SumResource("Credits"), Math.Abs(User.Credits - credits));
        // The button hides after one use, and the game returns to idle.
        Assert.False(Scene.UI.DoubleOrNothingButton.gameObject.activeSelf);
        Assert.IsType<IdleGameState>(State);
    }

    [Fact]
    public void AfterABonusOnlyTheSummaryWinPlays()
    {
        Start();
        // A bonus paying 10 on the fixed bet of 100 is expected to give a MegaWin summary.
        LastSpin(new BonusWinning { Payout = Pays("Bonus", 3, 10) });
        Scene.GameLogic.StateMachine.TransitionTo(new CheckForBigWinAnimationState());
        PlayerLoop.Run(0.5f);
        Assert.Equal(BigWinType.MegaWin, Scene.BigWin.WinType);
        PlayerLoop.Run(6f);
        Assert.IsType<IdleGameState>(State);
    }

    [Fact]
    public void AutospinKeepsSpinningWithoutPresses()
    {
        Start();
        Scene.UI.AutospinToggle.Click();
        PlayerLoop.Run(8f);
        // Eight seconds with no presses must give several spins' worth of experience, at least
        // 300.
        Assert.True(User.Resources["Exp"].Count >= 300);
    }

    [Fact]
    public void BigWinEscalatesToEpicThenClearsAndCancelHidesAll()
    {
        Start();
        BigWin bigWin = Scene.BigWin;
        // The 9-second EpicWin run passes through the Big and Mega banners before Epic.
        bigWin.FireBigWin(9f, BigWinType.EpicWin, null);
        PlayerLoop.Run(0.3f);
        Assert.True(bigWin.Big.gameObject.activeSelf);
        // Checked to one decimal place, 0.3 s into the animation.
        Assert.Equal(330f, bigWin.Big.transform.localPosition.y, 1);
        PlayerLoop.Run(2.5f);
        Assert.True(bigWin.Mega.gameObject.activeSelf);
        PlayerLoop.Run(2.5f);
        Assert.True(bigWin.Epic.gameObject.activeSelf);
        PlayerLoop.Run(4.5f);
        Assert.False(bigWin.Epic.gameObject.activeSelf);

        // A FiveOfAKind run shows only its own banner, never Big.
        bigWin.FireBigWin(4f, BigWinType.FiveOfAKind, null);
        PlayerLoop.Run(0.3f);
        Assert.True(bigWin.FiveOfAKind.gameObject.activeSelf);
        Assert.False(bigWin.Big.gameObject.activeSelf);
        // Cancelling hides the banner without waiting for the run to end.
        bigWin.CancelBigWin();
        PlayerLoop.Run(4f);
        Assert.False(bigWin.FiveOfAKind.gameObject.activeSelf);
    }

    [Fact]
    public void FriendCellShowsThePictureOrLogsABadOne()
    {
        Start();
        FBFriendCell cell = Scene.Friend("Ann", Picture(Png));
        Assert.Equal("Ann", cell.Name.text);
        Assert.NotNull(cell.Image.GetComponent<Renderer>().material.mainTexture);
        // uv[3].y of 1 shows the picture's texture coordinates were set on the mesh.
        Assert.Equal(1f, cell.Image.GetComponent<MeshFilter>().sharedMesh.uv[3].y);

        // The bad picture is passed as a file URI; it must leave the material without a texture
        // rather than throw.
        FBFriendCell bad = Scene.Friend("Bo", new Uri(Picture(new byte[] { 1, 2, 3, 4, 5 })).AbsoluteUri);
        Assert.Null(bad.Image.GetComponent<Renderer>().material.mainTexture);
    }

    [Fact]
    public void GiftCellNamesTheSenderAndAcceptRemovesIt()
    {
        Start();
        Scene.Gift("Bob", Picture(Png));
        FBGiftCell cell = Scene.GiftCell;
        Assert.Equal("Bob sent you a gift.", cell.Name.text);
        Assert.NotNull(cell.Image.GetComponent<Renderer>().material.mainTexture);
        cell.AcceptButton.Click();
        // Accepting clears the cell's request.
        Assert.Null(cell.Request);
    }

    [Theory]
    [InlineData(3)]
    [InlineData(10)]
    public void LobbyPinsLightUpToTheUsersLevel(int level)
    {
        Start();
        User.LevelNum = level;
        var lit = Scene.Lobby().Where(p => p.GetComponent<tk2dSprite>().CurrentSpriteName == "lobby_pin_light").Select(p => p.Level);
        // Lit pins are exactly levels 1 to the user's level, in order; for level 3 that is 1, 2,
        // 3.
        Assert.Equal(Enumerable.Range(1, level), lit);
    }

    [Fact]
    public void SavedUserOfAnOlderVersionIsMigratedOnStart()
    {
        // The save holds an older version string and a 500-credit balance.
        Start(savedUser: "{\"Version\":\"0.9\",\"BetAmount\":100,\"Resources\":{\"Credits\":{\"Name\":\"Credits\",\"Count\":500}}}");
        Assert.Equal(PlatformConstants.GAME_VERSION, User.Version);
        // Migration raises the version but keeps the balance.
        Assert.Equal(500, User.Credits);
    }

    [Fact]
    public void PlatformSettingsAndTexts()
    {
        Assert.StartsWith("market://", PlatformConstants.GetConfig<RateAppConfig>().Url);
        // A type with no registered config yields null.
        Assert.Null(PlatformConstants.GetConfig<object>());
        Assert.Equal(6, PlatformConstants.GetPackageNames().Length);
        Assert.Equal("gb_credits_8000000_9999", PlatformConstants.GetPackageNames()[0]);
        Assert.Equal("You won 25000 FREE bonus credits!", string.Format(GameStrings.RetentionIncentiveTitle, 25000));
    }
}
