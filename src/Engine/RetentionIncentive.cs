namespace Engine;

/// <summary>Credits offered on a given day after the user last played.</summary>
public class RetentionIncentive : Incentive
{
    public int Day;
    public int Credits;

    public RetentionIncentive Init(int day, int credits, int notificationId)
    {
        Day = day;
        Credits = credits;
        NotificationId = notificationId;
        return this;
    }
}
