/*
 * Makes level buttons on two selection screens clickable from the saved progress counts "unlock"
 * and "unlock2", which VehiclesScripts raises when a level is finished.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	
	int unlockedLevels;
	int unlockedLevels2;
	public  List<GameObject> LevelsToUnlock;
	public  List<GameObject> LevelsToUnlock2;

	
	void Start () {

		unlockedLevels = PlayerPrefs.GetInt("unlock");

		// With unlock at 3, buttons 0 to 2 become interactable; an unset key gives 0 and unlocks
		// none, and the Count test stops larger values at the list end.
		for(int i=0;i<=unlockedLevels-1 && i<LevelsToUnlock.Count;i++)
		{
			LevelsToUnlock [i].GetComponent<Button>().interactable = true;

			
		}

		unlockedLevels2 = PlayerPrefs.GetInt("unlock2");
		
		for(int i=0;i<=unlockedLevels2-1 && i<LevelsToUnlock2.Count;i++)
		{
			LevelsToUnlock2[i].GetComponent<Button>().interactable=true;
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
