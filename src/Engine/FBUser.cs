/*
 * A user's display name, first name and picture URL.
 */
namespace Engine;

public class FBUser
{
    public string Name;
    public string FirstName;
    public string ImageUrl;
}
