using System.Collections.Generic;
using Engine;
using UnityEngine;

public class UserManager
{
    public static UserManager Instance = new UserManager();

    public User User;

    /// <summary>
    /// Loads the saved user, migrated when saved by another version, or makes a new one with the
    /// starting credits.
    /// </summary>
    public void Load()
    {
        User = null;
        foreach (IPersistence persistence in PlatformConstants.Persistence)
        {
            User = User ?? persistence.Load();
        }

        if (User == null)
        {
            User = new User { Version = PlatformConstants.GAME_VERSION, BetAmount = GameConfig.Instance.Machine.Bets[0].BetAmount };
            User.UpdateResource(new Resource { Name = "Credits", Count = PlatformConstants.StartingCredits });
        }
        else if (User.Version != PlatformConstants.GAME_VERSION)
        {
            Debug.Log("Migrating user from " + User.Version + " to " + PlatformConstants.GAME_VERSION);
            Migration.Migrate(User.Version, PlatformConstants.GAME_VERSION, User);
            User.Version = PlatformConstants.GAME_VERSION;
        }
    }

    public void Save()
    {
        foreach (IPersistence persistence in PlatformConstants.Persistence)
        {
            persistence.Save(User);
        }
    }

    public int GetExperiment(string name)
    {
        return User.Experiments.GetValueOrDefault(name);
    }

    /// <summary>
    /// Sets the quest resource to the value, or adds the value to it.
    /// </summary>
    public void SetQuestResource(string name, double value, bool add)
    {
        User.QuestResources[name] = (add ? User.QuestResources.GetValueOrDefault(name) : 0) + value;
    }
}
