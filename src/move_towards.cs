using UnityEngine;

/// <summary>
/// Moves toward target at speed units a second while enabled: the police car's chase.
/// </summary>
public class move_towards : MonoBehaviour {
	public Transform target;
	public float speed;

	void Update () {
		transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
	}
}
