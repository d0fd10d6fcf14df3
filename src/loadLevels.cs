using UnityEngine;

/// <summary>
/// Sits beside updateTimer on the level-complete screen; nothing calls a member of it yet.
/// </summary>
public class loadLevels : MonoBehaviour {
}
