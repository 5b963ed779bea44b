namespace Engine;

/// <summary>A local notification that brings the user back to play.</summary>
public class Incentive
{
    public int NotificationId;
}
