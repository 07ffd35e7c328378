/*
 * Handles a parking sequence. Entering a zone named Parking0, Parking1 or Parking2 snaps the
 * vehicle once onto a reference's x and z, keeping its height, and turns on markers. After three
 * seconds, that zone's Delay coroutine switches the camera and VehicleController to the next car.
 * Parking3 ends with the success dialog. Collisions outside the ground and parkref tags play a
 * crash sound once per contact.
 */
using UnityEngine;
using System.Collections;

public class Detection4 : MonoBehaviour {
	private RaycastHit hit;
	public GameObject parking0;
	public GameObject parkingRef0;
	public GameObject parking1;
	public GameObject parkingRef1;
	public GameObject parking;
	public GameObject parkingRef;
	public GameObject greenparking;
	public GameObject greenparkingRef;
	public GameObject rod1;
	public GameObject rod2;
	private bool parked;
	private bool parked1;
	private bool parked0;
	private Camera cam;
	public int lifeCount;
	private AudioClip crash;
	private int life = 150;
	private bool isCollided;

	void Start () {
		cam = GameObject.FindWithTag ("MainCamera").GetComponent<Camera>();
		// Loaded from the Resources folder under "collides".
		crash = Resources.Load("collides") as AudioClip;
	}

	void Update () {
	}

	/// <summary>
	/// Each Delay variant pauses this car and its Rotation, waits t seconds, then uses
	/// SendMessageUpwards so the camera object and its parents receive the matching ChangeTarget
	/// message.
	/// </summary>
	IEnumerator Delay( float t ){
		GetComponent<CarController> ().Pause(true);
		GetComponent<Rotation>().enabled = false; 
		yield return new WaitForSeconds (t);
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeTarget");
		GameObject.FindWithTag("MainCamera").GetComponent<VehicleController>().ChangeCar();
	}
	IEnumerator Delay0( float t ){
		GetComponent<CarController> ().Pause(true);
		GetComponent<Rotation>().enabled = false; 
		yield return new WaitForSeconds (t);
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeTarget0");
		GameObject.FindWithTag("MainCamera").GetComponent<VehicleController>().finalCar();
	}
	IEnumerator Delay1( float t ){
		GetComponent<CarController> ().Pause(true);
		GetComponent<Rotation>().enabled = false; 
		yield return new WaitForSeconds (t);

		// Before handing over to the second car, rod1 is swapped for rod2.
		rod1.SetActive(false);
		rod2.SetActive(true);
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeTarget1");
		GameObject.FindWithTag("MainCamera").GetComponent<VehicleController>().SecondCar();
	}

	/// <summary>
	/// TimeController.isGamePaused is set before the wait, and the car is paused again after the
	/// success dialog.
	/// </summary>
	IEnumerator Delaygreen( float t ){
		GetComponent<CarController> ().Pause(true);
		GetComponent<Rotation>().enabled = false; 
		TimeController.isGamePaused = true;
		yield return new WaitForSeconds (t);
		cam.GetComponent<GameDialogs>().Dia_Success();
		GetComponent<CarController> ().Pause(true);
		GetComponent<Rotation>().enabled = false; 
	}

	void OnCollisionEnter ( Collision col  ){

		// isCollided lets the crash sound play once until OnCollisionExit with a non-ground
		// collider clears it.
		if(col.collider.tag != "ground" && col.collider.tag != "parkref" && !isCollided) {
			audio.PlayOneShot(crash);
			Debug.Log ("Bus Takra with Cone " +life);
			isCollided = true;
		}
	}
	void OnCollisionExit ( Collision col  ){
				if ( col.collider.tag != "ground" ) {
						isCollided = false;
	}
	}

	void OnTriggerEnter ( Collider col ){
		Debug.Log (col.collider.name);
			// The parked flags make each zone act once; the y position is kept, so only the
			// horizontal position and rotation snap.
			if (col.collider.name == "Parking0" && !parked0) {
			rigidbody.isKinematic=true;
				transform.position = new Vector3(parkingRef0.transform.position.x,transform.position.y,parkingRef0.transform.position.z);
				transform.rotation = parkingRef0.transform.rotation;
				parked0 = true ;
				parking0.SetActive(true);
				parking1.SetActive(true);
				// The string form passes 3 as t, so the handover waits three seconds.
				StartCoroutine("Delay0",3);
		}

		if (col.collider.name == "Parking1" && !parked1) {
			rigidbody.isKinematic=true;
			transform.position = new Vector3(parkingRef1.transform.position.x,transform.position.y,parkingRef1.transform.position.z);
			transform.rotation = parkingRef1.transform.rotation;
			parked1 = true ;
			parking1.SetActive(true);
			parking.SetActive(true);
			StartCoroutine("Delay1",3);
		}
			
		if ( col.collider.name == "Parking2" && !parked ){
			rigidbody.isKinematic=true;
			transform.position = new Vector3(parkingRef.transform.position.x,transform.position.y,parkingRef.transform.position.z);
			transform.rotation = parkingRef.transform.rotation;
			parked = true ;
			parking.SetActive(true);
			greenparking.SetActive(true);
			StartCoroutine("Delay",3);
		}
		// Parking3 has no guard flag, so each entry starts Delaygreen again.
		if (col.collider.name == "Parking3"){
			rigidbody.isKinematic=true;
			transform.position = new Vector3(greenparkingRef.transform.position.x,transform.position.y,greenparkingRef.transform.position.z);
			transform.rotation = greenparkingRef.transform.rotation;
			parked = true ;
			greenparking.SetActive(true);
			StartCoroutine("Delaygreen",3);
		}

	}
}
