/*
 * Takes old and new version strings and a user; its body makes no changes.
 */
using Engine;

public class Migration
{
    public static void Migrate(string oldVersion, string newVersion, Engine.User user)
    {
    }
}
