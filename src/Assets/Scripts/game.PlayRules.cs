/*
 * Applies the in-match rules of a two-team skating game: blast knockbacks, skater-to-skater
 * contacts, automatic throws at nearby opponents, one-time tutorial pop-ups, lap-based scoring,
 * and routing of touches by screen state. Skaters live in skater[team][number] and their physics
 * bodies in balls[team][number]. The skater at [0][0] gets special handling for sounds, money,
 * tutorials and the hinge portrait. Collision data arrives as flags on each skater's ball_col and
 * b_col, and Do_Collision clears each flag as it reads it, so every contact is handled once. Money
 * changes are only queued in the add/remove fields here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public partial class game : MonoBehaviour, IStoreListener
{
	//Audio
	private AudioSource audio;
	private AudioClip pop;
	private AudioClip drop;
	private AudioClip explosion;
	private AudioClip tinnitus;
	private AudioClip baseball_bat_hit;
	private AudioClip chain_hit;

	//Non array
	//Skater HJ
	public RawImage hj_player_img;
	public Text hj_player_name;
	public Text hj_player_name_bg;
		
	//Outgame UI
	public Text player_name;
	public Text ui_command;
	public Text ui_command_bg;
	public RawImage ui_screen_crack;
	public RectTransform ui_screen_crack_rt;
	/// <summary>
	/// Queued money change: each knockdown adds to the amount, raises the flag and sets the
	/// increment to 20, so several hits in a row sum into one pending change.
	/// </summary>
	int remove_money_amount;
	int add_money_amount;
	bool remove_money;
	bool add_money;
	/// <summary>
	/// Index of the opposing team, recomputed inside each scoring loop as 1 when the team is 0 and
	/// 0 when it is 1.
	/// </summary>
	int other_t;
	/// <summary>
	/// Facing angle minus 90 degrees, in radians, stored each time Do_Offense starts a throw.
	/// </summary>
	float rad;
	/// <summary>
	/// Chooses the touch handler: 1 routes to DoTouchPlay, 2 to DoTouchMain, 0 to
	/// DoTouchLockerRoom, and any other value drops touches.
	/// </summary>
	int state;
	/// <summary>
	/// Set to 6 by every explosion.
	/// </summary>
	float camera_shake;

	//Tutorial
	public RawImage tutorial_bg;
	public Text tutorial_text;
	bool tutorial_on;
	int tutorial_string_step;
	int TUTORIAL_POINT;
	/// <summary>
	/// Reset to 0 whenever the hinge portrait is shown to the [0][0] skater.
	/// </summary>
	public float disable_hj_timer;
	bool screen_cracked;
	bool do_both_hit;
	/// <summary>
	/// Scratch flags for one thrown contact in Do_Collision, cleared at the end of each handled
	/// contact so the next contact starts fresh.
	/// </summary>
	bool do_hit;
	bool should_score;
	Touch tch;
	
	//Arrays
	int[] team_index;
	AudioClip[] down;
	public RawImage[] ui_team;
	public Text[] ui_score;
	public Text[] ui_score_bg;
	GameObject[][] balls;
	skatr[][] skater;
	int add_money_increment;
	int remove_money_increment;
	int[] score;
	public bool[][] scored;

	//Tutorial
	bool tutorial_show;
	int tutorial_step;
	int TUTORIAL_OFFENSE;
	bool[] tutorial_shown;
	string[][] tutorial_string;
	/// <summary>
	/// Per-team tally from the latest explosion. Index 0 counts bodies whose name contains "[1]["
	/// and index 1 counts those containing "[0][".
	/// </summary>
	public int[] kill_count;
	float kill_count_timer;

	/// <summary>
	/// Knocks back every skater body within 5 units of v, counts the hits per team, cracks the
	/// screen if [0][0] is caught, then plays the blast sound and starts the camera shake.
	/// </summary>
	void Do_Explosion(int t, Vector3 v)
	{
		kill_count[0] = 0;
		kill_count[1] = 0;

		// Only colliders whose name contains "ball" are treated as skaters; their skatr component
		// is fetched from the children, so each such object must carry one.
		Collider[] hitColliders = Physics.OverlapSphere(v, 5);
		foreach (Collider x in hitColliders)
		{
			if (x.name.Contains("ball"))
			{
				skatr s = x.gameObject.GetComponentInChildren<skatr>();
				
				// Rigidbodies must be non-kinematic for AddExplosionForce to move them, so the
				// switch comes before the two impulses: force 5, radius 4, upward modifier 5.
				s.Switch_To_Non_Kinematic();
				s.skr_rb.AddExplosionForce(5f, v, 4f, 5f, ForceMode.Impulse);
				s.rb.AddExplosionForce(5f, v, 4f, 5f, ForceMode.Impulse);

				// Team membership is read from the object's name rather than from the skatr
				// component, so renaming ball objects changes the counts.
				if (x.name.Contains("[1]["))
				{
					kill_count[0]++;
				}
				else if (x.name.Contains("[0]["))
				{
					kill_count[1]++;
				}

				// Set whenever at least one skater body is hit, even if its name matches neither
				// team pattern.
				kill_count_timer = 0.1f;

				// The crack overlay is centred on its pivot and turned to a random whole-degree
				// angle from 0 to 359.
				if (x.name.Contains("[0][0]"))
				{
					audio.PlayOneShot(tinnitus);

					ui_screen_crack.enabled = true;
					ui_screen_crack_rt.pivot = new Vector2(0.5f, 0.5f);
					ui_screen_crack.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 360)));

					screen_cracked = true;
				}
			}
		}

		// Four one-shots of the same clip start together and overlap.
		audio.PlayOneShot(explosion);
		audio.PlayOneShot(explosion);
		audio.PlayOneShot(explosion);
		audio.PlayOneShot(explosion);

		camera_shake = 6;
	}


	/// <summary>
	/// Resolves contacts for skater [t][x] in two parts. First comes body contact through ball_col:
	/// a hard knock, or stamina drain plus a chance of a hinge link. Then come contacts made while
	/// throwing, through each b_col: stamina loss, shoves, knockdowns and money.
	/// </summary>
	void Do_Collision(int t, int x)
	{

		if (skater[t][x].ball_col.collided)
		{
			
			skater[t][x].ball_col.collided = false;
			
			// A fast hit (speed above 12) floors the other skater when its stamina is below that
			// speed; for example, speed 15 against stamina 10 sets the victim's shove_force and
			// makes it non-kinematic, unless it is already down.
			if (skater[t][x].rb.velocity.magnitude > 12 && skater[skater[t][x].ball_col.other_t][skater[t][x].ball_col.other_x].stamina < skater[t][x].rb.velocity.magnitude)
			{
				if (skater[skater[t][x].ball_col.other_t][skater[t][x].ball_col.other_x].is_down == false)
				{
					skater[skater[t][x].ball_col.other_t][skater[t][x].ball_col.other_x].shove_force = skater[t][x].rb.velocity;
					skater[skater[t][x].ball_col.other_t][skater[t][x].ball_col.other_x].Switch_To_Non_Kinematic();
				}
			}
			else
			{
				// A slower contact drains speed/20 from the other's stamina, for example 0.5 at
				// speed 10. During the tutorial, [0][0] is exempt.
				if (!(tutorial_show == true && skater[t][x].ball_col.other_t == 0 && skater[t][x].ball_col.other_x == 0))
				{
					skater[skater[t][x].ball_col.other_t][skater[t][x].ball_col.other_x].stamina -= skater[t][x].rb.velocity.magnitude/20;
				}

				skater[t][x].a.speed = 2;
				if (Random.Range(0, 2) == 0)
				{
					skater[t][x].a.SetTrigger("pushed_0");
				}
				else
				{
					skater[t][x].a.SetTrigger("pushed_1");
				}
				
				// Hinge links form only when neither skater is already holding one. Teammates link
				// when neither is number 0; opponents link only when the other skater is number 0.
				if (skater[t][x].skr_hj_enabled == false && skater[skater[t][x].ball_col.other_t][skater[t][x].ball_col.other_x].skr_hj_enabled == false)
				{
					if ((x != 0 && t == skater[t][x].ball_col.other_t && skater[t][x].ball_col.other_x != 0) || ((t != skater[t][x].ball_col.other_t && skater[t][x].ball_col.other_x == 0)))
					{
						// Random.Range with ints excludes the maximum, so this yields 0–9 and the
						// link forms 9 times in 10.
						if (Random.Range(0, 10) < 9)
						{
							// Both skaters record each other, so a later knockdown of either can
							// find and snap the joint.
							skater[t][x].skr_hj_other_t = skater[t][x].ball_col.other_t;
							skater[t][x].skr_hj_other_x = skater[t][x].ball_col.other_x;

							skater[skater[t][x].ball_col.other_t][skater[t][x].ball_col.other_x].skr_hj_pulled = true;
							skater[skater[t][x].ball_col.other_t][skater[t][x].ball_col.other_x].skr_hj_other_t = t;
							skater[skater[t][x].ball_col.other_t][skater[t][x].ball_col.other_x].skr_hj_other_x = x;

							skater[t][x].skr_hj_enabled = true;
							// The joint is added to this skater's ball and attached to the
							// partner's body. It turns about the vertical axis and snaps once the
							// load exceeds 100.
							skater[t][x].skr_hj = balls[t][x].AddComponent<HingeJoint>();
							skater[t][x].skr_hj.axis = new Vector3(0, 1, 0);
							skater[t][x].skr_hj.connectedBody = skater[skater[t][x].ball_col.other_t][skater[t][x].ball_col.other_x].rb;
							skater[t][x].skr_hj.breakForce = 100;

							// Outside the tutorial, when [0][0] is one of the pair, the portrait
							// and name of the other skater are shown and the hide timer restarts.
							if (!tutorial_show)
							{
								if (t == 0 && x == 0)
								{
									disable_hj_timer = 0;
									hj_player_img.enabled = true;
									hj_player_name.enabled = true;
									hj_player_name_bg.enabled = true;
									hj_player_img.texture = (Resources.Load(RDLibrary.player_img[skater[skater[t][x].ball_col.other_t][skater[t][x].ball_col.other_x].team_index][skater[skater[t][x].ball_col.other_t][skater[t][x].ball_col.other_x].skater_index])) as Texture;
									hj_player_name.text = RDLibrary.player_name[skater[skater[t][x].ball_col.other_t][skater[t][x].ball_col.other_x].team_index][skater[skater[t][x].ball_col.other_t][skater[t][x].ball_col.other_x].skater_index];
									hj_player_name_bg.text = hj_player_name.text;
								}
								else if (skater[t][x].ball_col.other_t == 0 && skater[t][x].ball_col.other_x == 0)
								{
									disable_hj_timer = 0;
									hj_player_img.enabled = true;
									hj_player_name.enabled = true;
									hj_player_name_bg.enabled = true;

									hj_player_img.texture = (Resources.Load(RDLibrary.player_img[skater[t][x].team_index][skater[t][x].skater_index])) as Texture;
									hj_player_name.text = RDLibrary.player_name[skater[t][x].team_index][skater[t][x].skater_index];
									hj_player_name_bg.text = hj_player_name.text;
								}
							}
						}
					}
				}

				// Pushes the body listed in ball_col.team/number with this skater's current
				// velocity, used as a force.
				skater[skater[t][x].ball_col.team][skater[t][x].ball_col.number].rb.AddForce(skater[t][x].rb.velocity);
			}
		}

		// Throw contacts count only while this skater is mid-throw. Touching any body other than
		// itself ends the throw, so a throw resolves against at most one target.
		for (int ox = 0; ox < skater[t][x].b_col.Length; ox++)
		{
			if (skater[t][x].b_col[ox].collided)
			{
				skater[t][x].b_col[ox].collided = false;

				if (skater[t][x].thrown)
				{
					if ((skater[t][x].b_col[ox].other_t != t) || (skater[t][x].b_col[ox].other_x != x))
					{
						skater[t][x].thrown = false;

						if (skater[t][x].thrown == false)
						{
							// Only upright (kinematic) targets are affected. Two skaters thrown in
							// the same direction cancel out with no hit; opposite directions hit
							// both.
							if (skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].kinematic == true)
							{
								if (skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].thrown == true)
								{
									if (skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].thrown_dir == skater[t][x].thrown_dir)
									{
										do_hit = false;
										do_both_hit = false;
									}
									else
									{
										do_hit = true;
										do_both_hit = true;
									}
								}
								else
								{
									do_hit = true;
									do_both_hit = false;

									// A blocking target loses a flat 0.5 stamina instead of this
									// skater's hit_strength; the [0][0] skater is again exempt
									// during the tutorial.
									if (skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].blocking)
									{
										if (!(tutorial_show == true && skater[t][x].b_col[ox].other_t == 0 && skater[t][x].b_col[ox].other_x == 0))
										{
											skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].stamina -= 0.5f;
										}
									}
									else
									{
										if (!(tutorial_show == true && skater[t][x].b_col[ox].other_t == 0 && skater[t][x].b_col[ox].other_x == 0))
										{
											skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].stamina -= skater[t][x].hit_strength;
										}
									}
								}

								if (do_hit == true)
								{
									// The impact sound plays only when [0][0] is involved and the
									// throw direction is -1. The bat clip plays if the thrower has
									// a bat, otherwise the chain clip.
									if ((t == 0 && x == 0) || (skater[t][x].b_col[ox].other_t == 0 && skater[t][x].b_col[ox].other_x == 0))
									{
										if (skater[t][x].thrown_dir == -1)
										{
											if (skater[t][x].has_bat == true)
											{
												audio.PlayOneShot(baseball_bat_hit);
											}
											else
											{
												audio.PlayOneShot(chain_hit);
											}
										}
									}

									// With stamina left, the target is only shoved by the
									// horizontal part of the thrower's shove and plays a push
									// animation. At zero or below it is knocked down.
									if (skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].stamina > 0)
									{
										skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].rb.AddForce(new Vector3(skater[t][x].shove.x, 0, skater[t][x].shove.z));

										if (Random.Range(0, 2) == 0)
										{
											skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].a.SetTrigger("pushed_0");
										}
										else
										{
											skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].a.SetTrigger("pushed_1");
										}
									}
									else
									{
										if (skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].is_down == false)
										{
											if (t == 0 && x == 0)
											{
												// Random.Range(0, 4) picks index 0–3, so down must
												// hold at least four clips.
												audio.PlayOneShot(down[Random.Range(0, 4)]);
											}

											skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].fall_force = new Vector3(skater[t][x].shove.x, 0, skater[t][x].shove.z);

											// Dropping breakForce to 1 makes the physics engine
											// snap the fallen skater's hinge, whether it owns the
											// joint or is the pulled end.
											if (skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].skr_hj_enabled)
											{
												skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].skr_hj.breakForce = 1;
											}
											else if (skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].skr_hj_pulled)
											{
												// Any exception raised while reaching the partner's
												// joint is swallowed, so the knockdown still
												// completes.
												try
												{
													skater[skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].skr_hj_other_t][skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].skr_hj_other_x].skr_hj.breakForce = 1;
												}
												catch { }
											}
											

											// Knocking down an opponent earns (int)strength*10 and
											// flooring a teammate costs (int)strength*5. The cast
											// applies before the multiply, so strength 3.7 gives
											// +30 or -15.
											if (t == 0 && x == 0)
											{
												if (skater[t][x].b_col[ox].other_t == 1)
												{
													add_money = true;
													add_money_amount += ((int)skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].strength * 10);
													add_money_increment = 20;
												}
												else
												{
													remove_money = true;
													remove_money_amount += ((int)skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].strength * 5);
													remove_money_increment = 20;
												}
											}

											skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].shove_force = skater[t][x].shove;
											skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].Switch_To_Non_Kinematic();
										}
									}
								}
							
								// Mirror of the hit above: the thrower takes the target's shove,
								// and money moves when the target is [0][0].
								if (do_both_hit == true)
								{
									if (skater[t][x].stamina > 0)
									{
										skater[t][x].rb.AddForce(new Vector3(skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].shove.x, 0, skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].shove.z));

										if (Random.Range(0, 2) == 0)
										{
											skater[t][x].a.SetTrigger("pushed_0");
										}
										else
										{
											skater[t][x].a.SetTrigger("pushed_1");
										}
									}
									else
									{
										if (skater[t][x].is_down == false)
										{
											if (skater[t][x].b_col[ox].other_t == 0 && skater[t][x].b_col[ox].other_x == 0)
											{
												audio.PlayOneShot(down[Random.Range(0, 4)]);
											}

											skater[t][x].fall_force = new Vector3(skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].shove.x, 0, skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].shove.z);

											if (skater[t][x].skr_hj_enabled)
											{
												skater[t][x].skr_hj.breakForce = 1;
											}
											else if (skater[t][x].skr_hj_pulled)
											{
												try
												{
													skater[skater[t][x].skr_hj_other_t][skater[t][x].skr_hj_other_x].skr_hj.breakForce = 1;
												}
												catch { }
											}


											if (skater[t][x].b_col[ox].other_t == 0 && skater[t][x].b_col[ox].other_x == 0)
											{
												if (t == 1)
												{
													add_money = true;
													add_money_amount += ((int)skater[t][x].strength * 10);
													add_money_increment = 20;
												}
												else
												{
													remove_money = true;
													remove_money_amount += ((int)skater[t][x].strength * 5);
													remove_money_increment = 20;
												}
											}

											skater[t][x].shove_force = skater[skater[t][x].b_col[ox].other_t][skater[t][x].b_col[ox].other_x].shove;
											skater[t][x].Switch_To_Non_Kinematic();
										}
									}
								}
								
								// Cleared so the next b_col contact does not inherit this
								// contact's outcome.
								do_hit = false;
								do_both_hit = false;
							}
						}
					}
				}
			}
		}

	}

	/// <summary>
	/// While not mid-throw, checks all five opposing skaters. Any within 0.6 units that sits
	/// straight ahead or straight behind in relative bearing triggers a random right-side or
	/// left-side throw.
	/// </summary>
	void Do_Offense(int t, int x)
	{
		if (!skater[t][x].thrown)
		{
			for (int xx = 0; xx < 5; xx++)
			{
				if (Get_Distance(t, x, skater[t][x].other_team, xx) < 0.6f)
				{
					// Atan2(dx, dz) gives the bearing from the opponent to this skater in degrees,
					// within ±180, and is first shifted into 0–360.
					float other_angle = Mathf.Atan2((balls[t][x].transform.position.x - balls[skater[t][x].other_team][xx].transform.position.x), (balls[t][x].transform.position.z - balls[skater[t][x].other_team][xx].transform.position.z)) * Mathf.Rad2Deg;
					
					if (other_angle < 0)
					{
						other_angle += 360;
					}
					// Adding the facing angle and wrapping once each way keeps the value in 0–360
					// only while dir_position_angle lies within ±360. For example, 350 + 25 = 375
					// wraps to 15, which is under 20 and triggers a right-side throw.
					other_angle += (skater[t][x].dir_position_angle);

					if (other_angle < 0)
					{
						other_angle += 360;
					}
					else if (other_angle > 360)
					{
						other_angle -= 360;
					}

					if (!skater[t][x].thrown)
					{
						if (other_angle < 20 || other_angle > 340)
						{
							rad = (Mathf.Deg2Rad * (skater[t][x].dir_position_angle - 90));
							if (Random.Range(0, 2) == 0)
							{
								skater[t][x].Throw_Right_Shoulder();
							}
							else
							{
								skater[t][x].Throw_Right_Hip();
							}

							// The offense tutorial is offered only after the point tutorial has
							// already been shown.
							if(tutorial_show && t == 0 && x == 0 && tutorial_shown[TUTORIAL_POINT])
							{
								Do_Tutorial(TUTORIAL_OFFENSE);
							}

						}
						else if (other_angle < 200 && other_angle > 160)
						{
							rad = (Mathf.Deg2Rad * (skater[t][x].dir_position_angle - 90));
							if (Random.Range(0, 2) == 0)
							{
								skater[t][x].Throw_Left_Shoulder();
							}
							else
							{
								skater[t][x].Throw_Left_Hip();
							}
							if (tutorial_show && t == 0 && x == 0 && tutorial_shown[TUTORIAL_POINT])
							{
								Do_Tutorial(TUTORIAL_OFFENSE);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Distance in the horizontal XZ plane between two skater bodies; height differences are
	/// ignored.
	/// </summary>
	float Get_Distance(int st, int sn, int tt, int tn)
	{
		return Mathf.Sqrt(Mathf.Pow(Mathf.Abs(balls[st][sn].transform.position.x - balls[tt][tn].transform.position.x),2) + Mathf.Pow(Mathf.Abs(balls[st][sn].transform.position.z - balls[tt][tn].transform.position.z), 2));
	}

	/// <summary>
	/// Opens tutorial page t only if it has never been shown and no tutorial is open. It stops
	/// [0][0]'s steering, slows time to a fifth, shows the first string and marks the page as
	/// shown.
	/// </summary>
	void Do_Tutorial(int t)
	{
		if (!tutorial_shown[t] && !tutorial_on)
		{
			skater[0][0].steering = 0;
			tutorial_on = true;
			ui_command.text = "tutorial";
			ui_command_bg.text = "tutorial";
			tutorial_string_step = 0;
			Time.timeScale = 0.2f;
			tutorial_bg.enabled = true;
			tutorial_text.text = tutorial_string[t][tutorial_string_step];
			tutorial_text.enabled = true;
			tutorial_step = t;
			tutorial_shown[tutorial_step] = true;
		}
	}

	/// <summary>
	/// For each team, its number-0 skater builds a lap counter against every opposing skater. Once
	/// the counter passes 330 and the opponent is up to 30 ahead in scoring_angle, scoring is
	/// armed. When the lead skater then gets ahead by under 30, one point is scored and the counter
	/// resets.
	/// </summary>
	void Do_Scoring_New()
	{
		for (int i = 0; i < 2; i++)
		{
			if (i == 0)
			{
				other_t = 1;
			}
			else
			{
				other_t = 0;
			}

			for (int x = 0; x < skater[i].Length; x++)
			{
				should_score = false;

				// Only forward gains between 0 and 10 per call are added. For example, deltas 5.0
				// and 3.0 add 2; larger jumps or negative differences are ignored.
				if (skater[i][0].position_delta - skater[other_t][x].position_delta > 0 && skater[i][0].position_delta - skater[other_t][x].position_delta < 10)
				{
					skater[i][0].score_angle[x] += (skater[i][0].position_delta - skater[other_t][x].position_delta);
				}
				else if (skater[i][0].score_angle[x] < 0)
				{
					skater[i][0].score_angle[x] = 0;
				}

				// Arming needs the opponent at the same scoring_angle or up to 30 ahead. If the
				// opponent is behind at this point, any earlier arming is cancelled.
				if (skater[i][0].score_angle[x] > 330 && !skater[i][0].scoring_on[x])
				{
					if (skater[other_t][x].scoring_angle >= skater[i][0].scoring_angle)
					{
						if (skater[other_t][x].scoring_angle - skater[i][0].scoring_angle < 30)
						{
							skater[i][0].scoring_on[x] = true;
						}
					}
					else
					{
						skater[i][0].scoring_on[x] = false;
					}
				}
				else
				{
					// A pass counts only if the lead is ahead by under 30. Getting further ahead
					// cancels the arming instead of scoring.
					if (skater[other_t][x].scoring_angle < skater[i][0].scoring_angle)
					{
						if (skater[i][0].scoring_angle - skater[other_t][x].scoring_angle < 30)
						{
							if (skater[i][0].scoring_on[x])
							{
								skater[i][0].scoring_on[x] = false;
								should_score = true;
								skater[i][0].score_angle[x] = 0;
							}
						}
						else
						{
							skater[i][0].scoring_on[x] = false;
						}
					}
				}

                // The team's UI turns red while its lead skater is off the track. A valid score
                // turns it white again.
                if (!skater[i][0].ball_col.on_track)
                {
                    ui_team[i].color = Color.red;
                    ui_score[i].color = Color.red;
                }
                else
                {
                    ui_team[i].color = Color.white;
                    ui_score[i].color = Color.white;
                }
                if (should_score && skater[i][0].ball_col.on_track)
                {
                    ui_team[i].color = Color.white;
                    ui_score[i].color = Color.white;

                    // A downed lead skater scores nothing, even though the arming and lap counter
                    // were already reset above, so that pass is lost.
                    if (!skater[i][0].is_down)
                    {
                        if (i == 0)
                        {
                            if (tutorial_show)
                            {
                                Do_Tutorial(TUTORIAL_POINT);
                            }
                        }

                        // Flags the passed opponent for its plus-one display, marks the pair as
                        // scored, updates both score texts, and plays drop for team 0 or pop for
                        // team 1.
                        skater[other_t][x].do_plus_one = true;
                        scored[i][x] = true;
                        score[i]++;
                        ui_score[i].text = score[i].ToString();
                        ui_score_bg[i].text = score[i].ToString();

                        if (i == 0)
                        {
                            audio.PlayOneShot(drop);
                        }
                        else
                        {
                            audio.PlayOneShot(pop);
                        }
                    }
                }
            }
		}
	}

	/// <summary>
	/// Earlier lap rule. A counter over 360 with the lead ahead of the opponent scores when the gap
	/// is under 10 and the lead is upright; otherwise the pair is only marked as scored. Off the
	/// track, such counters are just reset to 0.
	/// </summary>
	void Do_Scoring_New_Old()
	{
		for (int x = 0; x < 2; x++)
		{
            if (x == 0)
            {
                other_t = 1;
            }
            else
            {
                other_t = 0;
            }

			if (!skater[x][0].ball_col.on_track)
			{
				ui_team[x].color = Color.red;
				ui_score[x].color = Color.red;

				for (int xx = 0; xx < skater[x].Length; xx++)
				{
					if (skater[x][0].score_angle[xx] > 360 && skater[x][0].scoring_angle > skater[other_t][xx].scoring_angle)
                    {
                        skater[x][0].score_angle[xx] = 0;
                    }
				}

				
			}
			else
			{
				ui_team[x].color = Color.white;
				ui_score[x].color = Color.white;

				for (int xx = 0; xx < skater[x].Length; xx++)
				{
					if (skater[x][0].score_angle[xx] > 360 && skater[x][0].scoring_angle > skater[other_t][xx].scoring_angle)
					{
						if (skater[x][0].scoring_angle - skater[other_t][xx].scoring_angle < 10 && !skater[x][0].is_down)
						{
							if (x == 0)
							{
								if (tutorial_show)
								{
									Do_Tutorial(TUTORIAL_POINT);
								}
							}
							
							skater[other_t][xx].do_plus_one = true;
							scored[x][xx] = true;
							score[x]++;
							ui_score[x].text = score[x].ToString();
							ui_score_bg[x].text = score[x].ToString();

							if (x == 0)
							{
								audio.PlayOneShot(drop);
							}
							else
							{
								audio.PlayOneShot(pop);
							}
						}
						else
						{
							// Marks the pair as scored without adding a point or playing a sound.
							scored[x][xx] = true;
						}

						skater[x][0].score_angle[xx] = 0;
					}
				}
			}
			
		}
	}

	/// <summary>
	/// Sends each active touch in order to the handler for the current state; the shared tch field
	/// holds the touch being routed.
	/// </summary>
	void DoTouchScreen()
	{
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				tch = Input.GetTouch(i);

				if (state == 1)
				{
					DoTouchPlay(tch);
				}
				else if (state == 2)
				{
					DoTouchMain(tch);
				}
				else if (state == 0)
				{
					DoTouchLockerRoom(tch);
				}
			}
		}
	}

	/// <summary>
	/// Same routing as DoTouchScreen, but the touches come from the list returned by
	/// InputHelper.GetTouches.
	/// </summary>
	void DoTouchScreenClick()
	{
		List<Touch> touches = InputHelper.GetTouches();

		for (int i = 0; i < touches.Count; i++)
		{
			tch = touches[i];

			if (state == 1)
			{
				DoTouchPlay(tch);	
			}
			else if (state == 2)
			{
				DoTouchMain(tch);
			}
			else if (state == 0)
			{
				DoTouchLockerRoom(tch);
			}
		}
	}
}
