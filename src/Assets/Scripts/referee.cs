using UnityEngine;

/// <summary>
/// A referee that skates the track on its own. rb and sc carry the physics, while a separate model
/// loaded in BuildRef follows the body each frame and plays the alternating push animation.
/// </summary>
public class referee : MonoBehaviour
{
	public Rigidbody rb; //rigid body component

	public SphereCollider sc; //collider component

	private Animator animator; //Animator controller variable

	private GameObject body; //game object variable

	private MeshRenderer mr; //mesh renderer variable

	private float auto_thrust; //time since pushing down on the forward button

	private Vector3 dir; //transformation matrix of the propulsion of the body

	private float angle; //the total angle of the character

	private float rad; //Unity's angle unit and Degrees doesn't work well together :(

	private Vector3 force_direction; //multi-variable for direction and power of the propulsion

	private float steer; //variable for the direction and power of movement of the ref body

	private float angle_fix; //unique to the ref, it is a "weight" the ref sort of feels like when going around the track

	private float position_angle; //the arc-number/angle of position on the track

	public float pack_angle; //the arc-number/angle of position on the track

	private float vel; //velocity of the body

	private int steering; //if there is input to the steering, 1 for right, -1 for left

	/// <summary>
	/// Must stay 0 or 1, since it indexes the two-entry thrust_string.
	/// </summary>
	public int thrust_next_side; //"which side", for the visual side-to-side of the thrust after timer is exceeded

	private float thrust_timer; //the timer to for animating the ref


	public bool on_straightaway; //is the ref on the straightaway


	private float straightaway_angle; //angle to keep the ref going... "straight"


	private float dir_position_angle;
	private float position_holder;
	private float tmp_position_angle;

	private float angle_dif;

	/************/
	private Vector3 mass = new Vector3(1f, 1f, 1f); //weight of the ref, ESPECIALLY important
	private float AUTO_THRUST_DELAY = 0.036f; //the delay to propulsion (as distinguished from animation) 
	private float power = 55f; //"forward" movement power
	private float steer_amt = 1f; //amount of the direction movement and "weight" of the ref as it goes around the track
	private float pack_size = 30f; //the amount of distance users' nytro can "see" of the ref

	public string[] thrust_string = { "thrust_r", "thrust_l" }; //alternating animation

	private Vector3 r_dir_rotation = new Vector3(0, 0, 0); //ref's direction variable
	private Vector3 r_steer_rotation = new Vector3(0, 0, 0); //...and steering variable

	/// <summary>
	/// Public, so a value saved in the scene replaces 2.5. Both the straight band and the curve
	/// centers in SetPositionAngle use it.
	/// </summary>
	public float STRAIGHTAWAY_POS = 2.5f; //the amount of distance from the center the ref is denoted as being on the straightaway
	/************/

