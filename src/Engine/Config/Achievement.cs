/*
 * An achievement known only by its Id string.
 */
namespace Engine.Config;

public class Achievement
{
    public string Id;
}
