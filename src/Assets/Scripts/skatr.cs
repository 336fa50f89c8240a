/*
 * Runs one skater on an oval track, where a straightaway between x = -STRAIGHTAWAY_POS and
 * +STRAIGHTAWAY_POS joins two curves. BuildBody spawns a skinned model together with trigger
 * capsules for the shoulder, the hip and eleven limbs, an optional bat or hinged chain, and a star
 * indicator for the jammer, while the rigidbody rb carries the actual motion. The Set* appearance
 * methods write textures from RDLibrary tables into material arrays that BuildBody caches, and
 * DrawSkater replays them all from the stored style fields. Each physics step, FixedUpdateSkater
 * derives track angles from the position, runs the fall and get-up timers and applies thrust, then
 * moves the model and the shoulder and hip triggers to match. Keyboard input, audio and the follow
 * camera apply only to the non-auto skater, and a locker-room mode replaces racing with idle
 * poses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class skatr : MonoBehaviour
{
	/// <summary>
	/// Sets the defaults that BuildBody and the update loop rely on. Several arrays here are
	/// parallel and must keep matching lengths: audio_grunt with grunt_string, audio_thrust with
	/// audio_clip_string, and special_loaded with special_go.
	/// </summary>
	public skatr()
	{
		// Nine slots, one per path in grunt_string. BuildBody fills each slot from the path at the
		// same index.
		audio_grunt = new AudioClip[9];
		power = 65.5f;
		STRAIGHTAWAY_POS = 2.8f;
		AUTO_THRUST_DELAY = 0.01f;
		stamina = 3f;
		max_stamina = 3f;
		auto = true;
		b_col = new body_collish[3];
		chain = new GameObject[6];
		chain_rb = new Rigidbody[6];
		chain_sc = new SphereCollider[6];
		chain_hj = new HingeJoint[6];
		chain_hj_up = new HingeJoint[6];
		boob = new GameObject[2];
		boob_rb = new Rigidbody[2];
		boob_hj = new HingeJoint[2];
		radius_vector = new Vector3(0f, 0f, 0f);
		sc = new SphereCollider();
		skr_scale = new Vector3(1f, 1f, 1f);
		helmet_color = 1;
		pant_color = 1;
		knee_pad_color = 1;
		// One flag per entry in special_go, with the same index. A 0 flag makes BuildBody destroy
		// that part outside the locker room, and makes SetSpecial hide its renderer.
		special_loaded = new int[11];
		special_go = new int[] { 2, 3, 4, 8, 9, 259, 260, 261, 262, 263, 264 };
		// Five slots, matching the fixed loop of five in Switch_To_Non_Kinematic that clears them
		// on every fall.
		score_angle = new float[5];
		scoring_on = new bool[5];
		winded = 1f;
		// Rail-penalty countdown. It only runs for the non-auto skater, and a new penalty sets it
		// back to 0.5.
		did_rail_collision_penalty_timer = 2f;
		shove = new Vector3(0f, 0f, 0f);
		// Scales Time.deltaTime in the thrust timers and in the camera easing. A value of 1 leaves
		// them unscaled.
		time_fix = 1f;
		locker_room_girl_animate_timer = 0.5f;
		locker_room_girl_rotation = 45;
		grunt_string = new string[] { "Audio/grunt_0", "Audio/grunt_1", "Audio/grunt_2", "Audio/grunt_3", "Audio/grunt_4", "Audio/grunt_5", "Audio/grunt_6", "Audio/grunt_7", "Audio/grunt_8" };
		holder = new Vector3(0f, 0f, 0f);
		skr_steer_rotation = new Vector3(0f, 0f, 0f);
		skr_dir_rotation = new Vector3(0f, 0f, 0f);
		audio_clip_string = new string[] { "Audio/thrust", "Audio/thrust_left", "Audio/thrust_right" };
		audio_thrust = new AudioClip[3];
		in_pack = true;
		camera_outside = 90f;
		kinematic = true;
		fall_force = new Vector3(0f, 0f, 0f);
		do_straightaway_thrust = true;
		// Indexes 0 and 1 are the two side thrusts, and thrust_next_side alternates between them.
		// Index 2 is the crossover, used on curves at or above crossover_vel.
		thrust_string = new string[] { "thrust_r", "thrust_l", "crossover" };
		// Speed threshold. Below 5 the side thrusts are used even on curves, and at 5 or more a
		// curve switches to the crossover.
		crossover_vel = 5;
		me_thrust = true;
		// Starts true so that the first Run_Plus_One call shows the marker and resets its height.
		plus_one_first = true;
		plus_one_holder = new Vector3(0f, 0f, 0f);
	}

	private void Start()
	{
		start_wait_animation_timer = UnityEngine.Random.Range(0, 200) / 100f;
	}

	/// <summary>
	/// Tears down what BuildBody and SetPlusOneMesh created. The controller is detached before the
	/// Animator itself is destroyed.
	/// </summary>
	public void DestroyBody()
	{
		a.runtimeAnimatorController = null;
		Destroy(a);
		Destroy(audio_o);
		Destroy(audios_thrust);
		Destroy(skr_hj);
		// The rigidbody rb survives teardown whenever skr_hj_pulled is set.
		if (!skr_hj_pulled)
		{
			Destroy(rb);
		}
		Destroy(sc);
		for (int index = 0; index < skr_mr.Length; index++)
		{
			Destroy(skr_mr[index]);
		}
		Destroy(skr_rb);
		for (int index = 0; index < body_cc.Length; index++)
		{
			Destroy(body_cc[index]);
			Destroy(body_rb[index]);
		}
		// The arrays are nulled after their elements are destroyed, so a later DestroyBody call
		// skips the loop.
		body_cc = null;
		body_rb = null;
		Destroy(skr);
		Destroy(plus_one);
		Destroy(shoulder);
		Destroy(shoulder_rb);
		Destroy(shoulder_cc);
		Destroy(hip);
		Destroy(hip_rb);
		Destroy(hip_cc);
		if (has_bat)
		{
			Destroy(bat);
		}
		else if (has_chain)
		{
			// Each link is destroyed by hand. Only chain[0] is parented to the limb, so destroying
			// the model would leave links 1 to 5 behind.
			for (int index = 0; index < chain.Length; index++)
			{
				Destroy(chain[index]);
			}
		}
		// The indicator objects exist only for a jammer. The try keeps any exception from them
		// from stopping the camera teardown below.
		try
		{
			Destroy(indicator);
			Destroy(indicator_ref);
		}
		catch
		{
		}
		try
		{
			cam = null;
			Destroy(cam_go);
		}
		catch
		{
		}
	}

	/// <summary>
	/// Builds the physical and visual skater. Before the call, rb, sc, mass, start_vector, team,
	/// team_index, skater_index, skater_number, special_loaded and the style fields must already be
	/// set, because DrawSkater, the collider setup and the weapon choice all read them.
	/// </summary>
	public void BuildBody()
	{
		// Stamina starts full at the value from this skater's table entry.
		max_stamina = RDLibrary.player_stamina[team_index][skater_index];
		stamina = max_stamina;
		// Example: mass (0.4, 0.6, 0.8) gives 1.3 + 0.2 + 0.3 + 0.4 = 2.2.
		size = 1.3f + mass.x / 2f + mass.y / 2f + mass.z / 2f;
		shoulder_radius = mass.z;
		hip_radius = mass.z / 6f;
		// The body mass is the mean of the three mass components, so (0.4, 0.6, 0.8) gives 0.6.
		// This mass later sets throw duration and strength, and scales torso_y.
		rb.mass = (mass.x + mass.y + mass.z) / 3f;
		rb.angularDrag = 0f;
		rb.AddForce(-25f, 0f, 0f);
		// Team 0 takes its strength from body size instead of the table. For example, a mass sum
		// of 1.8 gives 18.
		if (team == 0)
		{
			strength = (mass.x + mass.y + mass.z) * 10f;
		}
		else
		{
			strength = RDLibrary.player_strength[team_index][skater_index];
		}
		print("team_index is " + team_index + " skater_index is " + skater_index);
		skr = Instantiate(Resources.Load("Prefab/skatr"), new Vector3(start_vector.x, start_vector.y, start_vector.z), Quaternion.Euler(new Vector3(0f, 0f, 0f))) as GameObject;
		// Audio sources and clips are created only for the non-auto skater. For auto skaters they
		// stay null, so every sound call must stay behind an !auto or equivalent guard.
		if (!auto)
		{
			audio_o = skr.AddComponent<AudioSource>();
			audios_thrust = skr.AddComponent<AudioSource>();
			for (int index = 0; index < audio_clip_string.Length; index++)
			{
				audio_thrust[index] = Resources.Load(audio_clip_string[index]) as AudioClip;
			}
			for (int index = 0; index < grunt_string.Length; index++)
			{
				audio_grunt[index] = Resources.Load(grunt_string[index]) as AudioClip;
			}
			bat_swoosh = Resources.Load("Audio/batwhoosh") as AudioClip;
			chain_throw = Resources.Load("Audio/chain_throw") as AudioClip;
		}
		// Skater number 0 is the jammer, and only the jammer gets the indicator built below.
		if (skater_number == 0)
		{
			is_jammer = true;
		}
		skr_mr = skr.GetComponentsInChildren<SkinnedMeshRenderer>();
		skr_go = skr.GetComponentsInChildren<Transform>();
		// An angle of π gives dir roughly (-1, 0, 0). SetPositionAngle therefore starts with a
		// heading of about 180 degrees.
		rad = Mathf.PI;
		dir.x = Mathf.Cos(rad) * 1f;
		dir.z = Mathf.Sin(rad) * 1f;
		for (int index = 0; index < skr_mr.Length; index++)
		{
			skr_mr[index].reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
			skr_mr[index].lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
			skr_mr[index].motionVectors = false;
			skr_mr[index].receiveShadows = false;
		}
		skr.isStatic = true;
		// These arrays are edited by SetJersey, SetSkin, SetLegs and the other Set* methods.
		// DrawSkater cannot run until they are filled.
		mat_body = skr_mr[RDLibrary.BODY].materials;
		mat_jersey = skr_mr[RDLibrary.JERSEY].materials;
		mat_pants = skr_mr[RDLibrary.PANTS].materials;
		mat_skirt = skr_mr[RDLibrary.SKIRT].materials;
		mat_skates = skr_mr[RDLibrary.SKATES].materials;
		mat_pads = skr_mr[RDLibrary.PADS].materials;
		// Outside the locker room, each special part whose flag is 0 is destroyed along with all
		// of its descendants, and GetComponentsInChildren also includes the part itself. The
		// locker room keeps every part, so SetSpecial can switch them on later.
		if (!is_locker_room_girl)
		{
			for (int index = 0; index < special_loaded.Length; index++)
			{
				if (special_loaded[index] == 0)
				{
					Transform[] special_parts = skr_go[special_go[index]].GetComponentsInChildren<Transform>();
					for (int p = 0; p < special_parts.Length; p++)
					{
						Destroy(special_parts[p].gameObject);
					}
				}
			}
		}
		// The model's own body stays kinematic while it skates. Switch_To_Non_Kinematic makes it
		// dynamic, so the model can fall under physics.
		skr_rb = skr.AddComponent<Rigidbody>();
		skr_rb.isKinematic = true;
		// Shoulder and hip are separate, unparented trigger capsules with zero mass.
		// FixedUpdateSkater copies a bone's position and rotation onto each of them every step.
		shoulder = new GameObject();
		shoulder.transform.localScale = new Vector3(shoulder_radius, 0.8f, shoulder_radius);
		shoulder_rb = shoulder.AddComponent<Rigidbody>();
		shoulder_rb.isKinematic = true;
		shoulder_rb.name = "shoulder[" + team + "][" + skater_number + "]:b_col";
		shoulder_rb.mass = 0f;
		shoulder_rb.drag = 0f;
		shoulder_rb.angularDrag = 0f;
		shoulder_cc = shoulder.AddComponent<CapsuleCollider>();
		shoulder_cc.name = "shoulder:b_col";
		shoulder_cc.radius = 0.04f;
		shoulder_cc.height = 0.45f;
		shoulder_cc.center = new Vector3(0.05f, 0f, 0f);
		shoulder_cc.direction = 1;
		shoulder_cc.isTrigger = true;
		// The skater's own sphere collider must not register contacts with its own capsules. The
		// same pairing is repeated for every collider added below.
		Physics.IgnoreCollision(shoulder_cc, sc);
		hip = new GameObject();
		hip.transform.localScale = new Vector3(hip_radius, 0.8f, hip_radius);
		hip_rb = hip.AddComponent<Rigidbody>();
		hip_rb.isKinematic = true;
		hip_rb.name = "hip[" + team + "][" + skater_number + "]:b_col";
		hip_rb.mass = 0f;
		hip_rb.drag = 0f;
		hip_rb.angularDrag = 0f;
		hip_cc = hip.AddComponent<CapsuleCollider>();
		hip_cc.name = "hip:b_col";
		hip_cc.radius = 0.35f;
		hip_cc.height = 0.45f;
		hip_cc.center = new Vector3(0f, 0f, 0f);
		hip_cc.isTrigger = true;
		Physics.IgnoreCollision(hip_cc, sc);
		// Element 0 of GetComponentsInChildren is the transform itself, so hip_t and shoulder_t
		// are just these entries of skr_go.
		hip_t = skr_go[143].GetComponentsInChildren<Transform>()[0];
		shoulder_t = skr_go[163].GetComponentsInChildren<Transform>()[0];
		body_cc = new CapsuleCollider[11];
		body_rb = new Rigidbody[11];
		for (int index = 0; index < body_cc.Length; index++)
		{
			// Each capsule goes on the parent of a bone chosen through tables keyed by the team's
			// uniform type and the capsule index.
			Transform[] bones = skr_go[RDLibrary.uniform_collider_part_number[RDLibrary.team_uniform_type[team_index]][index]].GetComponentsInChildren<Transform>();
			GameObject limb = bones[RDLibrary.uniform_collider_transform[index]].parent.gameObject;
			body_cc[index] = limb.AddComponent<CapsuleCollider>();
			body_cc[index].name = RDLibrary.uniform_collider_body_string[index] + "[" + team + "][" + skater_number + "]";
			// Only the limb at capsule index 3 carries a weapon. A weapon value of 1 means a bat,
			// 2 means a chain, and any other value means neither.
			if (index == 3)
			{
				if (RDLibrary.player_weapon[team_index][skater_index] == 1)
				{
					has_bat = true;
					bat = Instantiate(Resources.Load("baseball_bat"), new Vector3(limb.transform.position.x + 0.03f, limb.transform.position.y - 0.02f, limb.transform.position.z + 0.02f), Quaternion.Euler(new Vector3(20f, 0f, -90f))) as GameObject;
					bat.GetComponentInChildren<MeshRenderer>().material = new Material(Shader.Find("Mobile/Diffuse"));
					bat.GetComponentInChildren<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load("Texture/baseball_bat") as Texture);
					bat.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
					bat.transform.SetParent(limb.transform);
					bat_sc = bat.AddComponent<SphereCollider>();
					bat_sc.name = "bat:col";
					bat_sc.radius = 0.05f;
					bat_sc.center = new Vector3(0f, 0.7f, 0f);
					bat_sc.isTrigger = true;
					Physics.IgnoreCollision(bat_sc, sc);
					Physics.IgnoreCollision(bat_sc, shoulder_cc);
					Physics.IgnoreCollision(bat_sc, hip_cc);
					// Slot 2 of b_col holds the weapon's hit reporter, after the shoulder in slot
					// 0 and the hip in slot 1.
					b_col[2] = bat.AddComponent<body_collish>();
					b_col[2].team = team;
					b_col[2].number = skater_number;
				}
				else if (RDLibrary.player_weapon[team_index][skater_index] == 2)
				{
					has_chain = true;
					// The root link is kinematic and parented to the limb, so it moves with the
					// animation. The links below it are dynamic bodies hanging from it.
					chain[0] = Instantiate(Resources.Load("chain_link"), new Vector3(limb.transform.position.x + 0.01f, limb.transform.position.y, limb.transform.position.z), Quaternion.Euler(new Vector3(0f, 0f, 0f))) as GameObject;
					chain[0].transform.localScale = new Vector3(1f, 1f, 1f);
					chain[0].transform.rotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
					chain[0].transform.SetParent(limb.transform);
					chain[0].name = "chain[root]";
					chain[0].GetComponentInChildren<MeshRenderer>().material = new Material(Shader.Find("Mobile/Diffuse"));
					chain[0].GetComponentInChildren<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load("Texture/floor") as Texture);
					chain_rb[0] = chain[0].AddComponent<Rigidbody>();
					chain_rb[0].isKinematic = true;
					chain_hj[0] = chain[0].AddComponent<HingeJoint>();
					// Links 1 to 4 are plain links and link 5, the last, is the spike ball. Link n
					// hangs 0.045·n below the limb, so link 2 sits 0.09 below. The ball sits at
					// 0.03 + 0.03·5 = 0.18 below and 0.03 out in x.
					for (int link = 1; link < chain.Length; link++)
					{
						if (link < chain.Length - 1)
						{
							chain[link] = Instantiate(Resources.Load("chain_link"), new Vector3(limb.transform.position.x + 0.01f, limb.transform.position.y - 0.045f * link, limb.transform.position.z), Quaternion.Euler(new Vector3(0f, 0f, 0f))) as GameObject;
						}
						else
						{
							chain[link] = Instantiate(Resources.Load("spike_ball"), new Vector3(limb.transform.position.x + 0.03f, limb.transform.position.y - 0.03f - 0.03f * link, limb.transform.position.z), Quaternion.Euler(new Vector3(0f, 0f, 0f))) as GameObject;
						}
						chain_rb[link] = chain[link].AddComponent<Rigidbody>();
						chain_hj[link] = chain[link].AddComponent<HingeJoint>();
						chain_rb[link].mass = 100f;
						chain_rb[link].angularDrag = 0.5f;
						// Even links turn 90 degrees about y so that neighbours interlock. With
						// six links, the last index (5) is odd, so only the spike ball reaches the
						// final branch and gets a collider and body_collish. An odd link count
						// would put the ball on an even index and skip that setup.
						if (link % 2 == 0)
						{
							chain[link].transform.rotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
						}
						else if (link < chain.Length - 1)
						{
							chain[link].transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
						}
						else
						{
							chain[link].transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
							chain_sc[link] = chain[link].AddComponent<SphereCollider>();
							chain_sc[link].radius = 0.083f;
							chain_sc[link].name = "chain:col";
							// The spike ball is a trigger in racing, but solid in the locker room.
							if (!is_locker_room_girl)
							{
								chain_sc[link].isTrigger = true;
							}
							Physics.IgnoreCollision(chain_sc[link], sc);
							Physics.IgnoreCollision(chain_sc[link], shoulder_cc);
							Physics.IgnoreCollision(chain_sc[link], hip_cc);
							chain_rb[link].mass = 100f;
							chain_rb[link].angularDrag = 0.5f;
							b_col[2] = chain[link].AddComponent<body_collish>();
							b_col[2].team = team;
							b_col[2].number = skater_number;
						}
						chain[link].name = "chain[" + link + "]";
						chain[link].GetComponentInChildren<MeshRenderer>().material = new Material(Shader.Find("Mobile/Diffuse"));
						chain[link].GetComponentInChildren<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load("Texture/floor") as Texture);
						// Each pass sets the previous joint's axis and hooks the current link to
						// the previous body. The hinge on the last link therefore keeps its
						// default axis.
						chain_hj[link - 1].axis = new Vector3(1f, 1f, 1f);
						chain_hj[link].connectedBody = chain_rb[link - 1];
						chain_hj[link].connectedAnchor = new Vector3(0f, 0.9f, 0f);
					}
				}
			}
			Physics.IgnoreCollision(body_cc[index], sc);
			Physics.IgnoreCollision(body_cc[index], shoulder_cc);
			Physics.IgnoreCollision(body_cc[index], hip_cc);
			// Each capsule ignores every capsule created before it, so all 55 pairs among the
			// eleven are covered exactly once.
			for (int other = index - 1; other > -1; other--)
			{
				Physics.IgnoreCollision(body_cc[index], body_cc[other]);
			}
			body_cc[index].center = RDLibrary.uniform_collider_body_center[RDLibrary.team_uniform_type[team_index]][index];
			// Capsule 5's radius grows with the model's x scale. That scale is still the prefab's
			// value here, because the mass-based scale is applied only afterwards. At scale 1 the
			// radius grows by about 0.00026.
			if (index == 5)
			{
				body_cc[index].radius = RDLibrary.uniform_collider_body_radius[RDLibrary.team_uniform_type[team_index]][index] + skr.transform.localScale.x / 3900f;
			}
			else
			{
				body_cc[index].radius = RDLibrary.uniform_collider_body_radius[RDLibrary.team_uniform_type[team_index]][index];
			}
			body_cc[index].height = RDLibrary.uniform_collider_body_height[RDLibrary.team_uniform_type[team_index]][index];
			body_cc[index].direction = RDLibrary.uniform_collider_body_axis[RDLibrary.team_uniform_type[team_index]][index];
		}
		// Without a weapon, b_col shrinks to two slots, shoulder and hip, so nothing sits in an
		// empty third slot.
		if (!has_bat && !has_chain)
		{
			b_col = new body_collish[2];
		}
		b_col[0] = shoulder.AddComponent<body_collish>();
		b_col[0].team = team;
		b_col[0].number = skater_number;
		b_col[1] = hip.AddComponent<body_collish>();
		b_col[1].team = team;
		b_col[1].number = skater_number;
		// Each axis is the mass component plus 0.1, so mass (0.5, 0.5, 0.5) gives a scale of 0.6.
		skr.transform.localScale = new Vector3(mass.x + 0.1f, mass.y + 0.1f, mass.z + 0.1f);
		// Renderers 4, 5 and 6 are the three hair meshes. Short hair hides all three and stores
		// -1. Each other style keeps one of them visible and stores 0, 1 or 2. DrawSkater's later
		// SetHair call re-reads mat_hair from renderer 4 + hair_style.
		if (RDLibrary.player_hair_style[team_index][skater_index] == RDLibrary.HAIR_STYLE_SHORT)
		{
			skr_mr[4].enabled = false;
			skr_mr[5].enabled = false;
			skr_mr[6].enabled = false;
			hair_style = -1;
		}
		else if (RDLibrary.player_hair_style[team_index][skater_index] == RDLibrary.HAIR_STYLE_PONY)
		{
			skr_mr[5].enabled = false;
			skr_mr[6].enabled = false;
			hair_style = 0;
			mat_hair = skr_mr[hair_style].materials;
		}
		else if (RDLibrary.player_hair_style[team_index][skater_index] == RDLibrary.HAIR_STYLE_LONG)
		{
			skr_mr[4].enabled = false;
			skr_mr[6].enabled = false;
			hair_style = 1;
			mat_hair = skr_mr[hair_style].materials;
		}
		else if (RDLibrary.player_hair_style[team_index][skater_index] == RDLibrary.HAIR_STYLE_PIG)
		{
			skr_mr[4].enabled = false;
			skr_mr[5].enabled = false;
			hair_style = 2;
			mat_hair = skr_mr[hair_style].materials;
		}
		for (int index = 0; index < skr_mr.Length; index++)
		{
			Material[] materials = skr_mr[index].materials;
			for (int m = 0; m < materials.Length; m++)
			{
			}
		}
		// Applies every stored appearance field now that the material arrays exist.
		DrawSkater();
		a = skr.GetComponent<Animator>();
		a.runtimeAnimatorController = Resources.Load("ac_skate") as RuntimeAnimatorController;
		skr.name = team_index + "-" + skater_number;
		rb.name = "ball[" + team + "][" + skater_number + "]";
		// A body mass of 1 leaves torso_y unchanged, and a mass of 1.5 scales it by 0.85.
		torso_y *= 1f - (rb.mass - 1f) * 0.3f;
		// The jammer gets two objects. The first is an invisible reference ball that
		// FixedUpdateSkater pins 0.5 above the body. The second is a visible star with its own
		// rigidbody, frozen in x and z, so it moves only vertically under physics while its x and
		// z are copied from the reference. Its box collider ignores every collider on this skater.
		if (is_jammer)
		{
			indicator_ref = Instantiate(Resources.Load("ball"), new Vector3(skr.transform.position.x, transform.position.y + 0.5f, skr.transform.position.z), Quaternion.Euler(new Vector3(0f, 0f, 0f))) as GameObject;
			indicator_ref.name = "indicator[" + team + "]";
			indicator_ref.GetComponentInChildren<MeshRenderer>().enabled = false;
			indicator = Instantiate(Resources.Load("star"), new Vector3(skr.transform.position.x, transform.position.y + 1.72f, skr.transform.position.z), Quaternion.Euler(new Vector3(0f, 0f, 0f))) as GameObject;
			indicator.isStatic = true;
			indicator_rb = indicator.AddComponent<Rigidbody>();
			indicator_rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
			indicator_rb.mass = 10f;
			indicator_rb.angularDrag = 0f;
			indicator_rb.drag = 0f;
			indicator_rb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
			indicator_bc = indicator.AddComponent<BoxCollider>();
			indicator_bc.center = new Vector3(0f, 0.0012f, 0f);
			indicator_bc.size = new Vector3(0.15f, 0.015f, 0.15f);
			indicator_mr = indicator.GetComponentInChildren<MeshRenderer>();
			indicator_mr.material.mainTexture = Resources.Load(RDLibrary.team_texture_string[team_index][jersey_index]) as Texture;
			Physics.IgnoreCollision(indicator_bc, sc);
			Physics.IgnoreCollision(indicator_bc, shoulder_cc);
			Physics.IgnoreCollision(indicator_bc, hip_cc);
			for (int i = 0; i < body_cc.Length; i++)
			{
				Physics.IgnoreCollision(indicator_bc, body_cc[i]);
			}
			indicator.transform.localScale = new Vector3(2.5f, 2f, 2.5f);
		}
		else
		{
		}
		// Team 0's jammer is the one marked me. Other non-jammers lose me_thrust and wait 0.032
		// instead of 0.01 between auto-thrust forces. The other team's jammer loses me_thrust but
		// keeps the shorter delay.
		if (team == 0 && skater_number == 0)
		{
			me = true;
		}
		else if (skater_number != 0)
		{
			me_thrust = false;
			AUTO_THRUST_DELAY = 0.032f;
		}
		else
		{
			me_thrust = false;
		}
		// Random.Range with int bounds excludes the upper bound. The first idle pose therefore
		// comes after 0.2 to 2.19 seconds, and the base rotation is 25 to 79 degrees.
		locker_room_girl_animate_timer = 0.2f + UnityEngine.Random.Range(0, 200) / 100f;
		locker_room_girl_rotation = 25 + UnityEngine.Random.Range(0, 55);
	}

	private void OptimizeAnimator()
	{
		List<string> exposed_bones = new List<string>();
		FindBonesRequiredToExpose(exposed_bones, skr_go[13]);
		AnimatorUtility.OptimizeTransformHierarchy(skr, exposed_bones.ToArray());
	}

	/// <summary>
	/// Walks the hierarchy depth-first and adds each name before visiting its children. A transform
	/// with no parent adds only its own name, because the recursion is gated on the parent being
	/// non-null.
	/// </summary>
	private static void FindBonesRequiredToExpose(List<string> exposedBones, Transform transform)
	{
		int childCount = transform.childCount;
		exposedBones.Add(transform.name);
		for (int i = 0; i < childCount; i++)
		{
			if (transform.parent != null)
			{
				FindBonesRequiredToExpose(exposedBones, transform.GetChild(i));
			}
		}
	}

	/// <summary>
	/// The call order matters, because several setters write the same body materials. SetJersey
	/// runs first. SetSkin then rewrites the shoulders to skin for the no-sleeve styles, and
	/// SetLegs finishes the thigh textures, applying the jersey and pants overrides at its end.
	/// </summary>
	public void DrawSkater()
	{
		SetJersey(jersey_style, jersey_index, jersey_color, jersey_undershirt, jersey_undershirt_color);
		SetHelmet(helmet_color);
		SetPants(pant_style, pant_color);
		SetKneePads(knee_pad_color);
		SetSkates(skate_color);
		SetSkin(skin_color);
		SetHair(hair_style, hair_color);
		SetLegs(leg_sock_color);
		for (int index = 0; index < special_loaded.Length; index++)
		{
			SetSpecial(index, special_loaded[index]);
		}
	}

	/// <summary>
	/// Stores the five jersey fields, then textures the jersey. Other setters read these fields, so
	/// they must be stored before any texture is chosen.
	/// </summary>
	public void SetJersey(int js, int ji, int jc, int ju, int juc)
	{
		jersey_style = js;
		jersey_index = ji;
		jersey_color = jc;
		jersey_undershirt = ju;
		jersey_undershirt_color = juc;
		mat_jersey[RDLibrary.JERSEY_JERSEY].mainTexture = Resources.Load(RDLibrary.team_texture_string[team_index][jersey_index]) as Texture;
		mat_jersey[RDLibrary.JERSEY_JERSEY].SetTexture("_BumpMap", Resources.Load("Texture/jersey_normalmap") as Texture);
		// Sleeved styles cover the shoulders in jersey_color, and the undershirt texture comes
		// from jersey_undershirt_color. All other styles start the shoulders at skin, and the
		// block below may change that.
		if (jersey_style == RDLibrary.JERSEY_STYLE_LONG_SLEEVE || jersey_style == RDLibrary.JERSEY_STYLE_SHIRT_SLEEVE)
		{
			mat_jersey[RDLibrary.JERSEY_SKIN].mainTexture = Resources.Load(RDLibrary.team_texture_string[team_index][jersey_undershirt_color]) as Texture;
			mat_body[RDLibrary.BODY_SHOULDERS].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][jersey_color]) as Texture;
		}
		else
		{
			mat_body[RDLibrary.BODY_SHOULDERS].mainTexture = Resources.Load(RDLibrary.skin_color[skin_color]) as Texture;
		}
		if (jersey_style == RDLibrary.JERSEY_STYLE_LONG_NO_SLEEVE || jersey_style == RDLibrary.JERSEY_STYLE_SHIRT_NO_SLEEVE)
		{
			// For the no-sleeve styles, an undershirt value of 1 colours both the undershirt and
			// the shoulders. Any other value shows skin in both places.
			if (jersey_undershirt == 1)
			{
				mat_jersey[RDLibrary.JERSEY_SKIN].mainTexture = Resources.Load(RDLibrary.team_texture_string[team_index][jersey_undershirt_color]) as Texture;
				mat_body[RDLibrary.BODY_SHOULDERS].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][jersey_undershirt_color]) as Texture;
			}
			else
			{
				mat_jersey[RDLibrary.JERSEY_SKIN].mainTexture = Resources.Load(RDLibrary.skin_color[skin_color]) as Texture;
				mat_body[RDLibrary.BODY_SHOULDERS].mainTexture = Resources.Load(RDLibrary.skin_color[skin_color]) as Texture;
			}
		}
		// Only the two long styles show the skirt, and they tint the upper thigh with
		// jersey_color.
		if (jersey_style == RDLibrary.JERSEY_STYLE_LONG_NO_SLEEVE || jersey_style == RDLibrary.JERSEY_STYLE_LONG_SLEEVE)
		{
			skr_mr[RDLibrary.SKIRT].enabled = true;
			mat_skirt[0].mainTexture = Resources.Load(RDLibrary.team_texture_string[team_index][jersey_color]) as Texture;
			mat_body[RDLibrary.BODY_UPPER_THIGH].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][jersey_color]) as Texture;
		}
		else
		{
			skr_mr[RDLibrary.SKIRT].enabled = false;
		}
	}

	public void SetHelmet(int hc)
	{
		helmet_color = hc;
		mat_body[RDLibrary.BODY_HELMET].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][helmet_color]) as Texture;
	}

	/// <summary>
	/// Long jerseys and long pants both cover the upper thigh with pant_color. Otherwise SetLegs
	/// works out the leg textures, and it applies the same jersey and pants overrides at its end.
	/// </summary>
	public void SetPants(int ps, int pc)
	{
		pant_style = ps;
		pant_color = pc;
		mat_pants[RDLibrary.PANTS_PANTS].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][pant_color]) as Texture;
		if (jersey_style == RDLibrary.JERSEY_STYLE_LONG_NO_SLEEVE || jersey_style == RDLibrary.JERSEY_STYLE_LONG_SLEEVE || pant_style == RDLibrary.PANT_STYLE_LONG)
		{
			mat_body[RDLibrary.BODY_UPPER_THIGH].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][pant_color]) as Texture;
		}
		else
		{
			SetLegs(leg_sock_color);
		}
	}

	public void SetKneePads(int kpc)
	{
		knee_pad_color = kpc;
		mat_body[RDLibrary.BODY_KNEE].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][knee_pad_color]) as Texture;
	}

	/// <summary>
	/// The pads material is indexed with the same constant as the skates. The skates use the team
	/// texture table and the pads use the team colour table.
	/// </summary>
	public void SetSkates(int sc)
	{
		skate_color = sc;
		mat_skates[RDLibrary.SKATE_SKATES].mainTexture = Resources.Load(RDLibrary.team_texture_string[team_index][skate_color]) as Texture;
		mat_pads[RDLibrary.SKATE_SKATES].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][skate_color]) as Texture;
	}

	/// <summary>
	/// The shoulders follow skin colour only for the no-sleeve styles. For these, the undershirt
	/// slot also follows skin when jersey_undershirt is 0. The arms and face follow skin colour in
	/// every case.
	/// </summary>
	public void SetSkin(int sk)
	{
		skin_color = sk;
		if (jersey_style == RDLibrary.JERSEY_STYLE_SHIRT_NO_SLEEVE || jersey_style == RDLibrary.JERSEY_STYLE_LONG_NO_SLEEVE)
		{
			mat_body[RDLibrary.BODY_SHOULDERS].mainTexture = Resources.Load(RDLibrary.skin_color[skin_color]) as Texture;
			if (jersey_undershirt == 0)
			{
				mat_jersey[RDLibrary.JERSEY_SKIN].mainTexture = Resources.Load(RDLibrary.skin_color[skin_color]) as Texture;
			}
		}
		mat_body[RDLibrary.BODY_ARMS].mainTexture = Resources.Load(RDLibrary.skin_color[skin_color]) as Texture;
		mat_body[RDLibrary.BODY_FACE].mainTexture = Resources.Load(RDLibrary.face[skin_color]) as Texture;
	}

	/// <summary>
	/// A hair style of 0, 1 or 2 shows renderer 4 + hs, textured by hair_color. Any other value,
	/// such as the -1 used for short hair, hides all three renderers and leaves mat_hair as it was.
	/// </summary>
	public void SetHair(int hs, int hc)
	{
		hair_style = hs;
		hair_color = hc;
		for (int index = 0; index < 3; index++)
		{
			if (hair_style != index)
			{
				skr_mr[index + 4].enabled = false;
			}
			else
			{
				skr_mr[index + 4].enabled = true;
				mat_hair = skr_mr[index + 4].materials;
				mat_hair[0].mainTexture = Resources.Load(RDLibrary.hair_string[hair_color]) as Texture;
			}
		}
	}

	/// <summary>
	/// leg_sock_color covers two ranges. Values below sock_string.Length pick a sock texture
	/// directly. Larger values index team colours after subtracting that length, so with six sock
	/// textures a colour of 8 uses team colour 2. A value past both tables assigns nothing and
	/// keeps the previous texture.
	/// </summary>
	public void SetLegs(int lsc)
	{
		leg_sock_color = lsc;
		if (leg_style == RDLibrary.LEGS_STYLE_BARE)
		{
			mat_body[RDLibrary.BODY_SHIN].mainTexture = Resources.Load(RDLibrary.skin_color[skin_color]) as Texture;
			mat_body[RDLibrary.BODY_LOWER_THIGH].mainTexture = Resources.Load(RDLibrary.skin_color[skin_color]) as Texture;
			mat_body[RDLibrary.BODY_UPPER_THIGH].mainTexture = Resources.Load(RDLibrary.skin_color[skin_color]) as Texture;
		}
		else if (leg_style == RDLibrary.LEGS_STYLE_SOCKS)
		{
			if (leg_sock_color > RDLibrary.sock_string.Length - 1)
			{
				if (leg_sock_color - RDLibrary.sock_string.Length < RDLibrary.team_texture_color_string[team_index].Length)
				{
					mat_body[RDLibrary.BODY_SHIN].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][leg_sock_color - RDLibrary.sock_string.Length]) as Texture;
				}
			}
			else
			{
				mat_body[RDLibrary.BODY_SHIN].mainTexture = Resources.Load(RDLibrary.sock_string[leg_sock_color]) as Texture;
			}
			mat_body[RDLibrary.BODY_LOWER_THIGH].mainTexture = Resources.Load(RDLibrary.skin_color[skin_color]) as Texture;
			mat_body[RDLibrary.BODY_UPPER_THIGH].mainTexture = Resources.Load(RDLibrary.skin_color[skin_color]) as Texture;
		}
		else if (leg_style == RDLibrary.LEGS_STYLE_STOCKING)
		{
			if (leg_sock_color > RDLibrary.sock_string.Length - 1)
			{
				if (leg_sock_color - RDLibrary.sock_string.Length < RDLibrary.team_texture_color_string[team_index].Length)
				{
					mat_body[RDLibrary.BODY_SHIN].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][leg_sock_color - RDLibrary.sock_string.Length]) as Texture;
					mat_body[RDLibrary.BODY_LOWER_THIGH].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][leg_sock_color - RDLibrary.sock_string.Length]) as Texture;
				}
			}
			else
			{
				mat_body[RDLibrary.BODY_SHIN].mainTexture = Resources.Load(RDLibrary.sock_string[leg_sock_color]) as Texture;
				mat_body[RDLibrary.BODY_LOWER_THIGH].mainTexture = Resources.Load(RDLibrary.sock_string[leg_sock_color]) as Texture;
			}
			mat_body[RDLibrary.BODY_UPPER_THIGH].mainTexture = Resources.Load(RDLibrary.skin_color[skin_color]) as Texture;
		}
		else if (leg_style == RDLibrary.LEGS_STYLE_STOCKING_FULL)
		{
			if (leg_sock_color > RDLibrary.sock_string.Length - 1)
			{
				if (leg_sock_color - RDLibrary.sock_string.Length < RDLibrary.team_texture_color_string[team_index].Length)
				{
					mat_body[RDLibrary.BODY_SHIN].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][leg_sock_color - RDLibrary.sock_string.Length]) as Texture;
					mat_body[RDLibrary.BODY_LOWER_THIGH].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][leg_sock_color - RDLibrary.sock_string.Length]) as Texture;
					mat_body[RDLibrary.BODY_UPPER_THIGH].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][leg_sock_color - RDLibrary.sock_string.Length]) as Texture;
				}
			}
			else
			{
				mat_body[RDLibrary.BODY_SHIN].mainTexture = Resources.Load(RDLibrary.sock_string[leg_sock_color]) as Texture;
				mat_body[RDLibrary.BODY_LOWER_THIGH].mainTexture = Resources.Load(RDLibrary.sock_string[leg_sock_color]) as Texture;
				mat_body[RDLibrary.BODY_UPPER_THIGH].mainTexture = Resources.Load(RDLibrary.sock_string[leg_sock_color]) as Texture;
			}
		}
		else if (leg_style == RDLibrary.LEGS_STYLE_FISHNET_FULL)
		{
			mat_body[RDLibrary.BODY_SHIN].mainTexture = Resources.Load(RDLibrary.fishnet_skin_color[skin_color]) as Texture;
			mat_body[RDLibrary.BODY_LOWER_THIGH].mainTexture = Resources.Load(RDLibrary.fishnet_skin_color[skin_color]) as Texture;
			mat_body[RDLibrary.BODY_UPPER_THIGH].mainTexture = Resources.Load(RDLibrary.fishnet_skin_color[skin_color]) as Texture;
		}
		else if (leg_style == RDLibrary.LEGS_STYLE_FISHNET_SOCKS)
		{
			if (leg_sock_color > RDLibrary.sock_string.Length - 1)
			{
				if (leg_sock_color - RDLibrary.sock_string.Length < RDLibrary.team_texture_color_string[team_index].Length)
				{
					mat_body[RDLibrary.BODY_SHIN].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][leg_sock_color - RDLibrary.sock_string.Length]) as Texture;
				}
			}
			else
			{
				mat_body[RDLibrary.BODY_SHIN].mainTexture = Resources.Load(RDLibrary.sock_string[leg_sock_color]) as Texture;
			}
			mat_body[RDLibrary.BODY_LOWER_THIGH].mainTexture = Resources.Load(RDLibrary.fishnet_skin_color[skin_color]) as Texture;
			mat_body[RDLibrary.BODY_UPPER_THIGH].mainTexture = Resources.Load(RDLibrary.fishnet_skin_color[skin_color]) as Texture;
		}
		else if (leg_style == RDLibrary.LEGS_STYLE_FISHNET_STOCKING)
		{
			if (leg_sock_color > RDLibrary.sock_string.Length - 1)
			{
				if (leg_sock_color - RDLibrary.sock_string.Length < RDLibrary.team_texture_color_string[team_index].Length)
				{
					mat_body[RDLibrary.BODY_SHIN].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][leg_sock_color - RDLibrary.sock_string.Length]) as Texture;
					mat_body[RDLibrary.BODY_LOWER_THIGH].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][leg_sock_color - RDLibrary.sock_string.Length]) as Texture;
				}
			}
			else
			{
				mat_body[RDLibrary.BODY_SHIN].mainTexture = Resources.Load(RDLibrary.sock_string[leg_sock_color]) as Texture;
				mat_body[RDLibrary.BODY_LOWER_THIGH].mainTexture = Resources.Load(RDLibrary.sock_string[leg_sock_color]) as Texture;
			}
			mat_body[RDLibrary.BODY_UPPER_THIGH].mainTexture = Resources.Load(RDLibrary.fishnet_skin_color[skin_color]) as Texture;
		}
		// These overrides run after every leg style. When a long jersey and long pants are both
		// present, the pants run last and win.
		if (jersey_style == RDLibrary.JERSEY_STYLE_LONG_NO_SLEEVE || jersey_style == RDLibrary.JERSEY_STYLE_LONG_SLEEVE)
		{
			mat_body[RDLibrary.BODY_UPPER_THIGH].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][jersey_color]) as Texture;
		}
		if (pant_style == RDLibrary.PANT_STYLE_LONG)
		{
			mat_body[RDLibrary.BODY_UPPER_THIGH].mainTexture = Resources.Load(RDLibrary.team_texture_color_string[team_index][pant_color]) as Texture;
		}
	}

	/// <summary>
	/// Creates the plus_one marker, hidden and parented to the model, and textures it from team
	/// texture entry [n][o]. This must run before Switch_To_Non_Kinematic or Run_Plus_One, because
	/// both of them use plus_one.
	/// </summary>
	public void SetPlusOneMesh(int n, int o)
	{
		plus_one = Instantiate(Resources.Load("plus_one"), new Vector3(0f, 0f, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f))) as GameObject;
		plus_one.isStatic = true;
		plus_one.transform.SetParent(skr.transform);
		plus_one.SetActive(false);
		mr = plus_one.GetComponentInChildren<MeshRenderer>();
		mr.material.mainTexture = Resources.Load(RDLibrary.team_texture_string[n][o]) as Texture;
	}

	public void AddCamera()
	{
		// The camera object that CameraFollow moves each physics step. Until it exists,
		// CameraMove's exception is caught in FixedUpdate and "fail" is printed.
		cam_go = new GameObject();
		cam_go.name = "follow_camera";
		cam = cam_go.AddComponent<Camera>();
		cam = new Camera();
		// The camera angle starts at the skater's current track angle.
		cam_angle = position_angle;
	}

	/// <summary>
	/// The straightaway is the band where |x| &lt; STRAIGHTAWAY_POS. On it, radius_vector.x follows
	/// the skater's x. On a curve it is clamped to ±STRAIGHTAWAY_POS, the x of that curve's centre,
	/// and angle_fix returns to 0.
	/// </summary>
	private void SetAngleFix()
	{
		if (transform.position.x > -STRAIGHTAWAY_POS && transform.position.x < STRAIGHTAWAY_POS)
		{
			on_straightaway = true;
			if (auto || (steering == 0 && RDLibrary.venue_banked[venue_index]))
			{
				if (ball_col.on_track && dir_position_angle > straightaway_angle)
				{
					if (!ball_col.on_rail)
					{
					}
				}
				else
				{
					angle_fix = 0f;
				}
			}
			radius_vector.x = transform.position.x;
		}
		else
		{
			if (transform.position.x > 0f)
			{
				radius_vector.x = STRAIGHTAWAY_POS;
			}
			else
			{
				radius_vector.x = -STRAIGHTAWAY_POS;
			}
			on_straightaway = false;
			angle_fix = 0f;
		}
	}

	/// <summary>
	/// A flag of 0 hides the mapped renderer and records 0, and any other value shows it and
	/// records 1. The two team-only renderers depend only on team_index and are set again on every
	/// call.
	/// </summary>
	public void SetSpecial(int sp, int s)
	{
		if (s == 0)
		{
			skr_mr[RDLibrary.SPECIAL_MR_MAP[sp]].enabled = false;
			special_loaded[sp] = 0;
		}
		else
		{
			skr_mr[RDLibrary.SPECIAL_MR_MAP[sp]].enabled = true;
			special_loaded[sp] = 1;
		}
		if (team_index == 4)
		{
			skr_mr[RDLibrary.FACEPAINT].enabled = true;
		}
		else
		{
			skr_mr[RDLibrary.FACEPAINT].enabled = false;
		}
		if (team_index == 10)
		{
			skr_mr[20].enabled = true;
		}
		else
		{
			skr_mr[20].enabled = false;
		}
	}

	/// <summary>
	/// Returns the skater's track angle and also updates the heading and the lap angle. The heading
	/// in dir is mapped into 0 to 360, so -90 becomes 270. On a curve, the angle is measured from
	/// that curve's centre (±STRAIGHTAWAY_POS, 0). On the straightaway the result is 0 for negative
	/// z and 180 otherwise.
	/// </summary>
	public float SetPositionAngle()
	{
		dir_position_angle = Mathf.Atan2(dir.z, dir.x) * Mathf.Rad2Deg;
		if (dir_position_angle < 0f)
		{
			dir_position_angle = 180f + (180f + dir_position_angle);
		}
		if (transform.position.x > STRAIGHTAWAY_POS)
		{
			// scoring_angle is measured from the track centre (0, 0), giving a continuous lap
			// angle. The track angle uses the curve centre instead. When z is 0, the division
			// gives an infinite ratio and atan returns ±90, and 0/0 gives NaN.
			scoring_position_holder = Mathf.Atan(transform.position.x / transform.position.z) * Mathf.Rad2Deg;
			position_holder = Mathf.Atan((transform.position.x - STRAIGHTAWAY_POS) / transform.position.z) * Mathf.Rad2Deg;
			// Right curve. Example: x 3.8 and z -1 gives atan(1 / -1) = -45, so the track angle is
			// 45. With z +1, atan(1) = 45 gives 90 + 45 = 135.
			if (transform.position.z < 0f)
			{
				scoring_angle = -1f * scoring_position_holder;
				tmp_position_angle = -1f * position_holder;
			}
			else
			{
				scoring_angle = 90f + (90f - scoring_position_holder);
				tmp_position_angle = 90f + (90f - position_holder);
			}
		}
		else if (transform.position.x < -STRAIGHTAWAY_POS)
		{
			scoring_position_holder = Mathf.Atan(transform.position.x / transform.position.z) * Mathf.Rad2Deg;
			position_holder = Mathf.Atan((transform.position.x + STRAIGHTAWAY_POS) / transform.position.z) * Mathf.Rad2Deg;
			// Left curve. Example: x -3.8 and z -1 gives atan(-1 / -1) = 45, so the track angle is
			// 270 + 45 = 315. With z +1, atan(-1) = -45 gives 180 + 45 = 225.
			if (transform.position.z < 0f)
			{
				scoring_angle = 270f + (90f - scoring_position_holder);
				tmp_position_angle = 270f + (90f - position_holder);
			}
			else
			{
				scoring_angle = 180f + scoring_position_holder * -1f;
				tmp_position_angle = 180f + position_holder * -1f;
			}
		}
		else
		{
			position_holder = Mathf.Atan(transform.position.x / transform.position.z) * Mathf.Rad2Deg;
			if (transform.position.x < 0f)
			{
				if (transform.position.z < 0f)
				{
					scoring_angle = 270f + (90f - position_holder);
					tmp_position_angle = 0f;
				}
				else
				{
					scoring_angle = 180f + position_holder * -1f;
					tmp_position_angle = 180f;
				}
			}
			else if (transform.position.z < 0f)
			{
				scoring_angle = -1f * position_holder;
				tmp_position_angle = 0f;
			}
			else
			{
				scoring_angle = 90f + (90f - position_holder);
				tmp_position_angle = 180f;
			}
		}
		// Positive when the track angle is ahead of the heading, and negative when it is behind.
		angle_dif = tmp_position_angle - dir_position_angle;
		return tmp_position_angle;
	}

	/// <summary>
	/// Applies the same track-angle mapping to any position, without touching scoring_angle or the
	/// heading. It overwrites the shared position_holder and scoring_position_holder fields as a
	/// side effect.
	/// </summary>
	public float SetAngle(Vector3 pos)
	{
		if (pos.x > STRAIGHTAWAY_POS)
		{
			scoring_position_holder = Mathf.Atan(pos.x / pos.z) * Mathf.Rad2Deg;
			position_holder = Mathf.Atan((pos.x - STRAIGHTAWAY_POS) / pos.z) * Mathf.Rad2Deg;
			if (pos.z < 0f)
			{
				tmp_angle = -1f * position_holder;
			}
			else
			{
				tmp_angle = 90f + (90f - position_holder);
			}
		}
		else if (pos.x < -STRAIGHTAWAY_POS)
		{
			scoring_position_holder = Mathf.Atan(pos.x / pos.z) * Mathf.Rad2Deg;
			position_holder = Mathf.Atan((pos.x + STRAIGHTAWAY_POS) / pos.z) * Mathf.Rad2Deg;
			if (pos.z < 0f)
			{
				tmp_angle = 270f + (90f - position_holder);
			}
			else
			{
				tmp_angle = 180f + position_holder * -1f;
			}
		}
		else
		{
			position_holder = Mathf.Atan(pos.x / pos.z) * Mathf.Rad2Deg;
			if (pos.x < 0f)
			{
				if (pos.z < 0f)
				{
					tmp_angle = 0f;
				}
				else
				{
					tmp_angle = 180f;
				}
			}
			else if (pos.z < 0f)
			{
				tmp_angle = 0f;
			}
			else
			{
				tmp_angle = 180f;
			}
		}
		return tmp_angle;
	}

	/// <summary>
	/// Reads the keyboard only for the non-auto skater, then runs either the racing branch or the
	/// locker-room branch.
	/// </summary>
	private void Update()
	{
		if (!auto)
		{
			DoKeyStroke();
		}
		if (!is_locker_room_girl)
		{
			UpdateSkater();
		}
		else
		{
			UpdateLockerRoom();
		}
	}

	private void UpdateLockerRoom()
	{
	}

	/// <summary>
	/// The ball collider raises a flag on impact. Clearing it here means the grunt plays once per
	/// impact. The random index runs from 0 to 8, because the upper bound is excluded.
	/// </summary>
	private void UpdateSkater()
	{
		if (!auto && ball_col.collided_triggered)
		{
			transform.rotation = Quaternion.Euler(new Vector3(0f, position_angle, 0f));
			ball_col.collided_triggered = false;
			audios_thrust.PlayOneShot(audio_grunt[UnityEngine.Random.Range(0, audio_grunt.Length)]);
		}
	}

	private void FixedUpdate()
	{
		if (!is_locker_room_girl)
		{
			FixedUpdateSkater();
		}
		else
		{
			FixedUpdateLockerRoom();
		}
		// Only the non-auto skater drives the camera. Any exception is caught and printed, so the
		// physics step itself keeps running.
		if (!auto)
		{
			try
			{
				CameraMove();
			}
			catch
			{
				print("fail");
			}
		}
	}

	/// <summary>
	/// Turns the model to its base rotation plus the mod rotation, then runs the idle-pose timer
	/// and the random blinking.
	/// </summary>
	private void FixedUpdateLockerRoom()
	{
		skr.transform.rotation = Quaternion.Euler(new Vector3(0f, locker_room_girl_rotation + locker_room_mod_mode_rotation, 0f));
		locker_room_girl_animate_timer -= Time.deltaTime;
		if (locker_room_girl_animate_timer < 0f)
		{
			// While winded, the timer is not reset, so the winded trigger is set again on every
			// step.
			if (winded < 0.02f)
			{
				a.SetTrigger("winded");
			}
			else
			{
				// Pose 0 lasts 3 seconds and pose 1 lasts 4. The gesture (2), shoulder (3) and
				// no-change (4) choices keep the random 3 to 4.99 second wait.
				int pose = UnityEngine.Random.Range(0, 5);
				locker_room_girl_animate_timer = 3f + UnityEngine.Random.Range(0, 200) / 100f;
				if (pose == 0)
				{
					a.SetTrigger("pose_0");
					locker_room_girl_animate_timer = 3f;
				}
				else if (pose == 1)
				{
					a.SetTrigger("pose_1");
					locker_room_girl_animate_timer = 4f;
				}
				else if (pose == 2)
				{
					a.SetTrigger("gesture");
				}
				else if (pose == 3)
				{
					a.SetTrigger("shoulder_r");
				}
			}
		}
		// Each step, an open eye has a 1-in-100 chance to close, which swaps the eye texture for
		// skin. Otherwise there is a 1-in-10 chance to restore the open-eye texture.
		if (!blinked && UnityEngine.Random.Range(0, 100) == 0)
		{
			blinked = true;
			mat_body[RDLibrary.BODY_EYE].mainTexture = Resources.Load(RDLibrary.skin_color[skin_color]) as Texture;
		}
		else if (UnityEngine.Random.Range(0, 10) == 0)
		{
			blinked = false;
			mat_body[RDLibrary.BODY_EYE].mainTexture = Resources.Load("Texture/eye") as Texture;
		}
	}

	/// <summary>
	/// The rotation uses last step's position_angle before it is recomputed. position_angle_last
	/// likewise keeps last step's scoring_angle.
	/// </summary>
	private void FixedUpdateSkater()
	{
		transform.rotation = Quaternion.Euler(new Vector3(0f, position_angle, 0f));
		position_angle_last = scoring_angle;
		position_angle = SetPositionAngle();
		// A track angle of exactly 360 counts as 0 for straightaway_angle.
		if (position_angle == 360f)
		{
			straightaway_angle = 0f;
		}
		else
		{
			straightaway_angle = position_angle;
		}
		vel = rb.velocity.magnitude;
		// Fall phase 1 starts in Switch_To_Non_Kinematic. Drag grows by 0.2 per step, so 50 steps
		// add 10. When it ends, get-up starts and the stamina cap is multiplied by winded, so
		// winded 0.7 turns a cap of 3 into 2.1.
		if (fall_down_timer > 0f)
		{
			fall_down_timer -= Time.deltaTime;
			if (fall_down_timer <= 0f)
			{
				rb.isKinematic = true;
				get_up_timer = 1f;
				max_stamina *= winded;
				stamina = max_stamina;
				fall_down_timer = 0f;
			}
			rb.drag += 0.2f;
		}
		// Phase 2 holds the body still with huge drag and picks a random trigger each step, at
		// speed 4 to 9. When it expires, the second Switch_To_Non_Kinematic call starts the get-up
		// animation and the 2.5 second got_up timer.
		if (get_up_timer > 0f)
		{
			rb.drag = 10000f;
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				a.speed = UnityEngine.Random.Range(4, 10);
				a.SetTrigger("crossover");
			}
			else
			{
				a.speed = UnityEngine.Random.Range(4, 10);
				a.SetTrigger("pose_0");
			}
			get_up_timer -= Time.deltaTime;
			if (get_up_timer <= 0f)
			{
				Switch_To_Non_Kinematic();
				get_up_timer = 0f;
			}
		}
		// Phase 3 ends the fall. It restores the body at the height where the fall began, under
		// the model, and sends it along its track angle at speed 3. It also re-enables the sphere
		// collider and shows the indicator again.
		if (got_up_timer > 0f)
		{
			got_up_timer -= Time.deltaTime;
			if (got_up_timer <= 0f)
			{
				is_down = false;
				skr_rb.isKinematic = true;
				transform.position = new Vector3(skr.transform.position.x, y_position_when_fell_down, skr.transform.position.z);
				transform.rotation = Quaternion.Euler(new Vector3(0f, position_angle, 0f));
				if (is_jammer)
				{
					indicator_mr.enabled = true;
				}
				rad = Mathf.Deg2Rad * position_angle;
				rb.velocity = new Vector3(Mathf.Cos(rad) * 3f, 0f, Mathf.Sin(rad) * 3f);
				rb.isKinematic = false;
				sc.enabled = true;
				got_up_timer = 0f;
			}
		}
		SetAngleFix();
		// Both steer values decay by 10% per step, so steering fades out once input stops.
		steer *= 0.9f;
		auto_steer *= 0.9f;
		// The steering rate grows with speed. Below 6 it is 0.005, then it jumps to 0.01 at speed
		// 6. Speed 9 gives 0.01 + 3 × 0.001 = 0.013, and from 12 upward it stays at 0.016.
		if (vel < 6f)
		{
			steer_amt_speed_bonus = 0.005f;
		}
		else if (vel < 12f)
		{
			steer_amt_speed_bonus = 0.01f + (vel - 6f) * 0.001f;
		}
		else
		{
			steer_amt_speed_bonus = 0.016f;
		}
		if (!auto && steering != 0)
		{
			// Right (positive steering) lowers steer, and left raises it.
			if (steering > 0)
			{
				steer -= steer_amt * (RDLibrary.venue_steer_rate[venue_index] + steer_amt_speed_bonus);
			}
			else if (steering < 0)
			{
				steer += steer_amt * (RDLibrary.venue_steer_rate[venue_index] + steer_amt_speed_bonus);
			}
		}
		if (!auto)
		{
			did_rail_collision_penalty_timer -= Time.deltaTime;
			// The first step touching the rail costs 25% of stamina and arms a 0.5 second timer.
			// While still on the rail, the flag clears when that timer runs out, so the next step
			// charges again. Continuous contact therefore costs 25% about every half second.
			if (ball_col.on_rail)
			{
				if (!did_rail_collision_penalty)
				{
					did_rail_collision_penalty = true;
					stamina *= 0.75f;
					did_rail_collision_penalty_timer = 0.5f;
				}
				else if (did_rail_collision_penalty_timer <= 0f)
				{
					did_rail_collision_penalty = false;
				}
			}
			else if (did_rail_collision_penalty && did_rail_collision_penalty_timer <= 0f)
			{
				did_rail_collision_penalty = false;
			}
		}
		if (!is_down && round_started)
		{
			// thrust_timer is shared with the me_thrust block below. After 0.35 scaled seconds, an
			// auto skater plays its thrust animation, and then the flag clears.
			if (thrust)
			{
				thrust_timer += Time.deltaTime * time_fix;
				if (thrust_timer > 0.35f)
				{
					if (auto)
					{
						if (winded < 0.02f)
						{
							a.SetTrigger("winded");
						}
						else
						{
							a.speed = rb.velocity.magnitude / 2f;
							if (on_straightaway || rb.velocity.magnitude < crossover_vel)
							{
								if (winded < 0.02f)
								{
									a.SetTrigger("winded");
								}
								else
								{
									a.ResetTrigger("winded");
									a.SetTrigger(thrust_string[thrust_next_side]);
								}
							}
							else if (winded < 0.02f)
							{
								a.SetTrigger("winded");
							}
							else
							{
								a.SetTrigger(thrust_string[2]);
							}
							thrust_next_side++;
							if (thrust_next_side > 1)
							{
								thrust_next_side = 0;
							}
						}
					}
					thrust = false;
					thrust_timer = 0f;
				}
			}
			// Every 0.2 seconds, plays a thrust sound and sets the stroke animation at speed/2. A
			// crossover sets the timer to -4, so the next stroke waits about 4.2 seconds.
			if (me_thrust && !round_over)
			{
				thrust_timer += Time.deltaTime;
				if (thrust_timer > 0.2f)
				{
					thrust_timer = 0f;
					audios_thrust.pitch = 1f;
					audios_thrust.volume = 0.5f;
					audios_thrust.PlayOneShot(audio_thrust[UnityEngine.Random.Range(0, audio_thrust.Length)]);
					a.speed = rb.velocity.magnitude / 2f;
					if (on_straightaway || rb.velocity.magnitude < crossover_vel)
					{
						if (winded < 0.02f)
						{
							a.SetTrigger("winded");
						}
						else
						{
							a.SetTrigger(thrust_string[thrust_next_side]);
						}
					}
					else if (winded < 0.02f)
					{
						a.SetTrigger("winded");
					}
					else
					{
						a.speed = rb.velocity.magnitude / 2f;
						a.SetTrigger(thrust_string[2]);
						thrust_timer = -4f;
					}
					thrust_next_side++;
					if (thrust_next_side > 1)
					{
						thrust_next_side = 0;
					}
				}
				else
				{
				}
			}
			else
			{
			}
			// The force fires once auto_thrust passes the delay. With a 0.02 second step, a delay
			// of 0.01 fires every second step and 0.032 every third. The force follows the
			// velocity heading plus steer and angle_fix, with magnitude power / 2.5, which is 26.2
			// at the default power.
			if (auto_thrust > AUTO_THRUST_DELAY && (auto || me_thrust || round_over))
			{
				go_thrust = true;
				auto_thrust = 0f;
				dir = rb.velocity;
				angle = Mathf.Atan2(dir.z, dir.x) * Mathf.Rad2Deg;
				rad = Mathf.Deg2Rad * (angle + steer + angle_fix);
				force_direction.x = Mathf.Cos(rad) * (power / 2.5f);
				force_direction.z = Mathf.Sin(rad) * (power / 2.5f);
			}
			else
			{
				go_thrust = false;
				auto_thrust += Time.deltaTime * time_fix;
				force_direction.x = 0f;
				force_direction.z = 0f;
			}
			if (!round_over)
			{
				// An auto skater on the track plays a stroke every 0.2 seconds. While winded, the
				// timer is not reset, so the winded trigger is set again each step.
				if (auto && !thrust && ball_col.on_track)
				{
					straighaway_thrust_timer += Time.deltaTime;
					if (straighaway_thrust_timer > 0.2f)
					{
						if (winded < 0.02f)
						{
							a.SetTrigger("winded");
						}
						else
						{
							a.speed = rb.velocity.magnitude / 2f;
							if (on_straightaway || rb.velocity.magnitude < crossover_vel)
							{
								if (winded < 0.02f)
								{
									a.SetTrigger("winded");
								}
								else
								{
									a.SetTrigger(thrust_string[thrust_next_side]);
								}
							}
							else if (winded < 0.02f)
							{
								a.SetTrigger("winded");
							}
							else
							{
								a.SetTrigger(thrust_string[2]);
							}
							thrust_next_side++;
							if (thrust_next_side > 1)
							{
								thrust_next_side = 0;
							}
							straighaway_thrust_timer = 0f;
						}
					}
					else
					{
					}
				}
				else
				{
				}
			}
			else
			{
				// After the round ends, drag rises by 0.05 per step, so the skater coasts to a
				// stop.
				rb.drag += 0.05f;
			}
		}
		if (round_started)
		{
			if (!auto && !round_over)
			{
				audio_sound_timer -= Time.deltaTime;
				audio_thrust_timer -= Time.deltaTime;
				// The rolling sound repeats every 0.2/pitch seconds. With a z speed of 5, the
				// volume is 1.75, the pitch 1.3 and the interval about 0.154 seconds.
				if (!is_down && ball_col.on_track && audio_sound_timer <= 0f)
				{
					audio_o.volume = 0.5f + Mathf.Abs(rb.velocity.z / 4f);
					audio_o.pitch = 0.8f + Mathf.Abs(rb.velocity.z) / 10f;
					audio_sound_timer = 0.2f * (1f / audio_o.pitch);
					audio_o.PlayOneShot(audio_thrust[0]);
				}
			}
			// Stamina recovers 0.001 per step up to the cap scaled by winded. winded itself
			// recovers 0.00001 per step, so going from 0.5 back to 1 takes 50,000 steps.
			if (stamina < max_stamina * winded)
			{
				stamina += 0.001f;
			}
			if (winded < 1f)
			{
				winded += 0.00001f;
			}
			// On this venue, standing on a building drains 0.03 stamina per step. Dropping below
			// zero knocks the skater down and clears the building trigger, so that contact drains
			// no further stamina until its flag is set again.
			if (venue_index == RDLibrary.HELL && !auto && ball_col.on_building && ball_col.builiding_trigger_reset)
			{
				stamina -= 0.03f;
				if (stamina < 0f)
				{
					ball_col.builiding_trigger_reset = false;
					Switch_To_Non_Kinematic();
				}
			}
			if (!is_down)
			{
				rb.AddForce(force_direction.x, force_direction.y, force_direction.z);
				rad = Mathf.Deg2Rad * transform.rotation.eulerAngles.y;
				// The lean is steer × 20 plus auto_steer, split between x and z by the body's yaw,
				// and each part is clamped to ±20. For example, steer 0.5 at yaw 0 gives x 10 and
				// z 0.
				skr_steer_rotation.x = Mathf.Cos(rad) * (steer * 20f + auto_steer);
				skr_steer_rotation.z = Mathf.Sin(rad) * (steer * 20f + auto_steer);
				if (Mathf.Abs(skr_steer_rotation.x) > 20f)
				{
					if (skr_steer_rotation.x > 0f)
					{
						skr_steer_rotation.x = 20f;
					}
					else
					{
						skr_steer_rotation.x = -20f;
					}
				}
				if (Mathf.Abs(skr_steer_rotation.z) > 20f)
				{
					if (skr_steer_rotation.z > 0f)
					{
						skr_steer_rotation.z = 20f;
					}
					else
					{
						skr_steer_rotation.z = -20f;
					}
				}
				// The model's yaw is 360 minus the heading, so it turns the opposite way to the
				// heading angle.
				skr_dir_rotation = new Vector3(0f, 360f - dir_position_angle, 0f);
				skr.transform.position = new Vector3(transform.position.x, transform.position.y - skr_y_down, transform.position.z);
				skr.transform.rotation = Quaternion.Euler(new Vector3(skr.transform.rotation.x + skr_dir_rotation.x + skr_steer_rotation.x, skr.transform.rotation.y + skr_dir_rotation.y + skr_steer_rotation.y, skr.transform.rotation.z + skr_dir_rotation.z + skr_steer_rotation.z));
				if (do_plus_one)
				{
					Run_Plus_One();
				}
				if (thrown)
				{
					Time_Throw();
				}
				if (is_jammer)
				{
					// The reference ball follows the body. The star copies only its x and z, so
					// gravity handles its height. If it falls more than 0.4 below the body, it is
					// placed 0.2 under the reference again.
					indicator_ref.transform.position = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
					indicator.transform.position = new Vector3(indicator_ref.transform.position.x, indicator.transform.position.y, indicator_ref.transform.position.z);
					if (indicator.transform.position.y < transform.position.y - 0.4f)
					{
						indicator.transform.position = new Vector3(indicator_ref.transform.position.x, indicator_ref.transform.position.y - 0.2f, indicator_ref.transform.position.z);
					}
				}
			}
		}
		else
		{
			// Before the round starts, the body is held at start_vector and the model faces 180
			// degrees with the venue's x tilt.
			transform.position = start_vector;
			skr.transform.position = new Vector3(transform.position.x, transform.position.y - skr_y_down, transform.position.z);
			skr.transform.rotation = Quaternion.Euler(new Vector3(RDLibrary.venue_start_vector_rotation_x[venue_index], 180f, 0f));
		}
		// The trigger capsules follow the animated bones after every other move in this step.
		shoulder.transform.position = shoulder_t.position;
		shoulder.transform.rotation = shoulder_t.rotation;
		hip.transform.position = hip_t.position;
		hip.transform.rotation = hip_t.rotation;
	}

	private void CameraMove()
	{
		if (round_started)
		{
			CameraFollow();
		}
		else
		{
		}
	}

	/// <summary>
	/// Eases cam_angle until cam_angle - camera_outside equals scoring_angle. The camera covers 2%
	/// of the gap per step, so a 10 degree gap moves 0.2 degrees, and it snaps once the gap is
	/// within 0.03.
	/// </summary>
	public void CameraFollow()
	{
		if (Mathf.Abs(cam_angle - camera_outside - scoring_angle) > 0.03f)
		{
			// These two branches handle the 360/0 seam. When the raw difference exceeds 280, the
			// gap is measured across the seam, so the camera does not swing the long way round.
			if (cam_angle - scoring_angle > 280f)
			{
				cam_rotation_smoother = (scoring_angle + (360f - (cam_angle - camera_outside)) + steer) * 0.02f;
				cam_angle += cam_rotation_smoother * time_fix;
			}
			else if (scoring_angle - (cam_angle - camera_outside) > 280f)
			{
				cam_rotation_smoother = (300f - scoring_angle + (cam_angle - camera_outside) + steer) * 0.02f;
				if (cam_rotation_smoother < 0f)
				{
					cam_rotation_smoother = 0f;
				}
				cam_angle += cam_rotation_smoother * time_fix;
			}
			else
			{
				cam_rotation_smoother = (scoring_angle - (cam_angle - camera_outside)) * 0.02f;
				cam_angle += cam_rotation_smoother * time_fix;
			}
		}
		else
		{
			cam_rotation_smoother = 0f;
			cam_angle = scoring_angle - camera_outside;
		}
		// Only the upward wrap is applied, so cam_angle can go below 0.
		if (cam_angle >= 360f)
		{
			cam_angle -= 360f;
		}
		// The camera sits 2 units from the skater at cam_angle - 180 and looks at the opposite
		// point, so its view passes through the skater. Its height is clamped to the venue's floor
		// value.
		rad = Mathf.Deg2Rad * (cam_angle - 180f);
		cam_pos.x = Mathf.Cos(rad) * 2f;
		cam_pos.z = Mathf.Sin(rad) * 2f;
		cam_pos.y = transform.position.y;
		// A NaN angle, for example from z = 0 in SetPositionAngle, leaves the camera where it is
		// and prints the values.
		if (float.IsNaN(cam_pos.x) || float.IsNaN(cam_pos.z))
		{
			print(cam_pos.x + " -- -- " + cam_pos.z + " - - " + transform.position.x + " - " + transform.position.z);
		}
		else
		{
			if (cam_pos.y < RDLibrary.venue_camera_y_stop[venue_index])
			{
				cam_pos.y = RDLibrary.venue_camera_y_stop[venue_index];
			}
			if (!is_down)
			{
				cam_go.transform.position = new Vector3(transform.position.x + cam_pos.x, cam_pos.y + 1.5f, transform.position.z + cam_pos.z);
				cam_go.transform.LookAt(new Vector3(transform.position.x - cam_pos.x, cam_pos.y + 0.2f, transform.position.z - cam_pos.z));
			}
			else
			{
				cam_go.transform.position = new Vector3(skr.transform.position.x + cam_pos.x, cam_pos.y + 0.5f, skr.transform.position.z + cam_pos.z);
				cam_go.transform.LookAt(new Vector3(skr.transform.position.x - cam_pos.x, skr.transform.position.y, skr.transform.position.z - cam_pos.z));
			}
		}
	}

	/// <summary>
	/// Runs in two stages. While kinematic is true, this call starts a fall. The next call, with
	/// got_up false, starts the get-up. Once got_up is true, further calls do nothing until another
	/// fall clears it.
	/// </summary>
	public void Switch_To_Non_Kinematic()
	{
		if (kinematic)
		{
			// The height is saved so that the got_up phase can put the body back at the same
			// level.
			y_position_when_fell_down = transform.position.y;
			for (int index = 0; index < 5; index++)
			{
				score_angle[index] = 0f;
				scoring_on[index] = false;
			}
			skr_rb.isKinematic = false;
			// The fall impulse is applied to the model, not to rb, which turns kinematic and stays
			// in place.
			skr_rb.AddForce(shove_force, ForceMode.Impulse);
			// Each fall lowers winded by this skater's endurance value, with a floor of 0.01. For
			// example, 1 - 0.3 = 0.7.
			winded -= RDLibrary.player_endurance[team_index][skater_index];
			if (winded < 0.01f)
			{
				winded = 0.01f;
			}
			kinematic = false;
			// The fall lasts 0.5 to 1.49 seconds, and the animation speed is 3 plus that, from 3.5
			// to 4.49.
			fall_down_timer = (50 + UnityEngine.Random.Range(0, 100)) / 100f;
			a.speed = 3f + fall_down_timer;
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				a.SetTrigger("fall");
			}
			else
			{
				a.SetTrigger("fall_back");
			}
			if (is_jammer)
			{
				indicator_mr.enabled = false;
			}
			plus_one.SetActive(false);
			is_down = true;
			rb.isKinematic = true;
			sc.enabled = false;
			got_up = false;
		}
		else if (!got_up)
		{
			// The fall triggers are reset so that they cannot fire again once the get-up starts.
			a.speed = 0.5f;
			a.ResetTrigger("fall");
			a.ResetTrigger("fall_back");
			a.SetTrigger("get_up");
			if (is_jammer)
			{
				indicator.transform.position = transform.position;
				indicator.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
			}
			rb.drag = 0f;
			got_up = true;
			kinematic = true;
			got_up_timer = 2.5f;
		}
	}

	/// <summary>
	/// Pushes along the current velocity heading plus steer, with magnitude speed × 75, so speed 4
	/// gives 300.
	/// </summary>
	public void Do_Whip()
	{
		dir = rb.velocity;
		angle = Mathf.Atan2(dir.z, dir.x) * Mathf.Rad2Deg;
		rad = Mathf.Deg2Rad * (angle + steer);
		force_direction.x = Mathf.Cos(rad) * rb.velocity.magnitude * 75f;
		force_direction.z = Mathf.Sin(rad) * rb.velocity.magnitude * 75f;
		rb.AddForce(force_direction.x, force_direction.y, force_direction.z);
	}

	private void DoKeyStroke()
	{
		// Releasing Q makes one manual thrust, plays its sound and animation, and turns me_thrust
		// on. Pressing Q turns it off, so holding Q suspends the timed strokes and the force in
		// FixedUpdateSkater.
		if (Input.GetKeyUp(KeyCode.Q))
		{
			audios_thrust.pitch = 1f;
			audios_thrust.volume = 0.5f;
			audios_thrust.PlayOneShot(audio_thrust[UnityEngine.Random.Range(0, audio_thrust.Length)]);
			me_thrust = true;
			do_straightaway_thrust = false;
			Thrust();
			a.speed = rb.velocity.magnitude / 2f;
			if (on_straightaway || rb.velocity.magnitude < crossover_vel)
			{
				if (winded < 0.02f)
				{
					a.SetTrigger("winded");
				}
				else
				{
					a.SetTrigger(thrust_string[thrust_next_side]);
				}
			}
			else if (winded < 0.02f)
			{
				a.SetTrigger("winded");
			}
			else
			{
				a.SetTrigger(thrust_string[2]);
			}
			thrust_next_side++;
			if (thrust_next_side > 1)
			{
				thrust_next_side = 0;
			}
		}
		else if (Input.GetKeyDown(KeyCode.Q))
		{
			me_thrust = false;
		}
		if (Input.GetKeyDown(KeyCode.E))
		{
			Throw_Left_Shoulder();
		}
		if (Input.GetKeyDown(KeyCode.R))
		{
			Throw_Right_Shoulder();
		}
		if (Input.GetKeyDown(KeyCode.D))
		{
			Throw_Left_Hip();
		}
		if (Input.GetKeyDown(KeyCode.F))
		{
			Throw_Right_Hip();
		}
		if (Input.GetKeyDown(KeyCode.T))
		{
			Jump();
		}
		if (Input.GetKeyDown(KeyCode.U))
		{
			print("trigger get_up");
			a.SetTrigger("get_up");
		}
		// A press sets the direction and releasing either arrow clears it. The else-if means a
		// left press wins when both arrows go down in the same frame.
		if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			steering = -1;
		}
		else if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			steering = 1;
		}
		else if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow))
		{
			steering = 0;
		}
	}

	/// <summary>
	/// Works only when the ball collider reports track contact. It clears the body's rotation and
	/// pushes up with force 150.
	/// </summary>
	public void Jump()
	{
		if (ball_col.on_track)
		{
			transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
			rb.AddForce(0f, 150f, 0f);
		}
	}

	/// <summary>
	/// A throw lasts rb.mass seconds and carries strength × mass. For example, strength 18 and mass
	/// 0.6 give 10.8, and a weapon swing multiplies that by 4 to 43.2. Only this left shoulder
	/// throw uses the weapon.
	/// </summary>
	public void Throw_Left_Shoulder()
	{
		a.ResetTrigger("hip_check_r");
		a.ResetTrigger("shoulder_r");
		a.ResetTrigger("hip_check_l");
		thrown = true;
		thrown_dir = -1;
		hit_timer = 1f * rb.mass;
		a.speed = 4f;
		if (has_bat || has_chain)
		{
			a.SetTrigger("bat_left");
			if (!auto)
			{
				if (has_bat)
				{
					audios_thrust.PlayOneShot(bat_swoosh);
				}
				else
				{
					audios_thrust.PlayOneShot(chain_throw);
				}
			}
			hit_strength = strength * hit_timer * 4f;
		}
		else
		{
			a.SetTrigger("shoulder_l");
			hit_strength = strength * hit_timer;
		}
		// A left throw aims 90 degrees from the heading, and a right throw aims 270.
		hit_angle = dir_position_angle + 90f;
	}

	public void Throw_Right_Shoulder()
	{
		a.ResetTrigger("hip_check_r");
		a.ResetTrigger("shoulder_l");
		a.ResetTrigger("hip_check_l");
		thrown = true;
		thrown_dir = 1;
		hit_timer = 1f * rb.mass;
		a.speed = 4f;
		hit_strength = strength * hit_timer;
		a.SetTrigger("shoulder_r");
		hit_angle = dir_position_angle + 270f;
	}

	public void Throw_Left_Hip()
	{
		a.ResetTrigger("hip_check_r");
		a.ResetTrigger("shoulder_l");
		a.ResetTrigger("shoulder_r");
		thrown = true;
		thrown_dir = -1;
		hit_timer = 1f * rb.mass;
		a.speed = 4f;
		a.SetTrigger("hip_check_l");
		hit_strength = strength * hit_timer;
		hit_angle = dir_position_angle + 90f;
	}

	public void Throw_Right_Hip()
	{
		a.ResetTrigger("hip_check_l");
		a.ResetTrigger("shoulder_l");
		a.ResetTrigger("shoulder_r");
		thrown = true;
		thrown_dir = 1;
		hit_timer = 1f * rb.mass;
		a.speed = 4f;
		hit_strength = strength * hit_timer;
		a.SetTrigger("hip_check_r");
		hit_angle = dir_position_angle + 270f;
	}

	/// <summary>
	/// Multiplying by remaining/(remaining + dt) keeps hit_strength equal to the initial strength ×
	/// remaining/total time, so it falls off linearly. Example: 10.8 with 0.6 s left, after a 0.02
	/// s step, becomes 10.8 × 0.58 / 0.6 ≈ 10.44.
	/// </summary>
	private void Time_Throw()
	{
		if (hit_timer > 0f)
		{
			hit_timer -= Time.deltaTime;
			hit_strength = hit_strength * hit_timer / (hit_timer + Time.deltaTime);
			rad = Mathf.Deg2Rad * hit_angle;
			// The shove is 10% of the current strength along hit_angle, with a fixed downward y of
			// -8.
			shove.x = Mathf.Cos(rad) * (hit_strength * 0.1f);
			shove.z = Mathf.Sin(rad) * (hit_strength * 0.1f);
			shove.y = -8f;
		}
		else
		{
			thrown = false;
			thrown_dir = 0;
		}
	}

	/// <summary>
	/// A manual thrust uses power × 0.891, which is about 58.4 at the default 65.5, along the
	/// velocity heading plus steer.
	/// </summary>
	public void Thrust()
	{
		dir = rb.velocity;
		angle = Mathf.Atan2(dir.z, dir.x) * Mathf.Rad2Deg;
		rad = Mathf.Deg2Rad * (angle + steer);
		force_direction.x = Mathf.Cos(rad) * power * 0.9f * 0.99f;
		force_direction.z = Mathf.Sin(rad) * power * 0.9f * 0.99f;
		rb.AddForce(force_direction.x, force_direction.y, force_direction.z);
	}

	/// <summary>
	/// The marker climbs 0.04 per step from world height 0, not from the skater's height. It hides
	/// after about 50 steps, once it passes 2, and resets for the next use.
	/// </summary>
	private void Run_Plus_One()
	{
		if (plus_one_first)
		{
			plus_one_first = false;
			plus_one.SetActive(true);
			plus_one_holder.y = 0f;
		}
		plus_one_holder.y += 0.04f;
		plus_one.transform.position = new Vector3(skr.transform.position.x, plus_one_holder.y, skr.transform.position.z);
		plus_one.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		if (plus_one_holder.y > 2f)
		{
			plus_one.SetActive(false);
			do_plus_one = false;
			plus_one_first = true;
		}
	}

	/// <summary>
	/// Unity calls this when a joint on this object breaks. Only the first break changes the two
	/// flags.
	/// </summary>
	private void OnJointBreak(float breakForce)
	{
		if (!skr_hj_did_break)
		{
			skr_hj_enabled = false;
			skr_hj_did_break = true;
		}
	}

	public static int parts = 18;

	public AudioSource audio_o;

	public AudioSource audios_thrust;

	public AudioClip[] audio_grunt;

	public AudioClip bat_swoosh;

	public AudioClip chain_throw;

	public string[] grunt_string;

	public bool collide_audio_triggered;

	public string[] audio_clip_string;

	public AudioClip[] audio_thrust;

	public bool do_plus_one;

	public bool is_jammer;

	public bool round_over;

	public Vector3 mass;

	public int mass_bonus_mult;

	public Vector3 mass_bonus;

	public int team;

	public int venue_index;

	public int other_team;

	public float steer_amt;

	public float steer_amt_speed_bonus;

	public float steer;

	public float auto_steer;

	public int steering;

	public bool on_straightaway;

	public float angle_fix;

	public CapsuleCollider[] body_cc;

	public Rigidbody[] body_rb;

	public bool round_started;

	public float size;

	public float shoulder_radius;

	public float shoulder_scale;

	public float hip_radius;

	public float hip_scale;

	public float hit_power;

	public int skater_number;

	public int skater_index;

	public bool blocking;

	public bool pace;

	public float power;

	public float STRAIGHTAWAY_POS;

	public float AUTO_THRUST_DELAY;

	public Vector3 start_vector;

	public float stamina;

	public float max_stamina;

	public bool auto;

	public Rigidbody rb;

	public GameObject cam_go;

	public Camera cam;

	public GameObject plus_one;

	public GameObject indicator_ref;

	public GameObject indicator;

	public MeshRenderer indicator_mr;

	/// <summary>
	/// Collision state read each step: collided_triggered, on_track, on_rail, on_building and
	/// builiding_trigger_reset.
	/// </summary>
	public collish ball_col;

	public GameObject shoulder;

	public Rigidbody shoulder_rb;

	public CapsuleCollider shoulder_cc;

	public body_collish shoulder_bc;

	public Transform shoulder_t;

	public GameObject hip;

	public Rigidbody hip_rb;

	public CapsuleCollider hip_cc;

	public body_collish hip_bc;

	public Transform hip_t;

	public bool has_bat;

	public GameObject bat;

	public HingeJoint bat_hj;

	public SphereCollider bat_sc;

	public bool has_chain;

	/// <summary>
	/// Hit reporters: slot 0 is the shoulder, slot 1 the hip, and slot 2, when present, the weapon.
	/// </summary>
	public body_collish[] b_col;

	public GameObject[] chain;

	public Rigidbody[] chain_rb;

	public SphereCollider[] chain_sc;

	public HingeJoint[] chain_hj;

	public HingeJoint[] chain_hj_up;

	public GameObject[] boob;

	public Rigidbody[] boob_rb;

	public HingeJoint[] boob_hj;

	public Vector3 radius_vector;

	public GameObject skr;

	public Rigidbody skr_rb;

	public CapsuleCollider skr_cc;

	public SphereCollider sc;

	public Vector3 skr_scale;

	public SkinnedMeshRenderer[] skr_mr;

	private Transform[] skr_go;

	public HingeJoint skr_hj;

	public bool skr_hj_enabled;

	public bool skr_hj_pulled;

	public int skr_hj_other_t;

	public int skr_hj_other_x;

	public bool skr_hj_did_break;

	public int helmet_color;

	public int pant_color;

	public int knee_pad_color;

	public int[] special_loaded;

	public int[] special_go;

	public Material[] mat_hair;

	public Material[] mat_body;

	public Material[] mat_jersey;

	public Material[] mat_pants;

	public Material[] mat_skirt;

	public Material[] mat_skates;

	public Material[] mat_pads;

	public Animation an;

	public int animation_skate;

	public int animation_fall;

	public MeshRenderer mr;

	public int leg_wear;

	public float min_speed;

	public float[] score_angle;

	public bool[] scoring_on;

	public Vector3 force_direction;

	/// <summary>
	/// Fatigue multiplier between 0.01 and 1. Each fall lowers it, it recovers slowly, it caps
	/// stamina, and below 0.02 the stroke animations become "winded".
	/// </summary>
	public float winded;

	private float did_rail_collision_penalty_timer;

	/// <summary>
	/// Written on each step of an active throw by Time_Throw.
	/// </summary>
	public Vector3 shove;

	private float time_fix;

	private float locker_room_girl_animate_timer;

	private int locker_room_girl_rotation;

	public bool body_collided;

	public int body_collided_index;

	public Animator a;

	public int team_index;

	public int jersey_style;

	public int jersey_index;

	public int jersey_color;

	public int jersey_undershirt;

	public int jersey_undershirt_color;

	public int skin_color;

	public int hair_style;

	public int hair_color;

	public int pant_style;

	public int skate_color;

	public int leg_style;

	public int leg_sock_color;

	public int leg_stocking_color;

	public bool is_locker_room_girl;

	public float torso_y;

	private Rigidbody indicator_rb;

	public BoxCollider indicator_bc;

	public Vector3 holder;

	private Vector3 skr_steer_rotation;

	private Vector3 skr_dir_rotation;

	public float vel;

	private float scoring_position_holder;

	public bool in_pack;

	public float camera_outside;

	public bool kinematic;

	public Vector3 fall_force;

	private float tmp_angle;

	private float rad;

	/// <summary>
	/// Impulse applied to the model when a fall starts.
	/// </summary>
	public Vector3 shove_force;

	public bool go_thrust;

	public bool do_straightaway_thrust;

	public string[] thrust_string;

	private int crossover_vel;

	public float auto_thrust;

	public float thrust_wait;

	public float thrust_timer;

	public float audio_sound_timer;

	public float audio_thrust_timer;

	public bool me;

	public bool me_thrust;

	private bool did_rail_collision_penalty;

	public float strength;

	public float skr_y_down;

	public float locker_room_mod_mode_rotation;

	private bool plus_one_first;

	private Vector3 plus_one_holder;

	private bool blinked;

	private float start_wait_animation_timer;

	private float straighaway_thrust_timer;

	public float angle_dif;

	public float dir_position_angle;

	public float straightaway_angle;

	public float position_holder;

	public float tmp_position_angle;

	/// <summary>
	/// Track angle from SetPositionAngle. It sets the body's yaw one step later and seeds cam_angle
	/// in AddCamera.
	/// </summary>
	public float position_angle;

	/// <summary>
	/// Lap angle around the track centre, from 0 to 360. The camera follows it, and it is the
	/// source of position_angle_last.
	/// </summary>
	public float scoring_angle;

	public float position_angle_last;

	public float position_delta;

	public Vector3 cam_pos;

	public float cam_angle;

	private float cam_rotation_smoother;

	public bool is_down;

	public bool is_falling;

	private bool got_up;

	/// <summary>
	/// These three timers run one after another through a fall: fall_down_timer, then get_up_timer,
	/// then got_up_timer.
	/// </summary>
	public float get_up_timer;

	public float fall_down_timer;

	public float got_up_timer;

	private float y_position_when_fell_down;

	public bool has_grenade;

	public Vector3 dir;

	public float angle;

	public bool thrust;

	public bool straightaway_thrust;

	/// <summary>
	/// Alternates between 0 and 1 to pick the side stroke from thrust_string.
	/// </summary>
	public int thrust_next_side;

	public bool thrown;

	public int thrown_dir;

	public float hit_timer;

	public float hit_strength;

	public float hit_angle;

	private Touch tch;
}
