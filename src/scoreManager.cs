/*
 * Shows a score as "Score: N" on this GameObject's Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class scoreManager : MonoBehaviour {
  Text text;
  // Use this for initialization
  void Start () {
    text = GetComponent<Text>();
  }

  public void updateScore(int score)
  {
        // Text stays null before Start runs or if no Text component exists.
        if (text != null)
            text.text = "Score: " + score;
  }
}
