using UnityEngine;

/// <summary>
/// Attached for scene wiring only; it has no behaviour.
/// </summary>
public class lockedLevels : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
