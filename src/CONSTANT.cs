/// <summary>
/// Holds shared string constants: social and store web addresses, an empty giftID, a leaderboard
/// id, the menu UI tag, and the key strings KEY_HS, RUBY_NUM and KEY_FIRST_AD_SERVED. ScoreManager
/// reads KEY_HS, while AdExpert uses its own first-ad key.
/// </summary>
public class CONSTANT
{
	public const string FB_APP_LINK = "https://fb.me/APP_LINK_ID";
	public const string giftID = "";
	public const string FB_IMAGE = "https://www.studio.example/common/fb/drumheads.png";
	public const string FB_PAGE_LINK = "https://www.facebook.com/Drumheads-PAGE_ID";
	public const string fb_cyravan = "https://www.facebook.com/ExampleStudio/";
	public const string KEY_HS = "key_hs";
	public const string RUBY_NUM = "key_ruby";
	public const string LEADERBOARD_ID = "LEADERBOARD_ID";
	public const string RATE_URL = "https://play.google.com/store/apps/details?id=com.example.drumheads";
	public const string TAG_MENU_UI = "UIMenu";
	public const string KEY_FIRST_AD_SERVED = "FirstAdServed";
}
