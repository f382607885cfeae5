// Plain stand-in for the Chartboost ad SDK: no ad or rewarded video is ever ready.
namespace ChartboostSDK
{
	public class CBLocation
	{
		public readonly string name;
		CBLocation(string n) { name = n; }
		public override string ToString() => name;
		public static readonly CBLocation Default = new CBLocation("Default"), MainMenu = new CBLocation("Main Menu"),
			GameOver = new CBLocation("Game Over"), Quests = new CBLocation("Quests");
	}

	public static class Chartboost
	{
		public static void cacheRewardedVideo(CBLocation location) { }
		public static void cacheInterstitial(CBLocation location) { }
		/// <summary>
		/// Shows nothing in this stub, where the real SDK displays an interstitial cached for that
		/// location.
		/// </summary>
		public static void showInterstitial(CBLocation location) { }
	}

	public static class CBExternal
	{
		public static bool hasRewardedVideo(CBLocation location) => false;
		public static bool hasInterstitial(CBLocation location) => false;
	}
}
