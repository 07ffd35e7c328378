/*
 * Exercises Detection3 on chase levels built by Example.Chase, delivering triggers and collisions
 * and counting frames of 1/60 s to bound when each reaction happens. Engine state such as Time,
 * PlayerPrefs and the object list is static, so every test starts through Level, which clears the
 * previous scene.
 */
using UnityEngine;
using Xunit;

public class ChaseTests {
	Detection3 d;

	/// <summary>
	/// timeScale is reset because a failure leaves it at 0, which would make every later frame last
	/// no time; truckNo must be set before Chase reads it, and one frame runs Start.
	/// </summary>
	void Level (int level, int truck = 0) {
		Application.LoadLevel(level);
		Time.timeScale = 1;
		PlayerPrefs.SetInt("truckNo", truck);
		d = Example.Chase().GetComponent<Detection3>();
		Engine.Run(1);
	}

	void Reach (string name, string tag = "Untagged") => Example.Reach(d.gameObject, name, tag);

	void Hit (GameObject other) => d.gameObject.SendMessage("OnCollisionEnter", new Collision(other.GetComponent<Collider>()));

	float Gauge => d.health_bar.transform.localScale.x;

	GameDialogs Dialogs => GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>();

	[Theory]
	[InlineData(3, 50)]
	[InlineData(7, 120)]
	public void AnEmptyGaugeStopsTheCarAndStartsThePoliceChase (int level, float speed) {
		Level(level);
		// Looked up before the trigger, since FindWithTag skips it once it is inactive.
		var fuel1 = GameObject.FindWithTag("fuel1");
		Reach("loops");
		Engine.Run(60);
		Assert.False(fuel1.activeSelf);
		Assert.True(d.health_main.activeSelf);
		Assert.Equal(1.68f, Gauge);
		Reach("next_collider");
		Engine.Run(1);
		// One frame after next_collider the gauge has dropped 0.0005, from 1.68 to 1.6795, checked
		// to four decimals.
		Assert.Equal(1.6795f, Gauge, 4);
		while (d.check)
			Engine.Run(1);
		Assert.False(d.joyStick.activeSelf || d.health_main.activeSelf || d.rigidbody.isKinematic);
		Assert.True(d.left_wing.transform.localScale.x <= 0);
		var chase = d.police_car.GetComponent<move_towards>();
		Assert.True(chase.enabled);
		Assert.Equal(speed, chase.speed);
		// The car keeps its controller through 425 frames and loses it by 435.
		Engine.Run(425);
		Assert.True(d.GetComponent<CarController>().enabled);
		Engine.Run(10);
		Assert.False(d.GetComponent<CarController>().enabled);
		Assert.True(d.rigidbody.isKinematic);
	}

	[Theory]
	[InlineData(4, 2)]
	[InlineData(5, 3)]
	public void RefillsRemoveFuelUntilTheDestinationShows (int level, int refills) {
		Level(level);
		Reach("loops");
		Engine.Run(60);
		for (int i = 1; i <= refills; i++) {
			Assert.False(d.destination.activeSelf);
			Reach("loops3");
			Engine.Run(1);
			// FindWithTag returns null for destroyed or inactive objects, so refill i must remove
			// fuel i+1.
			Assert.Null(GameObject.FindWithTag("fuel" + (i + 1)));
		}
		Assert.True(d.destination.activeSelf && d.arrow.activeSelf && d.message2.activeSelf);
		Engine.Run(235);
		Assert.True(d.message2.activeSelf);
		Engine.Run(10);
		Assert.False(d.message2.activeSelf);
	}

	[Fact]
	public void BothTargetsMustBeCaughtForTheSuccessDialog () {
		Level(5);
		var targets = GameObject.FindGameObjectsWithTag("CriminalCar");
		Hit(targets[0]);
		// The collision carries the child body; its root holds the hoMove that must stop.
		Assert.False(targets[0].transform.root.gameObject.GetComponent<hoMove>().enabled);
		Assert.True(d.rigidbody.isKinematic);
		Engine.Run(130);
		Assert.Equal("1/2", d.Criminal.text);
		Assert.False(d.success_message.activeSelf || Dialogs.success_dialog.activeSelf);

		d.wing_open();
		// wing_open turns the second target's collider into a trigger, which is then delivered
		// through OnTriggerEnter.
		Assert.True(targets[1].GetComponent<BoxCollider>().isTrigger);
		d.gameObject.SendMessage("OnTriggerEnter", targets[1].GetComponent<Collider>());
		Hit(targets[0]);
		Engine.Run(1);
		Assert.Equal("2/2", d.Criminal.text);
		Assert.True(d.success_message.activeSelf);
		// Counting the frame before, the dialog is absent after 116 frames and present by 126.
		Engine.Run(115);
		Assert.False(Dialogs.success_dialog.activeSelf);
		Engine.Run(10);
		Assert.True(Dialogs.success_dialog.activeSelf);
	}

