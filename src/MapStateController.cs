/*
 * Shows or hides the map when the scene wakes, using a flag for each mission.
 */
using UnityEngine;

public class MapStateController : MonoBehaviour {

	public bool[] isActiveStateInLevelNo;

	public GameObject map;

	void Awake(){
		// Mission numbers start at 1, so mission 1 reads index 0.
		if (isActiveStateInLevelNo [UserPrefs.currentMissionNo - 1]) {
			map.SetActive(true);
		} else {
			map.SetActive(false);
		}
	}
		
}
