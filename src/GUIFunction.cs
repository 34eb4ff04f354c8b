/*
 * Runs the in-game pause, fail and complete screens. Start applies the car choice and music
 * setting held in Menu's static fields and clears the pause state, since statics and
 * Time.timeScale carry over scene loads. Each panel method hides the HUD, sets the shared static
 * isGamePause and freezes time. Resume, Restart, Next and Home undo that or leave the scene. Ads
 * are requested only while the "Removeads" key reads 0.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;
public class GUIFunction : MonoBehaviour {

	public GameObject GamePause;
	public GameObject GameFailed;
	public GameObject GameComplete;
	/// <summary>
	/// Shared across scripts: levelFail sets it on a crash, and it is cleared here in Start,
	/// Resume, Restart and Next.
	/// </summary>
	public static bool isGamePause;
	public GameObject pauseButton;
	public GameObject car1;
	public GameObject car2;
	public GameObject car1Cam;
	public GameObject car2Cam;
	public GameObject HUD;

	void Start () {
	
		isGamePause = false;

		HUD.SetActive (true);

		Time.timeScale = 1;

		if (Menu.IsMusicOn) {
			AudioListener.pause = false;
		} else {
			AudioListener.pause = true;
		}

		// A car value other than 1 or 2 leaves both cars and cameras as they were placed in the
		// scene.
		if (Menu.car == 1) {
			car1.SetActive(true);
			car2.SetActive(false);
			car1Cam.SetActive(true);
			car2Cam.SetActive(false);
		}
		
		if (Menu.car == 2) {
			car2.SetActive(true);
			car1.SetActive(false);
			car1Cam.SetActive(false);
			car2Cam.SetActive(true);
		}

		// An unset "Removeads" key reads as 0, so ads stay on by default.
		if(PlayerPrefs.GetInt("Removeads") == 0)
			AdsManager.Instance.Nativealargedestroy ();
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape) && !GameFailed.activeSelf && !GameComplete.activeSelf)
		{
			// Escape toggles the panel and audio but leaves Time.timeScale as it is, unlike the
			// pause button path; closing the panel also undoes that path's frozen time and hidden
			// HUD. It does nothing over the fail and complete panels.
			isGamePause = !isGamePause;
			if(isGamePause)
			{
				pauseButton.SetActive(false);
				GamePause.SetActive(true);
				AudioListener.pause = true;
			}
			else
			{
				GamePause.SetActive(false);
				pauseButton.SetActive(true);
				AudioListener.pause = false;
				Time.timeScale = 1;
				HUD.SetActive (true);
			}
		}

	}


	public void pause()
	{
		if(PlayerPrefs.GetInt("Removeads") == 0)
		{
			AdsManager.Instance.PauseAd_Unity_Heyzapp_admob_applovin_Startapp();
			AdsManager.Instance.nativeaddLarge();
		}
		HUD.SetActive (false);

		Time.timeScale = 0;
		isGamePause = true;
		pauseButton.SetActive(false);
		GamePause.SetActive(true);
		AudioListener.pause = true;

	}


	public void Restart()
	{
		Time.timeScale = 1;
		isGamePause = false;
		Application.LoadLevel (Application.loadedLevel);
		AudioListener.pause = false;

		if(PlayerPrefs.GetInt("Removeads") == 0)
			AdsManager.Instance.Nativealargedestroy ();
	}

	public void More()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.truckgame");
	}
	public void Resume()
	{
		HUD.SetActive (true);
		Time.timeScale = 1;
		isGamePause = false;
		pauseButton.SetActive(true);
		GamePause.SetActive(false);
		AudioListener.pause = false;
		
		if(PlayerPrefs.GetInt("Removeads") == 0)
			AdsManager.Instance.Nativealargedestroy ();
		
	}

	public void Home()
	{
		if(PlayerPrefs.GetInt("Removeads") == 0)
			AdsManager.Instance.Nativealargedestroy ();
		
		Application.LoadLevel (0);
	}


	/// <summary>
	/// Raising Menu.Level before reloading makes LevelsToEnable pick the next level's objects, e.g.
	/// level 3 becomes 4 and uses list index 3.
	/// </summary>
	public void Next() 
	{

		isGamePause = false;
		Menu.Level++;
		Application.LoadLevel (Application.loadedLevel);
		isGamePause = false;

		if(PlayerPrefs.GetInt("Removeads") == 0)
			AdsManager.Instance.Nativealargedestroy ();
	}


	void WinAddShow()
	{
		if(PlayerPrefs.GetInt("Removeads") == 0)
		{
			AdsManager.Instance.CompleteAd_Unity_Admob_Applovin_StartAppIntertitial();
			AdsManager.Instance.nativeaddLarge();
		}

		// Time is frozen here, not in GameCompletePanel, because Invoke waits on scaled time and
		// would hold back this call if time stopped first.
		Time.timeScale = 0;

	}


	public void GameCompletePanel()
	{

		Invoke ("WinAddShow", 0.25f);
		isGamePause = true;
		HUD.SetActive (false);
		GameComplete.SetActive(true);
	}

	public void GameFailPanel()
	{
		if(PlayerPrefs.GetInt("Removeads") == 0)
		{
			AdsManager.Instance.FailAd_Heyzapp_Admob_Unity_Applovin_Startapp();
			AdsManager.Instance.nativeaddLarge();
		}
		isGamePause = true;
		HUD.SetActive (false);
		Time.timeScale = 0;
		GameFailed.SetActive(true);
	}


	/// <summary>
	/// Unlike pause, this leaves isGamePause, the pause button and audio untouched.
	/// </summary>
	public void GamePausePanel()
	{
		HUD.SetActive (false);
		Time.timeScale = 0;
		GamePause.SetActive(true);
	
	}
}
