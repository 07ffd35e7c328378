// Stand-in for the waypoint mover asset on each target car: only Pause is called.
using UnityEngine;

public class hoMove : MonoBehaviour {
	/// <summary>
	/// Stops the mover.
	/// </summary>
	public void Pause () {
		enabled = false;
	}
}
