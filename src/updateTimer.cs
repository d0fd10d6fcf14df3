/*
 * Counts down a level timer. At zero it waits for an ad to be ready, shows it, waits until it
 * finishes, shows a loading screen and then loads nextLevelIndex, each coroutine starting the
 * next. In three scenes the first visit saves a weapon flag in PlayerPrefs, shows the NewWeapon
 * panel and pauses the timer. CompleteGame then hides that panel, shows the complete screen and
 * restarts the timer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;


public class updateTimer : MonoBehaviour {

	public float timeBegin;
	public int nextLevelIndex;
	public Text timer;
	public GameObject loadingScreen;
	private float timeLeft;
	private int intTimeLeft;
	private loadLevels ll;
	private bool hasAR;
	private bool hasShot;
	private bool hasMini;
	private int worldIndex;
	private bool turnOnTimer;
	private GameObject completeScreen;

	void Start () {
	 	if (!Advertisement.isInitialized) {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
        }

        completeScreen = GameObject.Find("CompleteScreen");
		timeLeft = timeBegin;

		turnOnTimer = true;

		ll = gameObject.GetComponent<loadLevels>();

		worldIndex = -1; // no world's new weapon in other scenes
		if(Application.loadedLevel == 8) { //ar2
			worldIndex = 0;
			// The flag is read before it is saved, so hasAR is true only on later visits; the
			// first visit stores 1 and leaves hasAR false.
			if(PlayerPrefs.GetInt("hasAR") == 1) {
				hasAR = true;
			} else {
				hasAR = false;
				PlayerPrefs.SetInt("hasAR",1);
			}
		} else if(Application.loadedLevel == 15) { //shot3
			worldIndex = 1;
			if(PlayerPrefs.GetInt("hasShot") == 1) {
				hasShot = true;
			} else {
				hasShot = false;
				PlayerPrefs.SetInt("hasShot",1);
			}
		} else if(Application.loadedLevel == 22) { //mini3
			worldIndex = 2;
			if(PlayerPrefs.GetInt("hasMini") == 1){
				hasMini = true;
			} else {
				hasMini = false;
				PlayerPrefs.SetInt("hasMini",1);
			}
		}

		// && binds tighter than ||, so any one world whose weapon was just unlocked shows the
		// new-weapon panel.
		if(worldIndex == 0 && !hasAR || worldIndex == 1 && !hasShot || worldIndex == 2 && !hasMini) {
			//show new weapon screen
			completeScreen.SetActive(false);
			turnOnTimer = false;
		} else {
			// The panel must still be active here, since GameObject.Find only returns active
			// objects; CompleteGame looks it up again the same way.
			GameObject panel = GameObject.Find("NewWeapon");
			panel.SetActive(false);
		}
	}

	void Update() {
		if(turnOnTimer) {
			timeLeft -= Time.deltaTime;
			// The cast drops the fraction, e.g. 4.7 s left shows "4".
			intTimeLeft = (int)timeLeft;
			if(timer) {
				timer.text = intTimeLeft.ToString();
			}
			if(timeLeft <= 0.0f) {
				//show AD
				turnOnTimer = false;
				showAD();
			}
		}
	}

	public void CompleteGame() {
		GameObject panel = GameObject.Find("NewWeapon");
		panel.SetActive(false);
		completeScreen.SetActive(true);
		turnOnTimer = true;
	}

	public void showAD() {
		StartCoroutine(ShowAdWhenReady());
	}

	IEnumerator ShowAdWhenReady () {
	 	while (!Advertisement.IsReady()) {
	        yield return null;
	    }

	    Advertisement.Show();

	    // Started only after Show, so the loop in showLoadScreen waits for the ad now playing.
	    StartCoroutine(showLoadScreen());
	}

	IEnumerator showLoadScreen() {
		while(Advertisement.isShowing) {
			yield return null;
		}

		loadingScreen.SetActive(true);
		StartCoroutine(loadNextLevel());
	}

	IEnumerator loadNextLevel() {
		yield return new WaitForSeconds(.1f);
		Application.LoadLevel(nextLevelIndex);
	}
}
