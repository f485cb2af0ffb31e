/*
 * Keeps the player's scores, play count and rating state in UserData, and links them to Google
 * Play leaderboards and achievements, a rate-us prompt and a daily reminder notification. Start
 * loads the stored values and starts a delayed Google Play connection. SaveCurrentScore, called
 * after each game, updates the stats, submits the score, unlocks achievements and may show the
 * rate dialog. It then raises evtScoreUpdated so listeners can read the new values. On pause or
 * quit, a local notification is rescheduled.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;

public class GameManager : Manager<GameManager> {

	public const string scoreKey = "SCORE";
	public const string soundKey = "SOUND";
	public const string noPlaysKey = "NO_PLAYS";
	public const string scoreSumKey = "SCORE_SUM";
	public const string allowRateKey = "ALLOW_RATE";


	public const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	public const string ACHIEVEMENT_ID_1 = "YOUR_ACHIEVEMENT_ID_1";
	public const string ACHIEVEMENT_ID_2 = "YOUR_ACHIEVEMENT_ID_2";
	public const string ACHIEVEMENT_ID_3 = "YOUR_ACHIEVEMENT_ID_3";
	public const string ACHIEVEMENT_ID_4 = "YOUR_ACHIEVEMENT_ID_4";
	public const string ACHIEVEMENT_ID_5 = "YOUR_ACHIEVEMENT_ID_5";

	public const string rateText = "If you enjoy using Up!, please take a moment to rate it. Thanks for your support!";
	public const string rateUrl = "market://details?id=com.examplestudio.up";

	private int _currentScore = 0;

	public bool isSoundMuted = false;

	public bool isPaused = false;

	private int _noPlays = 0;
	private int _scoreSum = 0;
	private int _allowRate = 0;

	public event Utils.DoNext evtScoreUpdated;

	/// <summary>
	/// Divides the total of all scores by the play count. The defaults of 5 and 1 seeded in Start
	/// give an average of 5 before any data is stored.
	/// </summary>
	public float avgScore{
		get{
			return (float)_scoreSum/_noPlays;
		}
	}

	public Texture2D tex;



	// Use this for initialization
	void Start () {


		AudioController.PlayMusic ("Music2");



		// The handler is attached before the delayed connect starts, so the result is caught.
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

		// Connecting to Google Play Service with slight delay.
		StartCoroutine (DoConnect (.7f));

		GooglePlayManager.ActionAchievementsLoaded += OnAchivmentsLoaded;
		SA_Singleton<GooglePlayManager>.Instance.LoadAchievements();

		AndroidGoogleAnalytics app = SA_Singleton<AndroidGoogleAnalytics>.Instance;

		app.StartTracking();
		app.SetTrackerID("YOUR_TRACKER_ID");
	
		isSoundMuted = false;
		if (UserData.HasKey (soundKey)) {
			isSoundMuted = UserData.GetBool(soundKey);
		}

		_scoreSum = 5;
		if (UserData.HasKey(scoreSumKey)) {
			_scoreSum = UserData.GetInt(scoreSumKey);
		}
		
		_noPlays = 1;
		if (UserData.HasKey(noPlaysKey)) {
			_noPlays = UserData.GetInt(noPlaysKey);
		}

		_allowRate = 0;
		if (UserData.HasKey(allowRateKey)) {
			_allowRate = UserData.GetInt(allowRateKey);
		}



	}

	/// <summary>
	/// Waits for the given number of seconds, then connects. The outcome arrives through
	/// ActionConnectionResultReceived.
	/// </summary>
	IEnumerator DoConnect (float delay) {
		yield return new WaitForSeconds (delay);

		SA_Singleton<GooglePlayConnection>.Instance.Connect();
	}


	/// <summary>
	/// RATED and DECLINED set the counter to -1, and SaveCurrentScore then never prompts again.
	/// REMIND leaves the counter unchanged, so counting goes on. The value is saved in every case.
	/// </summary>
	private void onRatePopUpClose(AndroidDialogResult result) {
		switch(result) {
		case AndroidDialogResult.RATED:
			_allowRate = -1;
			Debug.Log ("Rate button pressed");
			break;
		case AndroidDialogResult.REMIND:
			Debug.Log ("Remind button pressed");
			break;
		case AndroidDialogResult.DECLINED:
			_allowRate = -1;
			Debug.Log ("Decline button pressed");
			break;
		}

		UserData.SetInt (allowRateKey, _allowRate);
		UserData.Flush ();
	
	}

	public void UpdateLeaderboard(int s) {

		// Does not submit the score while Google Play is not connected.
		if (!GooglePlayConnection.CheckState ())
			return;
		
		SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById (LEADERBOARD_ID, s);

	}


	private void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		if (result.IsSuccess) {
			// _currentScore stays 0 until SaveCurrentScore has run in this session.
			UpdateLeaderboard (_currentScore);
		}
	}

	private void OnAchivmentsLoaded(GooglePlayResult result)  {
		// Unsubscribes so that this handler runs only once.
		GooglePlayManager.ActionAchievementsLoaded -= OnAchivmentsLoaded;
		
		if(result.isSuccess) {
			foreach(string achievementId in SA_Singleton<GooglePlayManager>.Instance.achievements.Keys) {
			}	
		}
		
	}

	/// <summary>
	/// Thresholds are cumulative, so a score of 60 unlocks the first three achievements.
	/// </summary>
	private void DoAchievements(int score) {

		if (score >= 10) {
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById(ACHIEVEMENT_ID_1);
		}

		if (score >=30) {
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById(ACHIEVEMENT_ID_2);
		}

		if (score >=50) {
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById(ACHIEVEMENT_ID_3);
		}

		if (score >=100) {
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById(ACHIEVEMENT_ID_4);
		}

		if (score >=500) {
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById(ACHIEVEMENT_ID_5);
		}

	}

	public void ShowLeaderboard() {
		if (GooglePlayConnection.CheckState ()) {
			SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(LEADERBOARD_ID);
		} else {
			// When not connected, this call only connects and does not show the leaderboard.
			SA_Singleton<GooglePlayConnection>.Instance.Connect();
		}
		
	}


	/// <summary>
	/// Every call counts one play and adds the score to the running sum, and both are saved before
	/// the new score is compared with the stored best.
	/// </summary>
	public void SaveCurrentScore(int score) {

		_currentScore = score;

		_noPlays++;
		_scoreSum += score;
		UserData.SetInt (noPlaysKey, _noPlays);
		UserData.SetInt (scoreSumKey, _scoreSum);
		UserData.Flush ();

		if (score > GetBestScore ()) {
			UserData.SetInt(scoreKey, score);
			UserData.Flush ();
			
			UpdateLeaderboard (score);
			DoAchievements (score);

			
			if(_allowRate != -1) {
				// The rate counter only advances on a new best. For example, a counter going from
				// 2 to 3 with 12 plays shows the prompt, while with 9 plays it does not.
				_allowRate ++;
				
				if (_allowRate % 3 == 0 && _noPlays > 10) {
					DoRate ();
				}

			}
		} else {

			// With no new best, the stored best is sent again instead.
			UpdateLeaderboard (GetBestScore());
		}

		// Listeners are notified only after the stats and best score are saved.
		if (evtScoreUpdated != null) {
			evtScoreUpdated.Invoke ();
		}
	}



	private void DoRate() {


		AndroidRateUsPopUp pop = AndroidRateUsPopUp.Create("Rate Us", rateText, rateUrl);
		pop.ActionComplete += onRatePopUpClose;

	}


	public void PlayMusic() {
		// Random.Range with integers excludes the upper bound, so this picks one of Music1 to
		// Music4.
		AudioController.PlayMusic ("Music" + UnityEngine.Random.Range (1, 5));
	}
		
	public int GetCurrentScore () {
		return _currentScore;
	}
	
	/// <summary>
	/// Returns 0 when no best score is stored yet.
	/// </summary>
	public int GetBestScore () {
		if (UserData.HasKey (scoreKey)) {
			return UserData.GetInt(scoreKey);
		} else {
			return 0;
		}
	}



	#region Notification
	

	
	void QuequeForNotifcation() {
		
		// Cancelling first means repeated pauses leave only one pending notification, scheduled
		// with a delay of 86400.
		SA_Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
		SA_Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification("Hey", "Let's make a new highscore" , 60 * 60 * 24);
	}
	
	void OnApplicationPause(bool pauseStatus) {
		
		// Only entering pause schedules the notification, and resuming does nothing.
		if(pauseStatus) {
			QuequeForNotifcation();
		}
	}
	
	void OnApplicationQuit() {
		QuequeForNotifcation();
	}
	#endregion

}
