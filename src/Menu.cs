/*
 * Drives the main menu as a chain of panels: menu, mode, a level grid for one of two scenes,
 * control type, then vehicle, which loads the scene. Choices are left in static fields (Level,
 * car, _Control, IsMusicOn) that in-game scripts read after the load. Escape and the back button
 * step one panel back. Ads are shown or removed with the exit panel when "Removeads" is 0.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class Menu : MonoBehaviour {

	public GameObject MenuPenal;
	public GameObject ModePenal;
	public GameObject LevelSelection1;
	public GameObject LevelSelection2;
	public GameObject ExitPenal;
	public GameObject ControlPanal;
	public GameObject loadingPanel;
	/// <summary>
	/// Level number counted from 1; as a static it outlives scene loads, so GUIFunction.Next can
	/// raise it and VehiclesScripts can store progress from it.
	/// </summary>
	public static int Level;
	public GameObject Vpanel;
	public static int car;
	/// <summary>
	/// Which level grid picked the level, 1 or 2. vehicleselection loads the matching scene from
	/// it, and it keeps its old value if neither grid was open.
	/// </summary>
	int levelSelected;
	public GameObject musicOn;
	public GameObject musicOff;
	public static bool IsMusicOn;
	/// <summary>
	/// Control type: 0 buttons, 1 tilt, 2 steer, set by Buttons.
	/// </summary>
	public static int _Control;


	void Start () {

		_Control = 0;
		Time.timeScale = 1;
		// The "music" key is inverted: 0 means on, so an unset key starts with music playing.
		IsMusicOn = PlayerPrefs.GetInt("music")== 0?true:false;

		if (IsMusicOn) {
			musicOn.SetActive (true);
			musicOff.SetActive (false);
			AudioListener.pause = false;
		} else {
			musicOn.SetActive (false);
			musicOff.SetActive (true);
			AudioListener.pause = true;
		}
	}
	
	// Update is called once per frame
	void Update () {

	// The first active panel in this order decides the step back: control goes to mode, vehicle to
	// control, a level grid to mode. In any other case, such as an open exit panel, the grids and
	// the mode and exit panels are closed, the exit ads are removed and the menu is shown.
	if(Input.GetKeyDown(KeyCode.Escape)){
		if(ModePenal.activeSelf)
		{
			MenuPenal.SetActive(true);
			ModePenal.SetActive(false);
			ControlPanal.SetActive(false);
			
		}else if (ControlPanal.activeSelf) {
			ControlPanal.SetActive(false);
			Vpanel.SetActive(false);
			LevelSelection1.SetActive(false);
			LevelSelection2.SetActive(false);
			ModePenal.SetActive(true);
				}
		else if (Vpanel.activeSelf) {
			Vpanel.SetActive(false);
			LevelSelection1.SetActive(false);
			LevelSelection2.SetActive(false);
			ControlPanal.SetActive(true);
			ModePenal.SetActive(false);
		}
		else if( LevelSelection1.activeSelf || LevelSelection2.activeSelf  )
		{
			LevelSelection1.SetActive(false);
			LevelSelection2.SetActive(false);
			ModePenal.SetActive(true);
			
		}
		
		else if(MenuPenal.activeSelf && !ExitPenal.activeSelf)
		{
			// Escape on the bare menu opens the exit panel with a banner and a native ad.
			ExitPenal.SetActive(true);

			if(PlayerPrefs.GetInt("Removeads") == 0)
			{
				AdsManager.Instance.ShowApplovinStartapp();
				AdsManager.Instance.nativeaddLarge();
				AdsManager.Instance.ShowBannerAtTop();
			}
		}
		else
		{
			
			if(PlayerPrefs.GetInt("Removeads") == 0)
			{
				AdsManager.Instance.Nativealargedestroy();
				AdsManager.Instance.HideBanner();
			}

			
			LevelSelection1.SetActive(false);
			LevelSelection2.SetActive(false);
			ModePenal.SetActive(false);
			ExitPenal.SetActive(false);
			MenuPenal.SetActive(true);
		}
			
		

		}
	}

	/// <summary>
	/// Both buttons set car and show the loading panel; if levelSelected is neither 1 nor 2, no
	/// scene loads.
	/// </summary>
	public void vehicleselection(string Buttons)
	{
		if (Buttons == "_1") {
			car = 1;
			loadingPanel.SetActive(true);

			if(levelSelected == 1)
				Application.LoadLevel("scene1");

			if(levelSelected == 2)
				Application.LoadLevel("scene2");

		}
		if (Buttons == "_2") {
			car = 2;
			loadingPanel.SetActive(true);

			if(levelSelected == 1)
				Application.LoadLevel("scene1");
			
			if(levelSelected == 2)
				Application.LoadLevel("scene2");
		}

	}

		public void LevelSelection(int LevelNum)
	{
		// Stored as given; LevelsToEnable expects it from 1 up and uses Level - 1 as its list
		// index.
		Level = LevelNum;
		
		if(PlayerPrefs.GetInt("Removeads") == 0)
			AdsManager.Instance.ShowInterstitial();
		
		if(LevelSelection1.activeSelf)
		{
			levelSelected = 1;
			LevelSelection1.SetActive (false);
		}
		else if(LevelSelection2.activeSelf)
		{
			LevelSelection2.SetActive (false);
			levelSelected = 2;
		}
			ControlPanal.SetActive (true);

	}
	/// <summary>
	/// Dispatches on exact, case-sensitive names sent by UI buttons; each test is separate, and
	/// unknown names do nothing.
	/// </summary>
	public void Buttons(string buttonName)
		{
			if(buttonName == "buttons")
			{
			_Control = 0;
			ControlPanal.SetActive(false);
			Vpanel.SetActive(true);
			}
			if(buttonName == "tilt")
			{
			_Control = 1;
			ControlPanal.SetActive(false);
			Vpanel.SetActive(true);
			}
			if(buttonName == "steer")
			{
			_Control = 2;
			ControlPanal.SetActive(false);
			Vpanel.SetActive(true);
			}

		if(buttonName == "play")
		{
			MenuPenal.SetActive(false);
			ModePenal.SetActive(true);
			
			LevelSelection1.SetActive(false);
			LevelSelection2.SetActive(false);
			ExitPenal.SetActive(false);
		}

		if (buttonName == "exit") 
		{
			MenuPenal.SetActive (false);
			ModePenal.SetActive (false);
			LevelSelection1.SetActive (false);
			LevelSelection2.SetActive (false);

			ExitPenal.SetActive (true);
			
			if(PlayerPrefs.GetInt("Removeads") == 0)
			{
				AdsManager.Instance.ShowApplovinStartapp();
				AdsManager.Instance.nativeaddLarge();
				AdsManager.Instance.ShowBannerAtTop();
			}
			
		}

		if (buttonName == "yes") {
				
			Application.Quit ();
		}

		if (buttonName == "no") 
		{
			ExitPenal.SetActive (false);
			if(PlayerPrefs.GetInt("Removeads") == 0)
			{
				AdsManager.Instance.Nativealargedestroy();
				AdsManager.Instance.HideBanner();
			}
		}
		if (buttonName == "more") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.truckgame");
		}

		if (buttonName == "rateus") {
		
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.truckgame");
		}
		if (buttonName == "scene1") {
			LevelSelection1.SetActive (true);

			MenuPenal.SetActive (false);
			ModePenal.SetActive (false);
			LevelSelection2.SetActive (false);
			ExitPenal.SetActive (false);
		}

		if (buttonName == "scene2") {
			LevelSelection2.SetActive (true);
			
			MenuPenal.SetActive (false);
			ModePenal.SetActive (false);
			LevelSelection1.SetActive (false);
			ExitPenal.SetActive (false);

		}
		if (buttonName == "Home") {
			Application.LoadLevel ("Menu");
		}
		// Unlike Escape, back ignores the control and vehicle panels and falls through to showing
		// the menu.
		if (buttonName == "back") {
			
			if(ModePenal.activeSelf)
				{
					MenuPenal.SetActive(true);
					ModePenal.SetActive(false);
					LevelSelection1.SetActive(false);
					LevelSelection2.SetActive(false);
						
						}
					
				
					else if(LevelSelection1.activeSelf || LevelSelection2.activeSelf )
					{
							ModePenal.SetActive(true);
							LevelSelection1.SetActive(false);
							LevelSelection2.SetActive(false);

						}
					
					else
						{
						LevelSelection1.SetActive(false);
						LevelSelection2.SetActive(false);
							MenuPenal.SetActive(true);

						}
			
					
				}


		// Writes 0 for on and 1 for off, matching the read in Start.
		if(buttonName == "music")
		{
			IsMusicOn = !IsMusicOn;
			
			if(IsMusicOn)
			{
				
				musicOn.SetActive(true);
				musicOff.SetActive(false);
				PlayerPrefs.SetInt("music",0);
				AudioListener.pause = false;
			}
			else{
				
				musicOn.SetActive(false);
				musicOff.SetActive(true);
				PlayerPrefs.SetInt("music",1);
				AudioListener.pause = true;
			}
		}

		}

}
