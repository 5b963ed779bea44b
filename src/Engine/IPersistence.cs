namespace Engine;

public interface IPersistence
{
    void Save(User user);

    /// <summary>The saved user, or null when none is saved.</summary>
    User Load();
}
