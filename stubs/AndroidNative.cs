// Stand-ins for the Android plug-in (Google Play sign-in, leaderboard and achievements, analytics, local
// notifications, the rate-us dialog, AdMob ads, its preview button and screen helper), whose services can't be
// had here. Each logs what it is asked and keeps only the state that its callers read back.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>One T, found in the scene or made on its own object that lives across scene loads.</summary>
public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null) _instance = FindObjectOfType<T>();
			if (_instance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<T>();
			}
			return _instance;
		}
	}

	public static T instance { get { return Instance; } }
}

public class GooglePlayConnectionResult { public bool IsSuccess; }

public class GooglePlayResult { public bool isSuccess; }

/// <summary>Connecting always succeeds here.</summary>
public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
	bool connected;

	internal static void Reset() { ActionConnectionResultReceived = null; }

	public static bool CheckState() { return Instance.connected; }

	public void Connect()
	{
		connected = true;
		Debug.Log("GooglePlay: connected");
		if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = true });
	}
}

/// <summary>Keeps the unlocked achievements and the best score of each leaderboard.</summary>
public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public static event Action<GooglePlayResult> ActionAchievementsLoaded;
	public Dictionary<string, bool> achievements = new Dictionary<string, bool>();
	readonly Dictionary<string, int> best = new Dictionary<string, int>();

	internal static void Reset() { ActionAchievementsLoaded = null; }

	public void LoadAchievements()
	{
		Debug.Log("GooglePlay: achievements loaded");
		if (ActionAchievementsLoaded != null) ActionAchievementsLoaded(new GooglePlayResult { isSuccess = true });
	}

	public void SubmitScoreById(string leaderboardId, int score)
	{
		if (!best.ContainsKey(leaderboardId) || score > best[leaderboardId]) best[leaderboardId] = score;
		Debug.Log("GooglePlay: submit " + score + " to " + leaderboardId);
	}

	public void UnlockAchievementById(string id)
	{
		achievements[id] = true;
		Debug.Log("GooglePlay: unlock " + id);
	}

	public void ShowLeaderBoardById(string leaderboardId)
	{
		best.TryGetValue(leaderboardId, out int score);
		Debug.Log("GooglePlay: leaderboard " + leaderboardId + " best " + score);
	}
}

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
	public void StartTracking() { Debug.Log("Analytics: tracking"); }
	public void SetTrackerID(string id) { Debug.Log("Analytics: tracker " + id); }
	public void SendView(string view) { Debug.Log("Analytics: view " + view); }
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	public void CancelAllLocalNotifications() { Debug.Log("Notifications: cancel all"); }
	public void ScheduleLocalNotification(string title, string message, int seconds) { Debug.Log("Notifications: '" + title + "' '" + message + "' in " + seconds + " s"); }
}

public enum AndroidDialogResult { RATED, REMIND, DECLINED }

/// <summary>The dialog stays open until the host answers it.</summary>
public class AndroidRateUsPopUp
{
	/// <summary>The dialog on the screen, if any.</summary>
	public static AndroidRateUsPopUp open;
	public event Action<AndroidDialogResult> ActionComplete;
	string url;

	public static AndroidRateUsPopUp Create(string title, string message, string url)
	{
		Debug.Log("Rate dialog: " + title + ": " + message);
		return open = new AndroidRateUsPopUp { url = url };
	}

	/// <summary>The player's answer; RATED opens the store page.</summary>
	public void Answer(AndroidDialogResult result)
	{
		open = null;
		if (result == AndroidDialogResult.RATED) Application.OpenURL(url);
		if (ActionComplete != null) ActionComplete(result);
	}
}

public enum GADBannerSize { SMART_BANNER }

public class GoogleMobileAdBanner
{
	public int id;
	public void Show() { Debug.Log("AdMob: banner " + id + " shown"); }
	public void Hide() { Debug.Log("AdMob: banner " + id + " hidden"); }
}

/// <summary>An interstitial loads at once, and closes 5 s after it opens.</summary>
public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	public event Action OnInterstitialLoaded, OnInterstitialOpened, OnInterstitialClosed;
	int banners;

	public void Init(string bannerUnitId) { Debug.Log("AdMob: init " + bannerUnitId); }
	public void SetInterstisialsUnitID(string unitId) { Debug.Log("AdMob: interstitial unit " + unitId); }
	public void AddKeyword(string keyword) { Debug.Log("AdMob: keyword " + keyword); }

	public void LoadInterstitialAd()
	{
		Debug.Log("AdMob: interstitial loaded");
		if (OnInterstitialLoaded != null) OnInterstitialLoaded();
	}

	public void ShowInterstitialAd()
	{
		Debug.Log("AdMob: interstitial opened");
		if (OnInterstitialOpened != null) OnInterstitialOpened();
		StartCoroutine(CloseInterstitial());
	}

	IEnumerator CloseInterstitial()
	{
		yield return new WaitForSeconds(5);
		Debug.Log("AdMob: interstitial closed");
		if (OnInterstitialClosed != null) OnInterstitialClosed();
	}

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		GoogleMobileAdBanner banner = new GoogleMobileAdBanner { id = ++banners };
		Debug.Log("AdMob: banner " + banner.id + " created " + anchor + " " + size);
		return banner;
	}

	public void DestroyBanner(int id) { Debug.Log("AdMob: banner " + id + " destroyed"); }
}

/// <summary>The plug-in's preview button; here a touch that ends on its collider clicks it.</summary>
public class DefaultPreviewButton : MonoBehaviour
{
	public event Action ActionClick;

	void OnTouchUp(Vector2 point) { OnClick(); }

	protected virtual void OnClick()
	{
		if (ActionClick != null) ActionClick();
	}
}

public static class PreviewScreenUtil
{
	/// <summary>The object's BoxCollider2D as a rect in screen pixels of the main camera.</summary>
	public static Rect getObjectBounds(GameObject go)
	{
		Rect r = go.GetComponent<BoxCollider2D>().WorldRect();
		Vector3 min = Camera.main.WorldToScreenPoint(new Vector3(r.xMin, r.yMin, 0));
		Vector3 max = Camera.main.WorldToScreenPoint(new Vector3(r.xMax, r.yMax, 0));
		return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
	}
}
