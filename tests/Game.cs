/*
 * Test fixture for the slot game. Start seeds Unity's random generator, points the save folder at
 * a new temporary directory and rebuilds the scene. The other helpers look up symbols, build
 * payouts and winning lines, install a hand-made last spin and build the award animation queue for
 * it. Derived tests must call Start first, because User, Machine, S and LastSpin all read the
 * singletons and scene that Start prepares.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Engine;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Shared set-up: the example's scene on a fresh save folder, and spins made to order.
/// </summary>
public abstract class Game
{
    protected Scene Scene;
    protected User User { get { return UserManager.Instance.User; } }
    protected MachineConfig Machine { get { return GameConfig.Instance.Machine; } }

    protected Scene Start(int seed = 1, string savedUser = null)
    {
        // A fixed seed keeps the reel results, and so the assertions, the same on every run.
        UnityEngine.Random.InitState(seed);
        // A new folder for each call keeps one test's saved user from being loaded by the next.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "slots-tests", Guid.NewGuid().ToString());
        if (savedUser != null)
        {
            // The save is written before the Scene is built, so the scene finds it when it starts;
            // the migration test depends on this order.
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "user.json"), savedUser);
        }
        AdManager.Instance = new AdManager();
        Scene = new Scene();
        return Scene;
    }

    protected Symbol S(string name)
    {
        // Searches every reel strip and returns the first symbol with that name; First throws if
        // no strip holds it.
        return Machine.ReelStrips.SelectMany(reel => reel).First(s => s.Name == name);
    }

    protected Payout Pays(string symbol, int count, double amount)
    {
        return new Payout { Symbol = S(symbol), Count = count, Amount = amount };
    }

    protected WinningLine Line(Payout payout, params Symbol[] symbols)
    {
        // Each symbol's index becomes its x, and all symbols sit on row y = 1.
        return new WinningLine { Payout = payout, Symbols = symbols.Select((s, x) => new SymbolWithPosition { Symbol = s, x = x, y = 1 }).ToList() };
    }

    /// <summary>
    /// Makes the winnings the last spin, on a bet of 100.
    /// </summary>
    protected SpinData LastSpin(params Winning[] winnings)
    {
        SpinData spin = new SpinData { BetAmount = 100, User = User };
        spin.Result.Winnings.AddRange(winnings);
        // One zero shift per reel; five entries are supplied.
        spin.Result.PositionShifts = new List<int> { 0, 0, 0, 0, 0 };
        Scene.GameLogic.LastSpin = spin;
        return spin;
    }

    protected List<SlotAnimation> Build(bool autoSpinMachine = false, bool levelUp = false, HighRollerConfig unlock = null)
    {
        // The auto-spin machine is made new around the same GameLogic, so only the state machine
        // that builds the queue changes.
        SlotsStateMachine machine = autoSpinMachine ? new AutoSpinSlotsStateMachine(Scene.GameLogic) : Scene.GameLogic.StateMachine;
        return new AwardWinningsGameState { StateMachine = machine }.BuildAnimations(levelUp, unlock);
    }

    protected SlotsGameState State
    {
        get { return Scene.GameLogic.StateMachine.CurrentState; }
    }
}
