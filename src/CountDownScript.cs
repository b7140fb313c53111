/*
 * Runs one power-up while this object is active. Enabling it applies the effect chosen by
 * powerName, then either consumes it at once for instant powers or counts down ten seconds in
 * FixedUpdate before consuming it. While counting, the progress sprite drains. Consuming undoes
 * the effect, marks the power unavailable in the player data and deactivates the object, so
 * re-enabling starts a fresh run.
 */
using UnityEngine;

public class CountDownScript : MonoBehaviour
{
	public UISprite progressSpirte;
	public float timeLimit = 10;
	bool isCountDownEnabled = false;
	public Constants.POWER_UPS_ENUM powerName;
 
	public bool isInstantPower;
	void OnEnable ()
	{
		applyPower ();
		if (isInstantPower) {
			ConsumePower ();
			isCountDownEnabled = false;
		} else {
			isCountDownEnabled = true;
		}
		// Restarts at ten seconds on each enable, replacing any value set on timeLimit; fill is
		// timeLimit / 10, so it starts full.
		timeLimit = 10f;
		progressSpirte.fillAmount = timeLimit / 10f;
	}

	void FixedUpdate ()
	{
		if (!isCountDownEnabled)
			return;
		if (timeLimit > 0) {
			// Inside FixedUpdate, deltaTime is the fixed step; with 2.5 seconds left the fill is
			// 0.25.
			timeLimit -= Time.deltaTime;
			progressSpirte.fillAmount = timeLimit / 10f;
		} else {
			isCountDownEnabled = false;
			ConsumePower ();
		}
	}
 
	public GameObject powerPrefab;
	void applyPower ()
	{
		// Sets the slow-motion flag, then slows the DAN-tagged object and each Zombie-tagged
		// object found at this moment.
		if (powerName == Constants.POWER_UPS_ENUM.SLOW_MO) {
			UserPrefs.slowMoUse = true;
			GameObject.FindGameObjectWithTag ("DAN").GetComponent<DanController> ().slowMotion ();
			var targetObjects = GameObject.FindGameObjectsWithTag ("Zombie");
			for (var i = 0; i < targetObjects.Length; i++) {
				targetObjects [i].GetComponent<EnemyController> ().slowMotion ();
			}
		}
		if (powerName == Constants.POWER_UPS_ENUM.SHOCK_WAVE) {
			GameObject GO= (GameObject)Instantiate (powerPrefab);
			GO.transform.position = GameObject.FindGameObjectWithTag ("DAN").transform.position;
		}
		if (powerName == Constants.POWER_UPS_ENUM.HEALTH_30) {
			
			Instantiate (powerPrefab);
		}
 
		if (powerName == Constants.POWER_UPS_ENUM.DAMAGE_50) {
			
			Constants.isFiftryPercentDamagePowerUp = true;
		}
	}

	void ConsumePower ()
	{
		PlayerData playerData = PlayerDataController.Instance.playerData;
		if (powerName == Constants.POWER_UPS_ENUM.SLOW_MO) {
			playerData.isSlomoAvailable = false;
			GameObject.FindGameObjectWithTag ("DAN").GetComponent<DanController> ().resetMotion ();
			var targetObjects = GameObject.FindGameObjectsWithTag ("Zombie");
			for (var i = 0; i < targetObjects.Length; i++) {
				targetObjects [i].GetComponent<EnemyController> ().resetMotion ();
			}
			UserPrefs.slowMoUse = false;
		}
		if (powerName == Constants.POWER_UPS_ENUM.SHOCK_WAVE) {
			playerData.isShockWavAvailable = false;
		}
		if (powerName == Constants.POWER_UPS_ENUM.HEALTH_30) {
			playerData.is30HealthAvailable = false;
		}
 
		if (powerName == Constants.POWER_UPS_ENUM.DAMAGE_50) {
			Constants.isFiftryPercentDamagePowerUp = false;
			playerData.is50DamageAvailable = false;
		}
		// Deactivating stops FixedUpdate, and the sprite is refilled for the next activation.
		gameObject.SetActive (false);
		progressSpirte.fillAmount = 1f;
	}
}
