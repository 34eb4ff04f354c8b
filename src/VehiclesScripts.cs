/*
 * Ends the run when the vehicle stays off road for 5 seconds, and records progress when it reaches
 * a Finish trigger. The off-road timer restarts whenever any wheel touches a road-tagged collider.
 */
using UnityEngine;

public class VehiclesScripts : MonoBehaviour {

	public GameObject Scripts;
	public WheelCollider fl, fr, bl,br;
	private float timeleft;
	private string PlayerPrefsString;

	
	void Start () {

		Time.timeScale = 1;
		timeleft = 5.0f;
	}

	
	void FixedUpdate() 
	{
		
		if (!isoffroad()) {
			timeleft = 5.0f;
			
		}
		
		
		if (isoffroad()) 
		{
			timeleft -= Time.deltaTime;
			
			if (timeleft <= 0.0f) {
				
				Time.timeScale = 0;
				print("Game Over");
				LevleFail();
			}
		}
	}

	void OnTriggerEnter(Collider obj)
	{
		
		if(obj.gameObject.tag == "Finish")
		{
			print ("finish");
			
			if(Application.loadedLevelName == "scene1")
					PlayerPrefsString = "unlock";
			else
					PlayerPrefsString = "unlock2";

			// Progress keeps the highest count per scene: finishing level 3 with 3 saved stores 4,
			// while replaying level 1 leaves the value unchanged.
			if(Menu.Level >= PlayerPrefs.GetInt(PlayerPrefsString)) 		{
				
				PlayerPrefs.SetInt(PlayerPrefsString,(Menu.Level+1));
			}
			Invoke("LevleComplete",1f);
		}
	}

	public void LevleComplete(){
		
		Scripts.GetComponent<GUIFunction>().GameCompletePanel ();
	}
	public void LevleFail(){
		
		Scripts.GetComponent<GUIFunction> ().GameFailPanel ();
	}
	
	bool isoffroad() {
		WheelHit hit1,hit2,hit3,hit4;
		fr.GetGroundHit (out hit1);
		fl.GetGroundHit (out hit2);
		br.GetGroundHit (out hit3);
		bl.GetGroundHit (out hit4);
		
		
		// True only when every wheel either hits nothing or hits a collider not tagged road, so a
		// car in the air counts as off road.
		if(hit1.collider==null || hit1.collider.tag!="road") {
			if(hit2.collider==null || hit2.collider.tag!="road") {
				if(hit3.collider==null || hit3.collider.tag!="road") {
					if(hit4.collider==null || hit4.collider.tag!="road") {
						return true;
					}
				}
			}
		}
		
		return false;
	}
}
