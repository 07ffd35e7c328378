using UnityEngine;

/// <summary>
/// Drives the car. A paused car holds still: its body is kinematic until it is resumed.
/// </summary>
public class CarController : MonoBehaviour {
	public void Pause (bool pause) {
		rigidbody.isKinematic = pause;
	}
}
