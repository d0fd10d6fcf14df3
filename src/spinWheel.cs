using UnityEngine;

/// <summary>
/// Spins the object about Z by rotationAngle degrees every frame, so speed depends on frame rate.
/// </summary>
public class spinWheel : MonoBehaviour {
	public float rotationAngle;
	private loadLevels ll;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		transform.Rotate(0f,0f,rotationAngle);
	}
}
