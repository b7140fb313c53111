using UnityEngine;

public class ButtonNextLast : MonoBehaviour {

	public GameObject leftButton;
	public GameObject rightButton;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// At the last mission of the current environment there is no next one, so the right button
		// hides.
		if( UserPrefs.currentMissionNo == UserPrefs.totalMissions [UserPrefs.currentEnvironmentNo]){
			rightButton.SetActive(false);
		}else{
			rightButton.SetActive(true);
		}
		
		// Mission 1 has no previous mission, so the left button hides.
		if( UserPrefs.currentMissionNo == 1){
			leftButton.SetActive(false);
		}else{
			leftButton.SetActive(true);
		}

	}
}
