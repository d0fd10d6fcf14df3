using UnityEngine;
using UnityEngine.UI;

public class weaponSelect : MonoBehaviour {

	public GameObject[] playerRepresentations;
	public GameObject lockButton;
	private GameObject mainCanvas;

	void Start() {
		mainCanvas = GameObject.Find("Canvas");
		if(!mainCanvas) {
			Debug.LogError("Could not find the main canvas in the scene!");
		}

		// Restores the saved choice; an unset key gives 0, the first representation.
		selectWeapon(PlayerPrefs.GetInt("weapon"));

		// A weapon stays disabled and covered by a lock icon until its world's weapon scene has
		// been reached.
		if(PlayerPrefs.GetInt("hasAR") != 1) {
			//don't have weapon lock buttons
			Button inButton = mainCanvas.transform.FindChild("ButtonAR").GetComponent<Button>();
            inButton.interactable = false;

			GameObject lockButtonClone = (GameObject)Instantiate(lockButton,new Vector3(-70,115,0),Quaternion.identity);
       
            // false keeps the lock's given coordinates local to the canvas, over the matching
            // button.
            lockButtonClone.transform.SetParent(mainCanvas.transform,false);
		}

		if(PlayerPrefs.GetInt("hasShot") != 1) {
			//don't have weapon lock buttons
			Button inButton = mainCanvas.transform.FindChild("ButtonSHOT").GetComponent<Button>();
            inButton.interactable = false;

			GameObject lockButtonClone = (GameObject)Instantiate(lockButton,new Vector3(-70,-115,0),Quaternion.identity);
       
            lockButtonClone.transform.SetParent(mainCanvas.transform,false);
		}
		if(PlayerPrefs.GetInt("hasMini") != 1) {
			//don't have weapon lock buttons
			Button inButton = mainCanvas.transform.FindChild("ButtonMINI").GetComponent<Button>();
            inButton.interactable = false;

			GameObject lockButtonClone = (GameObject)Instantiate(lockButton,new Vector3(-70,-350,0),Quaternion.identity);
       
            lockButtonClone.transform.SetParent(mainCanvas.transform,false);
		}
	}

	/// <summary>
	/// selectedWeapon must be a valid index into playerRepresentations; exactly one stays active
	/// and the choice is saved for later sessions.
	/// </summary>
	public void selectWeapon(int selectedWeapon) {
		//turn off all of the player representatives
		for(int i = 0; i < playerRepresentations.Length; i++) {
			playerRepresentations[i].SetActive(false);
		}

		//update player prefs to know which weapon is selected
		PlayerPrefs.SetInt("weapon",selectedWeapon);
		//switch on the player prefs int
		playerRepresentations[selectedWeapon].SetActive(true);
	}
}
