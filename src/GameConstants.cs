/// <summary>
/// Holds the PlayerPrefs key names, the store links the menus open, and two statics: activeLevel,
/// which selecting a level sets, and activeCharacter, which LoadPlayer reads. Both live outside any
/// scene, so the tests set them back to 1 before each run.
/// </summary>
public static class GameConstants {
	// PlayerPrefs keys
	public const string unlockedLevels = "unlockedLevels";
	public const string removeAds = "removeAds";
	public const string car1 = "car1";
	public const string car2 = "car2";

	public static int activeLevel = 1;
	// 1 to 4; 1 is the character the GamePlay scene is built with
	public static int activeCharacter = 1;

	public static string rateUsLink = "https://play.google.com/store/apps/details?id=com.example.game";
	public static string moreAppsLink = "https://play.google.com/store/apps/developer?id=Example";
	public static string marketingLink1 = "https://play.google.com/store/apps/details?id=com.example.app1";
	public static string marketingLink2 = "https://play.google.com/store/apps/details?id=com.example.app2";
	public static string marketingLink3 = "https://play.google.com/store/apps/details?id=com.example.app3";
}
