/*
 * Exercises Detection4 and VehicleController on Example.Parking's level: a bay snaps the car, and
 * about three seconds later control and the camera pass to the next car, or the green bay brings
 * the success dialog.
 */
using UnityEngine;
using Xunit;

public class ParkingTests {
	readonly GameObject[] cars;
	readonly GameObject cam;

	/// <summary>
	/// xUnit builds a fresh instance per test, so each test starts from a reloaded level with time
	/// running and the pause flag cleared; one frame runs Start.
	/// </summary>
	public ParkingTests () {
		Application.LoadLevel(2);
		Time.timeScale = 1;
		TimeController.isGamePaused = false;
		cars = Example.Parking();
		cam = GameObject.FindWithTag("MainCamera");
		Engine.Run(1);
	}

	void Enter (int car, GameObject bay) => cars[car].SendMessage("OnTriggerEnter", bay.GetComponent<Collider>());

	/// <summary>
	/// Exact equality holds because LateUpdate puts the camera at the target's position plus
	/// offset.
	/// </summary>
	bool Follows (int car) => cam.transform.position == cars[car].transform.position + cam.GetComponent<VehicleController>().offset;

	bool Driving (int car) => !cars[car].GetComponent<Rigidbody>().isKinematic && cars[car].GetComponent<Rotation>().enabled;

	[Fact]
	public void ABaySnapsTheCarAndHandsControlOnAfterThreeSeconds () {
		var d = cars[0].GetComponent<Detection4>();
		var bay = d.parkingRef.transform;
		Enter(0, d.parkingRef);
		Assert.Equal(new Vector3(bay.position.x, 0.5f, bay.position.z), cars[0].transform.position);
		Assert.Equal(bay.rotation, cars[0].transform.rotation);
		Assert.True(d.parking.activeSelf && d.greenparking.activeSelf);
		// Car 0 still holds control at 170 frames; by 190 it has passed on.
		Engine.Run(170);
		Assert.True(Follows(0));
		Assert.False(Driving(0) || Driving(1));
		Engine.Run(20);
		Assert.False(Driving(0));
		Assert.True(Follows(1) && Driving(1));

		Enter(1, d.parkingRef1);
		Engine.Run(190);
		Assert.False(d.rod1.activeSelf);
		Assert.True(d.rod2.activeSelf && Follows(2) && Driving(2));

		Enter(2, d.parkingRef0);
		Engine.Run(190);
		Assert.True(Follows(3) && Driving(3));
		cars[3].GetComponent<CarController>().Pause(true);
		// Entering a bay again after the last handoff must not resume car 3.
		Enter(2, d.parkingRef0);
		Engine.Run(190);
		Assert.False(Driving(3));
	}

	[Fact]
	public void TheGreenBayPausesTheGameAndShowsTheSuccessDialogAfterThreeSeconds () {
		Enter(3, cars[3].GetComponent<Detection4>().greenparkingRef);
		Assert.True(TimeController.isGamePaused);
		var dialog = cam.GetComponent<GameDialogs>().success_dialog;
		Engine.Run(170);
		Assert.False(dialog.activeSelf);
		Engine.Run(20);
		Assert.True(dialog.activeSelf && cars[3].GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void TheCrashSoundPlaysOncePerContactAndNotForGroundOrBays () {
		var car = cars[3];
		var played = car.GetComponent<AudioSource>().played;
		var cone = new Collision(GameObject.FindWithTag("cone").GetComponent<Collider>());
		car.SendMessage("OnCollisionEnter", cone);
		// A second enter without an exit plays nothing; after the exit, the next enter plays
		// again, making two.
		car.SendMessage("OnCollisionEnter", cone);
		Assert.Equal("collides", Assert.Single(played).name);
		car.SendMessage("OnCollisionExit", cone);
		car.SendMessage("OnCollisionEnter", cone);
		car.SendMessage("OnCollisionExit", cone);
		foreach (var tag in new[] { "ground", "parkref" })
			car.SendMessage("OnCollisionEnter", new Collision(GameObject.FindWithTag(tag).GetComponent<Collider>()));
		Assert.Equal(2, played.Count);
	}
}
