/*
 * Swaps tutorial prompts: the jump prompt gives way to the enemies prompt, which can be reworded
 * to an ammo warning and then hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class tut_defeatEnemies : MonoBehaviour {

	public GameObject jumpText;
	public GameObject enemiesText;

	public void changeText() {
		enemiesText.SetActive(true);
		jumpText.SetActive(false);
	}

	public void watchAmmo () {
		Debug.Log("HERE");
		Text inText = enemiesText.GetComponent<Text>();

		inText.text = "Watch your ammo!";
	}

	public void endLevel() {
		enemiesText.SetActive(false);
	}
}
