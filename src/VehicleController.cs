using UnityEngine;

/// <summary>
/// On the main camera: follows the car in control and hands control from car to car, in the order
/// of cars.
/// </summary>
public class VehicleController : MonoBehaviour {
	public GameObject[] cars;
	public Vector3 offset;
	private GameObject target;

	void Start () {
		target = cars[0];
	}
	void LateUpdate () {
		transform.position = target.transform.position + offset;
	}

	void ChangeTarget () {
		target = cars[1];
	}
	void ChangeTarget1 () {
		target = cars[2];
	}
	void ChangeTarget0 () {
		target = cars[3];
	}

	public void ChangeCar () {
		Drive(cars[1]);
	}
	public void SecondCar () {
		Drive(cars[2]);
	}
	public void finalCar () {
		Drive(cars[3]);
	}

	/// <summary>
	/// Gives the car back its driving and steering.
	/// </summary>
	void Drive (GameObject car) {
		car.GetComponent<CarController>().Pause(false);
		car.GetComponent<Rotation>().enabled = true;
	}
}
