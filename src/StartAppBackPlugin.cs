using UnityEngine;
using StartApp;

/// <summary>
/// Hands the Escape key to the StartApp plugin and quits only when it does not handle the press.
/// </summary>
public class StartAppBackPlugin : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		StartAppWrapper.loadAd ();
	}
	
	// Update is called once per frame
	void Update () {
		 // GetKeyUp is used here, while the menus react on GetKeyDown of the same key.
		 if (Input.GetKeyUp(KeyCode.Escape) && !StartAppWrapper.onBackPressed(name)) {
			exit ();
		}
	}

	void exit()
	{
		Application.Quit ();
	}
}
