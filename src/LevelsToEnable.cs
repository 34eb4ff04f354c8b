/*
 * Activates the start, end and extra objects of the chosen level and moves the vehicles to that
 * start's position and rotation.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelsToEnable : MonoBehaviour {

	public List<GameObject> LevelStart;
	public List<GameObject> LevelEnd;
	public List<GameObject> ObjectsToEnable;
	public GameObject Vehicles;
	
	void Start () {

		// Menu.Level is 1-based, so level 1 uses element 0; it must not exceed the list counts.
		LevelStart [Menu.Level - 1].SetActive(true);
		LevelEnd [Menu.Level - 1].SetActive(true);
		ObjectsToEnable [Menu.Level - 1].SetActive(true);
		Vehicles.transform.position = LevelStart[Menu.Level-1].transform.position ;
		Vehicles.transform.rotation = LevelStart[Menu.Level-1].transform.rotation;

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