	[Fact]
	public void ReachingTheDestinationParksTheCarAndWins () {
		Level(3);
		Reach("detection2");
		Assert.Equal(d.car_park.transform.position, d.transform.position);
		Assert.Equal(d.car_park.transform.rotation, d.transform.rotation);
		Assert.True(d.success_message.activeSelf);
		Engine.Run(130);
		Assert.True(Dialogs.success_dialog.activeSelf);
	}

	[Fact]
	public void HittingACarOrRingOrBeingCaughtFails () {
		Level(5);
		Reach("loops");
		Engine.Run(60);
		Hit(Example.Box("truck", "car").gameObject);
		Assert.Equal(0, Gauge);
		Assert.False(d.health_bar.activeSelf || d.health_main.activeSelf);
		// The fail dialog appears between frames 221 and 225 after the hit, and time stops with
		// timeScale 0.
		Engine.Run(220);
		Assert.False(Dialogs.failed_dialog.activeSelf);
		Engine.Run(5);
		Assert.True(Dialogs.failed_dialog.activeSelf);
		Assert.Equal(0, Time.timeScale);

		Level(5);
		// An untagged box named ring1 is enough to fail.
		Hit(Example.Box("ring1").gameObject);
		Engine.Run(225);
		Assert.True(Dialogs.failed_dialog.activeSelf);

		Level(5);
		d.police_car.GetComponent<move_towards>().enabled = true;
		Hit(d.police_car);
		Assert.True(d.MESSAGE3.activeSelf);
		Assert.False(d.police_car.GetComponent<move_towards>().enabled);
		Engine.Run(340);
		Assert.False(Dialogs.failed_dialog.activeSelf);
		Engine.Run(5);
		Assert.True(Dialogs.failed_dialog.activeSelf);
	}

	[Fact]
	public void WingsUnfoldFoldAndOpenAgainAndFinishGivesDrivingBack () {
		Level(5, 2);
		// A 30-degree tilt about z makes the reset to identity observable.
		d.transform.rotation = Quaternion.Euler(0, 0, 30);
		Reach("front", "front_collider");
		Assert.Equal(Quaternion.identity, d.transform.rotation);
		Assert.Equal(RigidbodyConstraints.FreezeAll, d.rigidbody.constraints);
		Assert.False(d.GetComponent<Rotation>().enabled || d.GetComponent<CarController>().enabled || d.gui.activeSelf);
		Assert.True(d.joyStick.activeSelf);
		Engine.Run(60);
		Assert.True(d.left_wing.activeSelf && d.right_wings.activeSelf && d.particles.activeSelf);
		// Sixty frames after front_collider the wings have unfolded to between 16 and 16.4.
		Assert.InRange(d.left_wing.transform.localScale.x, 16, 16.4f);
		Reach("stop_collider");
		Engine.Run(60);
		Assert.True(d.left_wing.transform.localScale.x <= 0);
		Reach("resume_collider");
		Engine.Run(60);
		Assert.True(d.left_wing.transform.localScale.x >= 16);

		d.wing_open();
		Engine.Run(1);
		// The Finish tag hands steering, driving and the GUI back and leaves both targets'
		// colliders solid.
		Reach("finish", "Finish");
		Assert.True(d.GetComponent<Rotation>().enabled && d.GetComponent<CarController>().enabled && d.gui.activeSelf);
		Assert.False(d.particles.activeSelf);
		Assert.Equal(RigidbodyConstraints.None, d.rigidbody.constraints);
		Assert.All(GameObject.FindGameObjectsWithTag("CriminalCar"), t => Assert.False(t.GetComponent<BoxCollider>().isTrigger));
	}
}
