/*
 * An incentive whose Init sets the notification id and returns itself for chaining.
 */
namespace Engine;

public class NoonIncentive : Incentive
{
    public NoonIncentive Init(int notificationId)
    {
        NotificationId = notificationId;
        return this;
    }
}
