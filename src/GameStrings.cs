/// <summary>
/// Holds shared user-facing texts: titles and subtitles for reminder messages, each also given as
/// one combined line, plus rate-the-app dialog texts and an entry requirement message. The {0}
/// markers are composite format slots, so the texts that hold them, for the credit award and the
/// required credit amount, must go through string.Format with one argument. The fields are public
/// static but not readonly, so any code can replace a text at run time; a replacement must keep the
/// same slot.
/// </summary>
public class GameStrings
{
    public static string DailyBonusIncentiveTitle = "Your coin bonus is ready to collect!";
    public static string DailyBonusIncentiveSubtitle = "Wanna be rich? Get your free coins now!";
    public static string DailyBonusIncentiveTitleAndSub = "Your money is ready to collect! Play now! Get your free coins now!";
    public static string RetentionIncentiveTitle = "You won {0} FREE bonus credits!";
    public static string RetentionIncentiveSubtitle = "Enter Golden Buffalo Casino and win!";
    public static string RetentionIncentiveTitleAndSub = "You won {0} FREE bonus credits! Enter Golden Buffalo Casino and win!";
    public static string NoonIncentiveTitle = "Play at Golden Buffalo Casino!";
    public static string NoonIncentiveSubtitle = "We just found extra cash for you! Here's 250,000 free credits!";
    public static string NoonIncentiveTitleAndSub = "Enter Golden Buffalo Casino! Here's 250,000 free credits!";
    public static string SaleIncentiveTitle = "A sale just started!";
    public static string SaleIncentiveSubtitle = "Play now for great deals on credits!";
    public static string SaleIncentiveTitleAndSub = "A sale just started! Play now for great deals on credits!";
    public static string RateAppDialogText = "Having fun playing our slots? Take a second and rate this app!";
    public static string RateAppFeedbackText = "If you have any suggestions or trouble with the game, please contact us!";
    public static string RateAppRequestText1 = "Give our app the love it deserves! Rate this app 5 stars!";
    public static string RateAppRequestText2 = "5 Star reviews help us keep free updates coming.";
    public static string HighRollerRequirementText = "You require at least {0} credits to enter.";

}
