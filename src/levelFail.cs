using UnityEngine;

/// <summary>
/// Fails the mission when this object touches the road or off-road ground.
/// </summary>
public class levelFail : MonoBehaviour {

	public GameObject scripts;

	void Start () 
	{
	}
	
	void Update () 
	{
	}

	void OnCollisionEnter(Collision _col)
	{
		
		if(!IsInvoking("MissionFail") && (_col.gameObject.tag == "road" || _col.gameObject.tag == "OffRoad"))
		{
			GUIFunction.isGamePause = true;
			// The panel is delayed 1 s, once for all the hits before it; the pause flag is set right away.
			Invoke("MissionFail",1f);
		}
	}
	
	void MissionFail()
	{
		if (PlayerPrefs.GetInt ("Removeads") == 0) {
			AdsManager.Instance.FailAd_Heyzapp_Admob_Unity_Applovin_Startapp ();
			AdsManager.Instance.nativeaddLarge ();
		}

		scripts.GetComponent<GUIFunction> ().GameFailPanel ();
	}
}