	// Use this for initialization
	void Start()
	{

	}
	/// <summary>
	/// BuildRef must run before Update reaches body or animator. After RemoveBody, the next Update
	/// fails on body until BuildRef runs again.
	/// </summary>
	public void BuildRef()
	{
		//create the ref
		mr = this.GetComponentInChildren<MeshRenderer>();
		// The prefab's own mesh is hidden; the instantiated body is what shows.
		mr.enabled = false;
		body = Instantiate(Resources.Load("referee"), new Vector3(0.0f, 0.0f, 3f), Quaternion.Euler(new Vector3(0f, 0f, 0f))) as GameObject;
		body.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
		//material renders
		SkinnedMeshRenderer[] body_mr = body.GetComponentsInChildren<SkinnedMeshRenderer>();
		for (int i = 0; i < body_mr.Length; i++)
		{
			body_mr[i].material = new Material(Shader.Find("Mobile/Diffuse"));
			body_mr[i].material.mainTexture = Resources.Load("Texture/referee") as Texture;

			body_mr[i].lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
			body_mr[i].reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
			body_mr[i].receiveShadows = false;
			body_mr[i].motionVectors = false;
		}
		//some collider size
		sc.radius = 0.09f;
		//animation
		animator = body.GetComponent<Animator>();
		animator.runtimeAnimatorController = Resources.Load("ac_referee") as RuntimeAnimatorController;
	}
	public void RemoveBody()
	{
		Destroy(body);
	}
	// Update is called once per frame
	void Update()
	{
		SetAngleFix();
		position_angle = SetPositionAngle();
		SetVelocityNormal();

		thrust_timer += Time.deltaTime;
		if (thrust_timer > 0.35f)
		{
			animator.speed = vel;
			animator.SetTrigger(thrust_string[thrust_next_side]);
			thrust_next_side++;
			if (thrust_next_side > 1) { thrust_next_side = 0; }
			thrust_timer = 0;
		}

		if (!on_straightaway)
		{ 
			if (position_angle - dir_position_angle > 0.001f)
			{
				steering = -1;
				// With mass.z at 1 this adds vel × 0.41 each frame: a vel of 2 adds 0.82.
				steer += steer_amt * (vel * (0.32f + (mass.z * 0.09f)));
			}
		}
		else
        {
			steer = 0;
			steering = 0;
        }

		// With pack_size 30 the second test decides: the ref must trail pack_angle by more than
		// 30. Both are on the 0 to 360 scale, so a pack at 5 and a ref at 350 give a negative gap
		// and no catch-up.
		if (position_angle < pack_angle - (pack_size / 8) && (pack_angle - position_angle) > pack_size)
		{
			auto_thrust += 0.005f;
		}

		// auto_thrust gains a frame's deltaTime until it passes 0.036; then one push fires and it
		// resets. At 60 fps (about 0.0167 a frame) that is a push every fourth frame, or every
		// third when the catch-up adds 0.005 too.
		if (auto_thrust > AUTO_THRUST_DELAY)
		{
			auto_thrust = 0.0f;
			dir = rb.velocity;
			angle = Mathf.Atan2(dir.z, dir.x) * Mathf.Rad2Deg;
			//this creates movement of the ref.
			//with push, pull, requires some "glide" time, and changes direction.
			rad = Mathf.Deg2Rad * (angle + steer + angle_fix);
			// This uses rb.mass, not the mass field. With a mass of 1 each push is 55 / 3, about
			// 18.3, along the velocity heading plus steer and angle_fix in degrees. A ref at rest
			// gives Atan2(0, 0) = 0, so its first push goes along +x.
			force_direction.x = Mathf.Cos(rad) * (power * rb.mass / 3f);
			force_direction.z = Mathf.Sin(rad) * (power * rb.mass / 3f);
		}
		else
		{
			auto_thrust += Time.deltaTime;
			force_direction.x = 0.0f;
			force_direction.z = 0.0f;
		}
		// Steer loses 10% each frame, so how fast it fades depends on frame rate: 10 becomes 9,
		// then 8.1.
		steer *= 0.90f;
		if (steering != 0)
		{
			if (steering > 0) { steer -= steer_amt * (1.1f + (vel * 0.27f)); }

			else if (steering < 0) { steer += steer_amt * (1.1f + (vel * 0.27f)); }
		}
		// Atan2 angles turn from +x toward +z while Unity yaw turns the other way, so the heading
		// is negated, within 0..360, for the model's yaw.
		r_dir_rotation = new Vector3(0.0f, 360f - dir_position_angle, 0f);
		//add the movement to the rigid body of the ref
		rb.AddForce(force_direction.x, force_direction.y, force_direction.z);
		//adjust the body position to the actual position of the ref
		body.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - 0.1f, this.transform.position.z);
		//"steering" the body and animation of the angle of the ref.
		rad = Mathf.Deg2Rad * this.transform.rotation.eulerAngles.y;
		r_steer_rotation.x = (Mathf.Cos(rad) * steer) / 5.0f;
		r_steer_rotation.z = (Mathf.Sin(rad) * steer) / 5.0f;
		body.transform.rotation = Quaternion.Euler(new Vector3((body.transform.rotation.x + r_dir_rotation.x + r_steer_rotation.x), (body.transform.rotation.y + r_dir_rotation.y + r_steer_rotation.y), (body.transform.rotation.z + r_dir_rotation.z + r_steer_rotation.z)));

	}
	private void SetAngleFix()
    {
		// The straight band is strict: x at exactly ±2.5 counts as curve.
		if (this.transform.position.x > -STRAIGHTAWAY_POS && this.transform.position.x < STRAIGHTAWAY_POS)
        {
			on_straightaway = true;

			if (dir_position_angle > straightaway_angle) 
			{
				
			}
			else
            {
				angle_fix = 0;
			}
		}
        else
        {
			on_straightaway = false;
			angle_fix = 0;
		}
	}
    /// <summary>
    /// dir only changes when a push fires, so the heading here is the velocity at the last push.
    /// Negative angles wrap into 0..360: -90 becomes 270.
    /// </summary>
    private float SetPositionAngle()
    {
		//set this to degrees

		dir_position_angle = Mathf.Atan2(dir.z, dir.x) * Mathf.Rad2Deg;
		if (dir_position_angle < 0)
		{
			dir_position_angle = 180 + (180 + dir_position_angle);
		}

		// Curves are measured around centers at x = ±STRAIGHTAWAY_POS, giving one 0..360 angle
		// around the track. x 3.5 with z -1 gives 45, and with z 1 gives 135. At z = 0 the
		// division gives infinity, so the right curve reads 90 and the left 270.
		if (this.transform.position.x > STRAIGHTAWAY_POS)
		{
			position_holder = Mathf.Atan((this.transform.position.x - STRAIGHTAWAY_POS) / this.transform.position.z) * Mathf.Rad2Deg;
			if (this.transform.position.z < 0)
			{
				tmp_position_angle = position_holder * -1;
			}
			else
			{
				tmp_position_angle = 90.0f + (90.0f - position_holder);
			}
		}
		else if (this.transform.position.x < -STRAIGHTAWAY_POS)
		{
			position_holder = Mathf.Atan((this.transform.position.x + STRAIGHTAWAY_POS) / this.transform.position.z) * Mathf.Rad2Deg;
			if (this.transform.position.z < 0)
			{
				tmp_position_angle = 270.0f + (90.0f - position_holder);
			}

			else
			{
				tmp_position_angle = 180 + (position_holder * -1);
			}
		}
        else
        {
			// On the straights the angle is fixed. Along z > 0 it reads 180. Along z < 0 it reads
			// 0 for x ≥ 0 and 360 for x < 0, so the wrap point sits at x = 0 there.
			position_holder = 0;
			if (this.transform.position.x < 0)
			{
				if (this.transform.position.z < 0)
				{
					tmp_position_angle = 270.0f + (90.0f - position_holder);
				}

				else
				{
					tmp_position_angle = 180 + (position_holder * -1);
				}
			}
			else
			{
				if (this.transform.position.z < 0)
				{
					tmp_position_angle = position_holder * -1;
				}
				else
				{
					tmp_position_angle = 90.0f + (90.0f - position_holder);
				}
			}
		}
		angle_dif = tmp_position_angle - dir_position_angle;
		return tmp_position_angle;
	}
    private void SetVelocityNormal()
    {
		// Sum of the x and z magnitudes, not true speed: velocity (3, 4) gives 7, not 5. It sets
		// the animator speed and the steer amounts, so a ref at rest freezes its animation.
		vel = Mathf.Abs(rb.velocity.x) + Mathf.Abs(rb.velocity.z);
    }
}
