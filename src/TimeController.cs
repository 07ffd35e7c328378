using UnityEngine;

/// <summary>
/// Holds the game's pause flag.
/// </summary>
public class TimeController : MonoBehaviour {
	public static bool isGamePaused;
}
