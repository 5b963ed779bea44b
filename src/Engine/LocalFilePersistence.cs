/*
 * Writes the user to user.json, creating the folder first, and reads the file back with the same
 * settings.
 */
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Engine;

/// <summary>Keeps the user as JSON in Application.persistentDataPath.</summary>
public class LocalFilePersistence : IPersistence
{
    /// <summary>
    /// Auto type names let Buff subclasses in lists come back as their subclass; Replace makes
    /// loaded collections replace the field defaults instead of adding to them.
    /// </summary>
    private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto, ObjectCreationHandling = ObjectCreationHandling.Replace };

    private static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "user.json"); }
    }

    public void Save(User user)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, JsonConvert.SerializeObject(user, Formatting.Indented, Settings));
    }

    public User Load()
    {
        // Returns null when no file exists yet.
        return File.Exists(FilePath) ? JsonConvert.DeserializeObject<User>(File.ReadAllText(FilePath), Settings) : null;
    }
}
