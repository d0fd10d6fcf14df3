/*
 * Hides the coins tutorial prompt and shows the jump prompt instead.
 */
using UnityEngine;

public class tut_tapToJump : MonoBehaviour {

	public GameObject coinsText;
	public GameObject jumpText;
	
	public void changeText() {
		coinsText.SetActive(false);
		jumpText.SetActive(true);
	}
}
