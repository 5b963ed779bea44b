/*
 * A request carrying only the user who sent it.
 */
namespace Engine;

public class FBRequest
{
    public FBUser From;
}
