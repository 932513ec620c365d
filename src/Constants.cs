public class Constants
{
    // Placeholders: the game puts its own GDT app id and reward-video placement id here.
    public const string appid = "YOUR_GDT_APP_ID";
    public const string rewardVideoPosId = "YOUR_REWARD_VIDEO_POS_ID";
    public const string tagForLog = "TXAds";
}
