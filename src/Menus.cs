/*
 * Wraps the store, interstitial ads, experience, sharing and input filtering. Purchase answers
 * reach the Game component found on the same object at call time. Experience lives in Saver under
 * the "Experience" key, and Level and Progress are worked out from it on every call.
 */
using UnityEngine;
using System;
using System.Text;
using ChartboostSDK;

public enum AndroidStorefronts { Google, Amazon }

// Sits on the same object as Game: store, ads, experience, sharing and the text-entry filters.
public class Menus : MonoBehaviour
{
	public static string PlayerName;
	public static float PauseOrigin;
	/// <summary>
	/// A static initializer, so it keeps the store's readiness from when the class was first used
	/// and does not follow later changes.
	/// </summary>
	public static bool UnibillIsReady = Billing.Store.IsReady;

	public static AndroidStorefronts AndroidStorefront() { return AndroidStorefronts.Google; }
	public static string GenerateGoogleLink(string bundleId) { return "market://details?id=" + bundleId; }
	public static string GenerateAmazonLink(string bundleId) { return "amzn://apps/android?p=" + bundleId; }

	// The device's back key leaves the game.
	public void CheckButtons()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}

	public void Purchase(string productId)
	{
		Game game = GetComponent(typeof(Game)) as Game;
		// On success the product id goes to CompletePurchase; on failure the id is dropped.
		Billing.Store.Purchase(productId, id => game.CompletePurchase(id), id => game.UnibillPurchaseFailed());
	}

	public string PurchasableItemCost(string productId) { return Billing.Store.Price(productId); }

	public void FirstAd() { ShowAd(CBLocation.Default); }
	public void MenuReturnAd() { ShowAd(CBLocation.MainMenu); }
	public void CacheEndAds() { Chartboost.cacheInterstitial(CBLocation.GameOver); }

	void ShowAd(CBLocation location)
	{
		// When no ad is ready, one is requested for caching instead, so a later call at that
		// location can show it.
		if (CBExternal.hasInterstitial(location))
			Chartboost.showInterstitial(location);
		else
			Chartboost.cacheInterstitial(location);
	}

	// Level n starts at 50·(n-1)² experience: level 2 at 50, level 3 at 200, level 4 at 450.
	public int Level() { return (int)Math.Sqrt(Saver.GetInt("Experience") / 50.0) + 1; }

	public float Progress()
	{
		int level = Level();
		float start = 50f * (level - 1) * (level - 1);
		// Fraction of the way to the next level: 125 experience is level 2, which runs from 50 to
		// 200, giving (125-50)/150 = 0.5.
		return (Saver.GetInt("Experience") - start) / (50f * level * level - start);
	}

	public void AddExperience(int amount) { Saver.Set("Experience", Saver.GetInt("Experience") + amount); }

	public string KeyboardLetNum(string text) { return Keep(text, false); }
	public string KeyboardLetNumSpace(string text) { return Keep(text, true); }

	/// <summary>
	/// Keeps letters and digits, including non-Latin ones, and spaces only when asked: "Ab c-1!"
	/// becomes "Ab c1" with spaces and "Abc1" without.
	/// </summary>
	static string Keep(string text, bool spaces)
	{
		StringBuilder kept = new StringBuilder();
		foreach (char c in text)
			if (char.IsLetterOrDigit(c) || (spaces && c == ' '))
				kept.Append(c);
		return kept.ToString();
	}

	/// <summary>
	/// The message is URL-escaped so spaces and symbols survive in the query.
	/// </summary>
	public void ShareTwitter(string message) { Application.OpenURL("https://twitter.com/intent/tweet?text=" + WWW.EscapeURL(message)); }
	public void ShareFacebook(string address) { Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + WWW.EscapeURL(address)); }

	// Nobody is signed in to the achievement service here; the answer is ignored.
	public void Achievement(string id, double percent) { Social.ReportProgress(id, percent, ok => { }); }
}
