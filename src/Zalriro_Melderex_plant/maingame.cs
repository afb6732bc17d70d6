/*
 * Runs the main level: each frame Update spins both enemies and casts rays along their facing,
 * checks what lies under the apple, applies the player's torque and the apple's growth, then eases
 * the camera toward its target. An enemy ray hitting the apple, or lava under it, calls
 * kill_apple, which leaves a dead copy and calls reset to return the apple, camera and enemies to
 * their starting state. Landing on the soil plants a tree once and moves respawn_pos beside it, so
 * later resets start there. Landing on the goal loads the victory scene.
 */
using UnityEngine;

public class maingame : MonoBehaviour {
	public GameObject tree;
	public GameObject apple;
	public GameObject apple_center;
	public GameObject dead_apple_prefab;
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject main_camera;
	public GameObject lava;
	public GameObject goal;
	public GameObject soil;
	
	public Transform roll_ref;
	
	public AudioClip scream;
	public Transform desired_camera_pos;

	private Vector3 camera_dp = Vector3.zero;

	public float apple_grow_speed = 0.01F;
	public float apple_max_size = 2.0F;
	public float enemy_spin_speed = 10.0F;
	public float camera_rotate_speed = 10.0F;
	public float apple_roll_speed = 100.0F;

	private Vector3 respawn_pos;
	
	private Vector3 enemy1_start_pos;
	private Vector3 enemy2_start_pos;

	private Vector3 last_apple_pos;
	
	private bool tree_planted;
	private bool camera_locked;

	// Use this for initialization
	void Start () {
		// The first respawn point is fixed; plant_tree later replaces it with an offset from the
		// tree.
		respawn_pos = new Vector3(3.0F, 5.0F, 0);
		apple.transform.position = respawn_pos;
		// Enemy start positions are captured once here so reset can put them back after each
		// death.
		enemy1_start_pos = enemy1.transform.position;
		enemy2_start_pos = enemy2.transform.position;
		Debug.Log("game start");

		tree_planted = false;
		camera_locked = false;
	}

	void reset() {
		apple.transform.position = respawn_pos;
		// Velocity and spin are cleared so the apple does not keep rolling with the speed it had
		// when it died.
		apple.rigidbody.velocity = Vector3.zero;
		apple.rigidbody.angularVelocity = Vector3.zero;
		main_camera.transform.position = respawn_pos;
		apple.transform.localScale = Vector3.one;

		enemy1.transform.position = enemy1_start_pos;
		enemy2.transform.position = enemy2_start_pos;
		
		camera_locked = false;
	}

	void kill_apple() {
		GameObject a = (GameObject) Instantiate(dead_apple_prefab);
		a.transform.position = apple.transform.position;
		a.transform.localScale = apple.transform.localScale;

		a.audio.PlayOneShot(scream);
		
		reset();
	}

	void update_enemy(GameObject e) {
		e.transform.Rotate(0, enemy_spin_speed * Time.deltaTime, 0);
		RaycastHit hit;
		if(Physics.Raycast(e.transform.position, e.transform.forward, out hit)){
			// The range is measured to the hit object's pivot, not to the hit point, so the
			// spotlight reaches that object's origin.
			float light_range = Vector3.Distance(e.transform.position, hit.transform.position);
			e.transform.Find("Spotlight").GetComponent<Light>().range = light_range;
			
			// Only a direct hit on the apple kills; any other object in front of the enemy blocks
			// the beam.
			if(hit.transform == apple.transform) {
				kill_apple();
			}
		}
	}
	
	void plant_tree(Vector3 p) {
		GameObject a = (GameObject) Instantiate(tree);
		a.transform.position = p;
		// With the soil at (10, 0, 4), the next respawn is (13, 5, 4), above and to the side of
		// the tree.
		respawn_pos = p + new Vector3(3.0F, 5.0F, 0);
		
		tree_planted = true;
		reset();
	}
	
	void check_floor() {
		RaycastHit hit;
		// The ray runs one unit down along apple_center's up axis; lava is tested before the goal
		// and the soil.
		if(Physics.Raycast(apple_center.transform.position, -apple_center.transform.up, out hit, 1.0F)){
			if(hit.transform == lava.transform) {
				kill_apple();
			}
			else if(hit.transform == goal.transform) {
				Application.LoadLevel("victory");
			}
			else if(hit.transform == soil.transform && !tree_planted) {
				// hide the planting spot
				soil.transform.Find("sparkles").gameObject.active = false;
				// tree_planted lets this branch run once; plant_tree then resets the apple to the
				// new spawn point.
				plant_tree(soil.transform.position);
			}
		}
		
	}
	
	void update_camera() {
		if(camera_locked) {
			return;
		}
		// camera_dp carries the smoothing velocity from frame to frame, so it must stay a field;
		// the smoothing time is one second.
		main_camera.transform.position = Vector3.SmoothDamp(main_camera.transform.position, desired_camera_pos.position, ref camera_dp, 1.0F);

		main_camera.transform.LookAt(apple.transform);

		
	}
	
	void move_apple () {
		last_apple_pos = apple.transform.position;

		// move it
		roll_ref.position = new Vector3(main_camera.transform.position.x, apple.transform.position.y, main_camera.transform.position.z);
		// roll_ref sits at the camera's x and z but at the apple's height, so its forward is the
		// level direction from the camera to the apple and input rolls relative to the view.
		roll_ref.LookAt(apple.transform);
		apple.rigidbody.AddTorque(roll_ref.TransformDirection((Input.GetAxis("Vertical")*apple_roll_speed*Time.deltaTime), 0, (-Input.GetAxis("Horizontal")*apple_roll_speed*Time.deltaTime)));

		float rotAmt = 0;
		if(Input.GetKey(KeyCode.Comma)) {
			rotAmt = -camera_rotate_speed * Time.deltaTime;
		}
		else if (Input.GetKey(KeyCode.Period)) {
			rotAmt = camera_rotate_speed * Time.deltaTime;
		}
		else {
			// Comma and Period override the right stick; with neither held, RStickH scales the
			// turn rate.
			rotAmt = camera_rotate_speed * Time.deltaTime * Input.GetAxis("RStickH");			
		}

		apple_center.transform.Rotate(0, rotAmt, 0);
		apple_center.transform.position = apple.transform.position;
		
		// grow it
		if(apple.transform.localScale.x < apple_max_size) {
			// With the defaults, scale grows from 1 to the 2.0 cap in about 100 seconds; each step
			// also lifts the position by the same amount.
			float a = apple_grow_speed * Time.deltaTime;
			apple.transform.localScale = apple.transform.localScale + new Vector3(a, a, a);
			apple.transform.position = apple.transform.position + new Vector3(0, a, 0);
		}
		apple_center.transform.localScale = apple.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		// these are just for debugging
		if(Input.GetKeyDown(KeyCode.K)) {
			kill_apple();
		}

		// Enemies are updated before the floor check, so a death this frame resets the apple
		// before it moves.
		update_enemy(enemy1);
		update_enemy(enemy2);
		
		check_floor();
		
		move_apple();
		
		update_camera();
	}
}
