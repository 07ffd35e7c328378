 /*
  * Drives the player vehicle through one level: triggers and collisions set boolean flags, and
  * Update moves the wing scales or the health bar by a fixed step each frame while a flag stays
  * set, then clears it at a limit. When the draining health bar reaches zero, the police car
  * starts chasing at a speed set by the level. Refills from fuel pickups hide fuel objects by tag
  * until the level's count is reached, which reveals the destination. Catches or reaching the
  * destination run ANIMATION, and crashes or the police car lead to a failure dialog that sets the
  * time scale to zero.
  */
 using UnityEngine;
using System.Collections;

public class Detection3 : MonoBehaviour {
public AudioClip failSound1;

/// <summary>
/// Found by the MainCamera tag in Start; ANIMATION, delay4 and delay5 call GameDialogs on it, so a
/// camera without that component fails there.
/// </summary>
private Camera cam;
private int lifeCount = 5;

public GameObject joyStick;
public Hellicopter_Rotation rotate;

public bool c;
public bool d;
public bool one;
public bool two;
public bool check;
public bool stop;
public bool resume;
private bool again;
/// <summary>
/// Read from PlayerPrefs "truckNo" in Start; delay3 acts only when it is 0, 1 or 2, using it as the
/// index into cars.
/// </summary>
private int id;
	/// <summary>
	/// Counts completed refills from the again branch; it is compared against the level's pickup
	/// count to hide fuel objects in order.
	/// </summary>
	private int refills;
public GameObject arrow;
public AudioClip crash;
public GameObject car_park;
public GameObject destination;
public GameObject particles;
public GameObject reference2;
public GameObject success_message;
public GameObject MESSAGE3;
public GameObject message2;
public GameObject police_car;
public GameObject earning;
public GameObject[] cars;
public GameObject health_bar;
public GameObject destination_main;
public GameObject left_wing;
public GameObject right_wings;
public GameObject gui;
public GameObject health_main;
public TextMesh Criminal;



public float speed2 = 1.0f;
// Use this for initialization
void  Start (){

cam = GameObject.FindWithTag ("MainCamera").GetComponent<Camera>();
id  = PlayerPrefs.GetInt ("truckNo");
}
private bool startcheck;
private bool carCollidersCheck;
private GameObject[] Carbodies;
/// <summary>
/// Catches counted by ANIMATION and shown as count over target on levels 5 to 7.
/// </summary>
private int count = 0;
// Update is called once per frame
void Update () {
// The target is 2 on levels 5 and 6 and 3 on level 7, so after one catch on level 6 this shows
// "1/2"; other levels leave the text as it is.
if (Application.loadedLevel == 5||Application.loadedLevel == 6)
		{
			Criminal.text = count.ToString() + "/" + 2;
		}
		else if(Application.loadedLevel == 7)
		{
			Criminal.text = count.ToString() + "/" + 3;
		}
	if (one == true) {
Debug.Log("one="+one);
// The left wing widens and the right narrows by 0.4 in x each frame; starting from an x of 0, the
// left wing reaches 16 after 40 frames and one is cleared.
left_wing.transform.localScale = new Vector3 (left_wing.transform.localScale.x + 0.4f, left_wing.transform.localScale.y, left_wing.transform.localScale.z);
			right_wings.transform.localScale = new Vector3 (right_wings.transform.localScale.x - 0.4f, right_wings.transform.localScale.y, right_wings.transform.localScale.z);

			if (left_wing.transform.localScale.x >= 16){
	
				one = false;
			}
			left_wing.GetComponent<TweenRotation>().enabled = true;
			right_wings.GetComponent<TweenRotation>().enabled = true;

		}
		if (stop == true) {
			
			// stop reverses the opening; the flag clears only when the left wing's x reaches 0,
			// and each wing's TweenRotation is switched off on its own test.
			left_wing.transform.localScale = new Vector3 (left_wing.transform.localScale.x - 0.4f, left_wing.transform.localScale.y, left_wing.transform.localScale.z);
			right_wings.transform.localScale = new Vector3 (right_wings.transform.localScale.x + 0.4f, right_wings.transform.localScale.y, right_wings.transform.localScale.z);
			
			if (left_wing.transform.localScale.x <= 0) {
				left_wing.GetComponent<TweenRotation>().enabled = false;
				stop = false;
			}
			if (right_wings.transform.localScale.x <= 0) {
				right_wings.GetComponent<TweenRotation>().enabled = false;
			}
		}
if (resume == true) {
			// resume reopens the wings like one, turning the left tween back on and clearing the
			// flag at 16.
			left_wing.transform.localScale = new Vector3 (left_wing.transform.localScale.x + 0.4f, left_wing.transform.localScale.y, left_wing.transform.localScale.z);
			right_wings.transform.localScale = new Vector3 (right_wings.transform.localScale.x - 0.4f, right_wings.transform.localScale.y, right_wings.transform.localScale.z);
			
			if (left_wing.transform.localScale.x >= 16){
				left_wing.GetComponent<TweenRotation>().enabled = true;
				resume = false;
			}
			if (right_wings.transform.localScale.x >= -14) {
				right_wings.GetComponent<TweenRotation>().enabled = true;
			}
		}




		


		if(two == true){
		
			// two fills the bar after the first fuel pickup: from 0, 44 frames of 0.038 give
			// 1.672, which passes 1.67, and the bar is then pinned at 1.68.
			health_bar.transform.localScale = new Vector3 (health_bar.transform.localScale.x + 0.038f, health_bar.transform.localScale.y, health_bar.transform.localScale.z);
			
		if(health_bar.transform.localScale.x >= 1.67f){
			

		
				two = false;
			
			health_bar.transform.localScale = new Vector3 (1.68f, health_bar.transform.localScale.y, health_bar.transform.localScale.z);
			}
			}
			
	
				if(check == true){
			// check drains 0.0005 per frame, so a full 1.68 bar lasts 3360 frames, about 56
			// seconds at 60 frames per second; the rate follows frame rate, not time.
			health_bar.transform.localScale = new Vector3 (health_bar.transform.localScale.x - 0.0005f, health_bar.transform.localScale.y, health_bar.transform.localScale.z);

			if(health_bar.transform.localScale.x <= 0){
				check = false;
				// At empty, physics is turned back on, the joystick and gauge are hidden, stop
				// closes the wings, and the police car starts its move_towards chase.
				rigidbody.isKinematic=false;
				joyStick.SetActive(false);
				health_main.SetActive(false);
			stop = true;
					police_car.GetComponent<move_towards>().enabled = true;
					// Chase speed is 50, 67, 83, 100 or 120 for levels 3 to 7; on any other level
					// the component keeps its own speed.
					if(Application.loadedLevel == 3)
					{
						police_car.GetComponent<move_towards>().speed=50;
					}
					else if (Application.loadedLevel == 4)
					{
						police_car.GetComponent<move_towards>().speed=67;
					}
					else if (Application.loadedLevel == 5)
					{
						police_car.GetComponent<move_towards>().speed=83;
					}
					else if (Application.loadedLevel == 6)
					{
						police_car.GetComponent<move_towards>().speed=100;
					}
					else if (Application.loadedLevel == 7)
					{
						police_car.GetComponent<move_towards>().speed=120;
					}
					this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
					// After 7.2 seconds, open1 turns off CarController and makes the body
					// kinematic.
					StartCoroutine("open1");

			}
			}

	// Refill after a later pickup. refills counts them, and each one removes the next fuel object
	// by tag.
	if(again == true){
		health_bar.transform.localScale = new Vector3 (health_bar.transform.localScale.x + 0.038f, health_bar.transform.localScale.y, health_bar.transform.localScale.z);
		
		if(health_bar.transform.localScale.x >= 1.67f){
			
			// check is cleared with again, so a refill also stops any drain; a new next_collider
			// trigger is needed to restart it.
			check = false;
			again = false;
			
			health_bar.transform.localScale = new Vector3 (1.68f, health_bar.transform.localScale.y, health_bar.transform.localScale.z);
					refills += 1;
					Debug.Log("value of refills ="+refills);

					// The last refill reveals the destination. That takes four refills on level 7,
					// three on levels 5 and 6, two on level 4 and one on level 3. Each earlier
					// refill hides the next fuel tag.
					if(Application.loadedLevel == 7){
					if (refills == 1){
						GameObject.FindWithTag("fuel2").SetActive(false);
					}
					if(refills == 2){
							GameObject.FindWithTag("fuel3").SetActive(false);
					}
					if(refills ==3){
							GameObject.FindWithTag("fuel4").SetActive(false);
					}
					if(refills == 4){
							destination.SetActive(true);
						GameObject.FindWithTag("fuel5").SetActive(false);
							message2.SetActive(true);
							arrow.SetActive(true);
							StartCoroutine("message");
					}
					}
					if (Application.loadedLevel == 5||Application.loadedLevel == 6){


					if (refills == 1){
						GameObject.FindWithTag("fuel2").SetActive(false);
					}
					if(refills == 2){
						GameObject.FindWithTag("fuel3").SetActive(false);
					}
					if(refills == 3){
						destination.SetActive(true);
						GameObject.FindWithTag("fuel4").SetActive(false);
					message2.SetActive(true);
					arrow.SetActive(true);
					// message hides message2 after four seconds; the arrow stays visible.
					StartCoroutine("message");
					}
					}
					if(Application.loadedLevel == 4){
					if (refills == 1){
						GameObject.FindWithTag("fuel2").SetActive(false);
					}
					if(refills == 2){
						destination.SetActive(true);
						GameObject.FindWithTag("fuel3").SetActive(false);
					message2.SetActive(true);
					arrow.SetActive(true);
					StartCoroutine("message");
					}
					}
					// Level 3 does not test refills, so every completed refill there runs this
					// block.
					if(Application.loadedLevel == 3){
					destination.SetActive(true);
						GameObject.FindWithTag("fuel2").SetActive(false);
					message2.SetActive(true);
					arrow.SetActive(true);
					StartCoroutine("message");
					}

		
		}
}
}


public void  OnCollisionEnter ( Collision col  ){
		// A car hit sets the bar's x to 0, so the test below always passes. It hides both gauges,
		// plays failSound1, mutes the camera's AudioSource and starts delay4.
		if (col.gameObject.tag == "car") {
						Debug.Log ("crash");
						audio.PlayOneShot(crash);
						health_bar.transform.localScale = new Vector3 (0f, health_bar.transform.localScale.y, health_bar.transform.localScale.z);
						if (health_bar.transform.localScale.x <= 0) {
				health_bar.SetActive(false);
				health_main.SetActive(false);

							Debug.Log ("health bar value is ="+health_bar.transform.localScale.x);
							audio.PlayOneShot(failSound1);
							GameObject.FindWithTag ("MainCamera").GetComponent<AudioSource>().enabled = false;
					StartCoroutine ("delay4");
				}
				}
		// Being caught shows MESSAGE3 and stops the chase; delay5 shows the failure dialog after
		// 5.7 seconds.
		if (col.gameObject.name == "PoliceCar") {
				
				audio.PlayOneShot(failSound1);
				GameObject.FindWithTag ("MainCamera").GetComponent<AudioSource>().enabled = false;
				MESSAGE3.SetActive (true);
				police_car.GetComponent<move_towards>().enabled = false;
				StartCoroutine("delay5");
		}
		// Hitting either ring fails the level without touching the health bar.
		if (col.gameObject.name == "ring1" ||col.gameObject.name == "ring2") {
				
				audio.PlayOneShot(failSound1);
				GameObject.FindWithTag ("MainCamera").GetComponent<AudioSource>().enabled = false;

				StartCoroutine("delay4");
		}
	Debug.Log (col.gameObject.name);


		// A catch through a solid collider: the criminal car's root hoMove is paused, this body
		// becomes kinematic, the controls and guidance are hidden, and ANIMATION counts the catch.
		if (col.gameObject.tag == "CriminalCar") {
		col.gameObject.tag = null;
						col.gameObject.transform.root.gameObject.GetComponent<hoMove>().Pause();
						GameObject.FindWithTag ("MainCamera").GetComponent<AudioSource>().enabled = false;
						rigidbody.isKinematic=true;
						joyStick.SetActive(false);
					arrow.SetActive(false);
					destination.SetActive(false);
						StartCoroutine("ANIMATION");
				}
		
}

public void  OnTriggerEnter ( Collider col   ){

	// Reaching the destination snaps the vehicle to car_park's position and rotation, then counts
	// through ANIMATION like a catch.
	if ( col.collider.name == "detection2" ){
			Debug.Log ("car dESTINATION");
			transform.position = car_park.transform.position;
			transform.rotation = car_park.transform.rotation;
						rigidbody.isKinematic =true;
						joyStick.SetActive(false);
					arrow.SetActive(false);
					destination.SetActive(false);
						StartCoroutine("ANIMATION");
				}

	// The same catch, for when wing_open has turned the criminal cars' colliders into triggers.
	if ( col.collider.tag == "CriminalCar" ){
		col.gameObject.tag = null;
			col.gameObject.transform.root.gameObject.GetComponent<hoMove>().Pause();
			GameObject.FindWithTag ("MainCamera").GetComponent<AudioSource>().enabled = false;
			rigidbody.isKinematic =true;
			joyStick.SetActive(false);
					arrow.SetActive(false);
					destination.SetActive(false);
				StartCoroutine("ANIMATION");
		}
	
	
	if (col.collider.tag == "front_collider") {
		StartCoroutine("delay3");

	}
	// The first fuel pickup disables its own collider so it fires once, hides fuel1 and starts the
	// fill.
	if ( col.collider.name == "loops" ){
					health_main.SetActive(true);
					col.collider.enabled = false;
					GameObject.FindWithTag ("fuel1").SetActive(false);
					two = true;
			}

	// Each of these triggers disables its collider, so its flag is raised only on the first pass.
	if ( col.collider.name == "next_collider" ){
		col.collider.enabled = false;
			check = true;
		}
	if ( col.collider.name == "stop_collider" ){
		col.collider.enabled = false;
			stop = true;
		}
	if ( col.collider.name == "resume_collider" ){
		col.collider.enabled = false;
		resume = true;
		}
	if ( col.collider.name == "resume_collider" ){
		col.collider.enabled = false;
		resume = true;
		
		}
	if(col.collider.name == "loops3"){
			col.collider.enabled = false;
			again = true;
		}

		// Finish hands control back to the car scripts, shows the gui, closes the wings through
		// stop and makes the criminal cars' colliders solid again, so catches then arrive through
		// OnCollisionEnter.
		if ( col.collider.tag == "Finish" ) {
		Debug.Log (col.collider.name);
						this.GetComponent<Rotation>().enabled = true;
						this.GetComponent<CarController>().enabled = true;
						GetComponent<Rigidbody>().isKinematic = false;
						joyStick.SetActive(false);
						gui.SetActive(true);
						particles.SetActive(false);
						GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
						stop = true;
						Carbodies = GameObject.FindGameObjectsWithTag("CriminalCar");
						foreach (GameObject childObject in Carbodies) {
							childObject.GetComponent<BoxCollider>().isTrigger=false;
						}
		}

	}

/// <summary>
/// Makes every CriminalCar collider a trigger so catches go through OnTriggerEnter, then runs
/// delay3 to stop the car and open the wings.
/// </summary>
public void wing_open(){
	carCollidersCheck = !carCollidersCheck;
	Carbodies = GameObject.FindGameObjectsWithTag("CriminalCar");
	foreach (GameObject childObject in Carbodies) {
		childObject.GetComponent<BoxCollider>().isTrigger=true;
	}
	StartCoroutine("delay3");
}
IEnumerator   message (){
		yield return  new WaitForSeconds(4);

			message2.SetActive(false);

		}
	IEnumerator open1(){
		yield return  new WaitForSeconds(7.2f);
		GetComponent<CarController>().enabled = false;

		gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;


	}
	IEnumerator delay3(){
		// The chosen car's driving scripts are turned off, its rotation is reset to upright and it
		// is frozen with FreezeAll; setting one starts the wing-opening animation in Update.
		if( id == 0 ){
			
						cars [0].GetComponent<Rotation>().enabled = false;
						cars [0].GetComponent<CarController>().enabled = false;
						cars [0].GetComponent<Rigidbody>().isKinematic = false;
						cars [0].GetComponent<Rigidbody>().constraints =  RigidbodyConstraints.FreezeAll;
						cars [0].transform.rotation = Quaternion.Euler (0,0,0);
						one = true;
				}
				if ( id == 1 ){

						cars [1].GetComponent<Rotation>().enabled = false;
						cars [1].GetComponent<CarController>().enabled = false;
						cars [1].GetComponent<Rigidbody>().isKinematic = false;
						cars [1].GetComponent<Rigidbody>().constraints =  RigidbodyConstraints.FreezeAll;
						cars [1].transform.rotation = Quaternion.Euler (0,0,0);
						Debug.Log ("rotate");
						one = true;
				}
				if ( id == 2 ){
			
						cars [2].GetComponent<Rotation>().enabled = false;
						cars [2].GetComponent<CarController>().enabled = false;
						cars [2].GetComponent<Rigidbody>().isKinematic = false;
						cars [2].GetComponent<Rigidbody>().constraints =  RigidbodyConstraints.FreezeAll;
						cars [2].transform.rotation = Quaternion.Euler (0,0,0);
						one = true;
				}
				gui.SetActive (false);
		joyStick.SetActive(true);
		// The wings and particles are switched on only after this yield, once the joystick and gui
		// changes have been applied.
		yield return new WaitForSeconds (0);
		left_wing.SetActive(true);
		right_wings.SetActive(true);
		particles.SetActive(true);
	}
	/// <summary>
	/// The catch counter goes up first. Levels 5 to 7 show the success message and, 2 s later, the
	/// success dialog only once count reaches the number of targets; other levels on the first arrival.
	/// </summary>
	IEnumerator ANIMATION(){
		count ++;

		if (Application.loadedLevel == 5||Application.loadedLevel == 6)
				{
					if(count == 2)
					{

			success_message.SetActive(true);

						}
				}
				else if(Application.loadedLevel == 7)
				{
					if(count == 3)
					{
						success_message.SetActive(true);
					}
				}
				else
				{
					success_message.SetActive(true);
				}

			
			yield return new WaitForSeconds (2);
			success_message.SetActive(false);	
					
				// earning is shown after every catch, while the success dialog waits for the
				// level's target count.
				earning.SetActive (true);
		if (Application.loadedLevel == 5||Application.loadedLevel == 6)
				{
					if(count == 2)
					{
						cam.GetComponent<GameDialogs>().Dia_Success();
					}
				}
				else if(Application.loadedLevel == 7)
				{
					if(count == 3)
					{
						cam.GetComponent<GameDialogs>().Dia_Success();
					}
				}
				else
				{
					cam.GetComponent<GameDialogs>().Dia_Success();
				}


	}
	IEnumerator delay5(){
		particles.SetActive( false );
		yield return new WaitForSeconds(5.7f);
		MESSAGE3.SetActive (false);
		
		cam.GetComponent<GameDialogs> ().Dia_Failed ();
		GetComponent<Rigidbody>().isKinematic = true;
		// A time scale of zero halts time-based updates until other code resets it.
		Time.timeScale = 0;
		
	}
	
IEnumerator delay4(){
		particles.SetActive( false );
		yield return new WaitForSeconds(3.7f);
		
		cam.GetComponent<GameDialogs> ().Dia_Failed ();
		// Like delay5 but after 3.7 seconds and without MESSAGE3; both hide the particles at once.
		GetComponent<Rigidbody>().isKinematic = true;
		Time.timeScale = 0;
}
	
}
