/*
 * Holds a player's saved state: resources by name, level, tournaments, buffs and stats.
 * UpdateResource adds into the named resource and creates it on first use. CheckLevelUp raises
 * LevelNum against the configured levels using total Exp and grants each new level's credits
 * through UpdateResource. The tournament helpers look up one tournament by machine name;
 * HasTournamantStarted, HasTournamantExpired and RecordSpin need HasTournamentForMachine to be
 * true first.
 */
using System;
using System.Collections.Generic;

namespace Engine;

public class User
{
    /// <summary>
    /// Keyed by resource name, and each entry's Name matches its key, so Credits and Exp each hold
    /// a single running count.
    /// </summary>
    public Dictionary<string, Resource> Resources = new Dictionary<string, Resource>();
    /// <summary>
    /// Starts at 1 and indexes the GameConfig levels one-based.
    /// </summary>
    public int LevelNum = 1;
    public double BetAmount;
    public Dictionary<string, DateTime> Dates = new Dictionary<string, DateTime>();
    public UserStats Stats = new UserStats();
    public List<Tournament> Tournaments = new List<Tournament>();
    public BuffManager BuffManager = new BuffManager();
    /// <summary>
    /// Refers to the shared GameConfig bundle by default.
    /// </summary>
    public BundleConfig LastBundleConfig = GameConfig.Instance.Bundle;
    public Dictionary<string, int> Experiments = new Dictionary<string, int>();
    public Dictionary<string, double> QuestResources = new Dictionary<string, double>();
    public string Version;

    public double Credits
    {
        get { return Resources.Values.SumResource("Credits"); }
    }

    /// <summary>
    /// LevelNum 1 reads Levels[0]; this is valid for values from 1 up to the number of levels.
    /// </summary>
    public Level Level
    {
        get { return GameConfig.Instance.Levels[LevelNum - 1]; }
    }

    /// <summary>Adds the resource's count to what the user holds of it.</summary>
    public void UpdateResource(Resource resource)
    {
        // A missing entry is created at zero first, so a negative count, such as a bet, can take
        // it below zero.
        if (!Resources.ContainsKey(resource.Name))
            Resources[resource.Name] = new Resource { Name = resource.Name };
        Resources[resource.Name].Count += resource.Count;
    }

    /// <summary>
    /// Raises the level while Exp reaches the next one, granting each new level's credits unless
    /// holdGrant is set. Says whether the level rose.
    /// </summary>
    public bool CheckLevelUp(bool holdGrant)
    {
        bool rose = false;
        List<Level> levels = GameConfig.Instance.Levels;
        // levels[LevelNum] is the next level because the indexes are zero-based; the loop can
        // climb several levels at once and stops at the last one.
        while (LevelNum < levels.Count && Resources.Values.SumResource("Exp") >= levels[LevelNum].ExpRequired)
        {
            LevelNum++;
            rose = true;
            // Level already points at the new level, since LevelNum rose first, so the new level's
            // grant is paid.
            if (!holdGrant)
                UpdateResource(new Resource { Name = "Credits", Count = Level.CreditGrant });
        }
        return rose;
    }

    public bool HasTournamentForMachine(string machineName)
    {
        return GetTournament(machineName) != null;
    }

    public bool HasTournamantStarted(string machineName)
    {
        // Both the started and the expired check compare against the current UTC time, with
        // equality counting.
        return GetTournament(machineName).StartDate <= DateTime.UtcNow;
    }

    public bool HasTournamantExpired(string machineName)
    {
        return GetTournament(machineName).EndDate <= DateTime.UtcNow;
    }

    /// <summary>
    /// Adds one spin, its bet and its winnings to the machine's tournament, and counts a big win
    /// when flagged.
    /// </summary>
    public void RecordSpin(string machineName, double bet, double winnings, bool bigWin)
    {
        Tournament tournament = GetTournament(machineName);
        tournament.Spins++;
        tournament.TotalBet += bet;
        tournament.TotalWinnings += winnings;
        if (bigWin)
            tournament.BigWins++;
    }

    private Tournament GetTournament(string machineName)
    {
        // The first tournament whose machine name matches, or null.
        return Tournaments.Find(t => t.MachineName == machineName);
    }
}
