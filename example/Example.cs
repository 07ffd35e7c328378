using System;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the scripts. It builds the objects of each level's scene,
/// runs frames and delivers the triggers and collisions that a drive causes.
/// </summary>
public static class Example {
	static void Main () {
		var first = Level1();
		// PlayerPrefs survives level loads, so car 1 becomes the player in both chase levels
		// below; Chase indexes its three cars with this value.
		PlayerPrefs.SetInt("truckNo", 1);

		Application.LoadLevel(2);
		Level1();
		// The bool cast reads false for a destroyed object, so this shows whether the first object
		// outlived the load.
		Console.WriteLine("level 2: the first Forever object is still there: " + (bool)first);
		var cars = Parking();
		var cam = GameObject.FindWithTag("MainCamera");
		var offset = cam.GetComponent<VehicleController>().offset;
		Engine.Run(1);
		for (int i = 0; i < 4; i++) {
			var d = cars[i].GetComponent<Detection4>();
			if (i == 3) {
				var cone = new Collision(GameObject.FindWithTag("cone").GetComponent<Collider>());
				cars[i].SendMessage("OnCollisionEnter", cone);
				cars[i].SendMessage("OnCollisionExit", cone);
				Console.WriteLine("car 3 bumps a cone: crash sounds played " + cars[i].GetComponent<AudioSource>().played.Count);
			}
			// Car 0 parks in bays[2], car 1 in bays[1], car 2 in bays[0] and car 3 in the green
			// bays[3], following how Parking wires the four references.
			var bay = new[] { d.parkingRef, d.parkingRef1, d.parkingRef0, d.greenparkingRef }[i];
			cars[i].SendMessage("OnTriggerEnter", bay.GetComponent<Collider>());
			// 190 frames is about 3.2 s, past the point between 170 and 190 frames where
			// ParkingTests expects control to pass to the next car.
			Engine.Run(190);
			Console.WriteLine("car " + i + " snapped in " + bay.name + " at " + cars[i].transform.position
				+ "; in control: " + Which(cars, c => !c.GetComponent<Rigidbody>().isKinematic)
				+ "; the camera follows " + Which(cars, c => c.transform.position + offset == cam.transform.position));
		}
		Console.WriteLine("success dialog shows: " + cam.GetComponent<GameDialogs>().success_dialog.activeSelf);

		Application.LoadLevel(5);
		var player = Chase();
		var d3 = player.GetComponent<Detection3>();
		Engine.Run(1);
		// ChaseTests expects the empty gauge to read 1.68 sixty frames after this trigger.
		Reach(player, "loops");
		Engine.Run(60);
		Console.WriteLine("level 5: gauge filled to " + d3.health_bar.transform.localScale.x);
		Reach(player, "next_collider");
		Reach(player, "front", "front_collider");
		Engine.Run(60);
		for (int i = 0; i < 3; i++) {
			Reach(player, "loops3");
			Engine.Run(60);
		}
		Console.WriteLine("after three refills: gauge " + d3.health_bar.transform.localScale.x + ", destination shows: " + d3.destination.activeSelf);
		// The tagged objects are each target's child body box, so the collision carries that box
		// rather than the moving parent.
		foreach (var target in GameObject.FindGameObjectsWithTag("CriminalCar")) {
			player.SendMessage("OnCollisionEnter", new Collision(target.GetComponent<Collider>()));
			Engine.Run(130);
			Console.WriteLine("target caught: " + d3.Criminal.text + "; success dialog shows: " + GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().success_dialog.activeSelf);
		}

		Application.LoadLevel(3);
		player = Chase();
		d3 = player.GetComponent<Detection3>();
		Engine.Run(1);
		Reach(player, "loops");
		Engine.Run(60);
		Reach(player, "next_collider");
		while (d3.check)
			Engine.Run(1);
		var police = d3.police_car;
		Console.WriteLine("level 3: gauge " + d3.health_bar.transform.localScale.x + "; the police car chases at speed " + police.GetComponent<move_towards>().speed);
		// Exact equality is reached because MoveTowards returns the target itself once the
		// remaining distance fits within one step.
		while (police.transform.position != player.transform.position)
			Engine.Run(1);
		player.SendMessage("OnCollisionEnter", new Collision(police.GetComponent<Collider>()));
		// ChaseTests expects the fail dialog between 341 and 345 frames after the police catch, so
		// 360 frames suffice.
		Engine.Run(360);
		Console.WriteLine("caught by the police: fail dialog shows: " + GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().failed_dialog.activeSelf);
	}

	/// <summary>
	/// Level 1: the object that is kept across level loads.
	/// </summary>
	public static GameObject Level1 () {
		var keeper = new GameObject("Forever");
		keeper.AddComponent<Forever>();
		return keeper;
	}

	/// <summary>
	/// The parking level: the camera, the bays, their markers, the rods, a cone, the ground and four
	/// cars with Detection4, cars 1 to 3 paused. Returns the cars.
	/// </summary>
	public static GameObject[] Parking () {
		var cam = MainCamera();
		var bays = new GameObject[4];
		var markers = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			bays[i] = Box("Parking" + i, "parkref").gameObject;
			// Bay i sits at x = 10i + 2, so bays[2] is at (22, 1, 20); ParkingTests expects a car
			// entering it to snap to (22, 0.5, 20) with the bay's rotation.
			bays[i].transform.position = new Vector3(i * 10 + 2, 1, 20);
			bays[i].transform.rotation = Quaternion.Euler(0, 90, 0);
			markers[i] = Make("marker " + i, false);
		}
		var rod1 = Make("rod1");
		var rod2 = Make("rod2", false);
		Box("cone", "cone");
		Box("ground", "ground");
		var cars = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			cars[i] = Car(i);
			cars[i].AddComponent<AudioSource>();
			var d = cars[i].AddComponent<Detection4>();
			d.parkingRef0 = bays[0];
			d.parkingRef1 = bays[1];
			d.parkingRef = bays[2];
			d.greenparkingRef = bays[3];
			d.parking0 = markers[0];
			d.parking1 = markers[1];
			d.parking = markers[2];
			d.greenparking = markers[3];
			d.rod1 = rod1;
			d.rod2 = rod2;
			// Cars 1 to 3 start kinematic with steering off; VehicleController's ChangeCar,
			// SecondCar and finalCar undo this for one car each.
			if (i > 0) {
				cars[i].GetComponent<CarController>().Pause(true);
				cars[i].GetComponent<Rotation>().enabled = false;
			}
		}
		// Start reads cars[0] and LateUpdate adds offset every frame, so both must be set before
		// the next Engine.Run; car 0 at (0, 0.5, 0) puts the camera at (0, 5.5, -10).
		var follow = cam.AddComponent<VehicleController>();
		follow.cars = cars;
		follow.offset = new Vector3(0, 5, -10);
		return cars;
	}

	/// <summary>
	/// A chase level: the camera, three cars, the chosen one (truckNo) with Detection3 and all it names,
	/// the fuel, the police car and two target cars. Returns the chosen car.
	/// </summary>
	public static GameObject Chase () {
		MainCamera();
		var cars = new[] { Car(0), Car(1), Car(2) };
		// GetInt gives 0 when truckNo was never set, so the default player is car 0.
		var player = cars[PlayerPrefs.GetInt("truckNo")];
		player.AddComponent<AudioSource>();
		var d = player.AddComponent<Detection3>();
		d.cars = cars;
		d.failSound1 = new AudioClip { name = "fail" };
		// Load returns null unless a "collides" sound file lies in a Resources folder beside the
		// program.
		d.crash = Resources.Load("collides") as AudioClip;
		d.joyStick = Make("joystick", false);
		d.rotate = Make("helicopter").AddComponent<Hellicopter_Rotation>();
		d.arrow = Make("arrow", false);
		d.car_park = Make("car_park");
		d.car_park.transform.position = new Vector3(50, 0, 50);
		d.car_park.transform.rotation = Quaternion.Euler(0, 180, 0);
		d.destination = Make("destination", false);
		d.particles = Make("particles", false);
		d.reference2 = Make("reference2");
		d.success_message = Make("success message", false);
		d.MESSAGE3 = Make("MESSAGE3", false);
		d.message2 = Make("message2", false);
		d.earning = Make("earning", false);
		d.health_bar = Make("health bar");
		d.health_bar.transform.localScale = new Vector3(0, 1, 1);
		d.health_main = Make("gauge", false);
		d.destination_main = Make("destination main");
		d.left_wing = Wing("left wing");
		d.right_wings = Wing("right wing");
		d.gui = Make("gui");
		d.Criminal = Make("catch counter").AddComponent<TextMesh>();
		for (int i = 1; i <= 5; i++)
			Make("fuel").tag = "fuel" + i;
		d.police_car = Box("PoliceCar").gameObject;
		d.police_car.transform.position = new Vector3(0, 0.5f, -60);
		// The chase starts disabled at speed 0; ChaseTests expects Detection3 to enable it at
		// speed 50 on level 3 and 120 on level 7.
		var chase = d.police_car.AddComponent<move_towards>();
		chase.target = player.transform;
		chase.enabled = false;
		// Each target is a parent carrying hoMove with a child box tagged CriminalCar; collisions
		// deliver the child, so transform.root reaches the mover.
		for (int i = 0; i < 2; i++) {
			var target = Make("target car " + i);
			target.AddComponent<hoMove>();
			Box("body", "CriminalCar").transform.parent = target.transform;
		}
		return player;
	}

	/// <summary>
	/// An object with a box collider: a pickup, a marker the car drives through or something it hits.
	/// </summary>
	public static Collider Box (string name, string tag = "Untagged") {
		// Returning the collider lets Reach pass it straight to OnTriggerEnter; callers that need
		// the object use its gameObject.
		var box = new GameObject(name) { tag = tag };
		return box.AddComponent<BoxCollider>();
	}

	/// <summary>
	/// The car drives into a new trigger of that name and tag.
	/// </summary>
	public static void Reach (GameObject car, string name, string tag = "Untagged") {
		car.SendMessage("OnTriggerEnter", Box(name, tag));
	}

	static string Which (GameObject[] cars, Predicate<GameObject> test) {
		var i = Array.FindIndex(cars, test);
		return i < 0 ? "no car" : "car " + i;
	}

	static GameObject Make (string name, bool active = true) {
		var thing = new GameObject(name);
		// An inactive object is skipped by FindWithTag, and Engine.Run calls none of its scripts.
		thing.SetActive(active);
		return thing;
	}

	static GameObject MainCamera () {
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		var dialogs = cam.AddComponent<GameDialogs>();
		dialogs.success_dialog = Make("success dialog", false);
		dialogs.failed_dialog = Make("failed dialog", false);
		return cam;
	}

	static GameObject Car (int i) {
		var car = new GameObject("Car" + i);
		car.transform.position = new Vector3(i * 10, 0.5f, 0);
		// CarController.Pause needs this body, since it sets rigidbody.isKinematic.
		car.AddComponent<Rigidbody>();
		car.AddComponent<Rotation>();
		car.AddComponent<CarController>();
		return car;
	}

	static GameObject Wing (string name) {
		var wing = Make(name, false);
		wing.transform.localScale = new Vector3(0, 1, 1);
		wing.AddComponent<TweenRotation>().enabled = false;
		return wing;
	}
}
