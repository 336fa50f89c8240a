/*
 * Builds both teams' skaters and the referee on the chosen venue, hides and shows that level
 * around the locker room, and resets it for each new jam. Skaters live in the shared
 * `balls[team][slot]` GameObjects and `skater[team][slot]` components. Team 0 takes its line-up
 * from the PlayerPrefs keys "player_current[team][slot]", the same keys the locker room writes.
 * `ShowVenue` rebuilds only the slots whose substitute changed, and `DestroyLevel` nulls every
 * ball so the next `ShowVenue` sees no level. Before a jam, `ResetTeams` puts every skater back on
 * its start vector, and `StartRound` then releases them with the whistle.
 */
using UnityEngine;

// the level: both teams on the venue's track, the referee, and the jam's start and reset
public partial class game : MonoBehaviour {

	/// <summary>
	/// `HideEndOfJamAndResetLevel` turns the 120 into 2 minutes and 0 seconds for the clock.
	/// </summary>
	private const int JAM_LENGTH = 120; // seconds of a jam's clock

	private referee the_ref;

	/// <summary>
	/// Both teams have `skaters` slots each. The referee stands at z = 2.2 - 0.4 = 1.8, inside the
	/// inner lane edge.
	/// </summary>
	private void BuildLevel() {
		for (int t = 0; t < 2; t++) {
			for (int x = 0; x < skaters; x++) {
				BuildSkater(t, x);
			}
		}
		GameObject ref_go = new GameObject();
		ref_go.name = "referee";
		ref_go.transform.position = new Vector3(0, 0.3f, RDLibrary.venue_min_radius[venue_index] - 0.4f);
		ref_go.AddComponent<MeshRenderer>();
		the_ref = ref_go.AddComponent<referee>();
		the_ref.rb = ref_go.AddComponent<Rigidbody>();
		the_ref.sc = ref_go.AddComponent<SphereCollider>();
		the_ref.BuildRef();
	}

	/// <summary>
	/// The look and size values come from RDLibrary's [team_index][skater_index] tables. Team 1
	/// always uses skater_index = slot. Team 0 uses its PlayerPrefs substitute, defaulting to the
	/// slot number.
	/// </summary>
	private void BuildSkater(int t, int x) {
		balls[t][x] = new GameObject();
		balls[t][x].name = "ball[" + t + "][" + x + "]";
		skater[t][x] = balls[t][x].AddComponent<skatr>();
		skater[t][x].rb = balls[t][x].AddComponent<Rigidbody>();
		skater[t][x].sc = balls[t][x].AddComponent<SphereCollider>();
		skater[t][x].ball_col = balls[t][x].AddComponent<collish>();
		skater[t][x].ball_col.team = t;
		skater[t][x].ball_col.number = x;
		skater[t][x].team = t;
		skater[t][x].other_team = 1 - t;
		skater[t][x].skater_number = x;
		skater[t][x].skater_index = x;
		if (t == 0) {
			skater[t][x].skater_index = PlayerPrefs.GetInt("player_current[" + team_index[t] + "][" + x + "]", x);
		}
		skater[t][x].team_index = team_index[t];
		skater[t][x].venue_index = venue_index;
		// Only the player's own slot is steered by hand. Every other skater is automatic.
		skater[t][x].auto = !(t == my_team && x == my_number);
		skater[t][x].steer_amt = 1;
		// The skater's mass is set to the same value as its body scale.
		skater[t][x].skr_scale = SetScale(team_index[t], skater[t][x].skater_index);
		skater[t][x].mass = skater[t][x].skr_scale;
		skater[t][x].hair_style = RDLibrary.player_hair_style[team_index[t]][skater[t][x].skater_index];
		skater[t][x].hair_color = RDLibrary.player_hair_color[team_index[t]][skater[t][x].skater_index];
		skater[t][x].jersey_color = team_jersey[t];
		skater[t][x].jersey_style = RDLibrary.player_jersey_style[team_index[t]];
		skater[t][x].skin_color = RDLibrary.player_skin[team_index[t]][skater[t][x].skater_index];
		skater[t][x].leg_style = RDLibrary.player_leg_wear[team_index[t]][skater[t][x].skater_index];
		skater[t][x].leg_sock_color = RDLibrary.player_sock_type[team_index[t]][skater[t][x].skater_index];
		// on the far straightaway, jammers behind the pack, going counter-clockwise
		float start_x = 1.5f - (x - 1) * 0.6f - t * 0.3f;
		// Slot 0, the jammer, starts at 2.4 for team 0 or 2.9 for team 1, behind the pack.
		if (x == 0) {
			start_x = 2.4f + t * 0.5f;
		}
		// z is 2.2 + 0.4 = 2.6 when slot + team is even and 3.2 when it is odd, so alternate
		// skaters take the inner and outer lines.
		skater[t][x].start_vector = new Vector3(start_x, 0.5f, RDLibrary.venue_min_radius[venue_index] + 0.4f + ((x + t) % 2) * 0.6f);
		balls[t][x].transform.position = skater[t][x].start_vector;
		skater[t][x].BuildBody();
		// Uses `size`, which `BuildBody` sets on the line above, so the two lines must stay in
		// this order.
		skater[t][x].sc.radius = skater[t][x].size * .08f;
		skater[t][x].skr_y_down = skater[t][x].sc.radius;
		// Resets the start height to the sphere's radius, so that `ResetTeams` sets the ball down
		// resting on y = 0.
		skater[t][x].start_vector.y = skater[t][x].sc.radius;
		skater[t][x].SetPlusOneMesh(team_index[t], team_jersey[t]);
		// Only the hand-steered skater gets a camera. It starts inactive.
		if (!skater[t][x].auto) {
			skater[t][x].AddCamera();
			skater[t][x].cam_go.SetActive(false);
		}
	}

	/// <summary>
	/// Activates only the chosen venue.
	/// </summary>
	private void ShowVenue() {
		for (int i = 0; i < venue.Length; i++) {
			venue[i].SetActive(i == venue_index);
		}
		if (venue_index == 0) {
			venue[0].GetComponentInChildren<MeshRenderer>().material.mainTexture = Resources.Load(RDLibrary.venue_track_texture_string[0][banked_track_texture]) as Texture;
		}
		// A non-null first ball means the level was hidden rather than destroyed. Only the team 0
		// slots whose stored substitute differs from the built one are destroyed and rebuilt.
		if (balls[0][0] != null) {
			// a level that HideLevel hid, with the substitutes put in from the locker room
			SetLevelActive(true);
			go_build_level = false;
			for (int x = 0; x < skaters; x++) {
				if (skater[0][x].skater_index != PlayerPrefs.GetInt("player_current[" + team_index[0] + "][" + x + "]", x)) {
					DestroySkater(0, x);
					BuildSkater(0, x);
				}
			}
		}
	}

	private void HideLevel() {
		SetLevelActive(false);
		venue[venue_index].SetActive(false);
		HideBonuses();
	}

	private void HideBonuses() {
		whip_go.SetActive(false);
		grenade_go.SetActive(false);
		land_mine_go.SetActive(false);
	}

	/// <summary>
	/// Indicators are switched only on jammers.
	/// </summary>
	private void SetLevelActive(bool a) {
		for (int t = 0; t < 2; t++) {
			for (int x = 0; x < skaters; x++) {
				balls[t][x].SetActive(a);
				skater[t][x].skr.SetActive(a);
				skater[t][x].shoulder.SetActive(a);
				skater[t][x].hip.SetActive(a);
				if (skater[t][x].is_jammer) {
					skater[t][x].indicator.SetActive(a);
					skater[t][x].indicator_ref.SetActive(a);
				}
			}
		}
		the_ref.gameObject.SetActive(a);
	}

	/// <summary>
	/// Nulls every ball so `ShowVenue` takes the fresh build path next time. The referee's body is
	/// removed before its GameObject is destroyed.
	/// </summary>
	private void DestroyLevel() {
		for (int t = 0; t < 2; t++) {
			for (int x = 0; x < skaters; x++) {
				if (balls[t][x] != null) {
					DestroySkater(t, x);
					balls[t][x] = null;
				}
			}
		}
		if (the_ref != null) {
			the_ref.RemoveBody();
			Destroy(the_ref.gameObject);
			the_ref = null;
		}
		for (int i = 0; i < venue.Length; i++) {
			venue[i].SetActive(false);
		}
		HideBonuses();
		// no jam runs without a level: the next one enters with the end-of-jam countdown
		run = false;
		round_over = true;
		round_started = false;
		collisions_started = false;
		do_endofjam_count = false;
	}

	/// <summary>
	/// The skater's body is destroyed before its ball GameObject.
	/// </summary>
	private void DestroySkater(int t, int x) {
		skater[t][x].DestroyBody();
		Destroy(balls[t][x]);
	}

	/// <summary>
	/// Zeroes both scores, kill counts and `scored` flags, and puts the clock back to 2:00 before
	/// setting `run` again.
	/// </summary>
	private void HideEndOfJamAndResetLevel() {
		ui_endofjam_go.SetActive(false);
		ui_play_go.SetActive(true);
		ButtonView(true);
		for (int t = 0; t < 2; t++) {
			score[t] = 0;
			kill_count[t] = 0;
			ui_score[t].text = "0";
			ui_score_bg[t].text = "0";
			for (int x = 0; x < skaters; x++) {
				scored[t][x] = false;
			}
		}
		timer = JAM_LENGTH;
		f_min = timer / 60;
		f_sec = timer - ((int)f_min * 60);
		min = (int)f_min;
		sec = (int)f_sec;
		HideBonuses();
		whip_on_board = false;
		whip_used = true;
		grenade_on_board = false;
		grenade_used = true;
		do_grenade = false;
		throw_grenade = false;
		land_mine_on_board = false;
		land_mine_armed = false;
		ui_bonus.enabled = false;
		do_endofjam_count = false;
		round_over = false;
		round_started = false;
		run = true;
	}

	/// <summary>
	/// The hand-held link object is destroyed only while `skr_hj_enabled` is true. Every skater
	/// returns to its start vector with full stamina and cleared scoring angles.
	/// </summary>
	private void ResetTeams() {
		for (int t = 0; t < 2; t++) {
			for (int x = 0; x < skaters; x++) {
				skatr s = skater[t][x];
				// `skr_hj` is destroyed only while `skr_hj_enabled` says it exists. The flag is
				// cleared on the next line either way.
				if (s.skr_hj_enabled) {
					Destroy(s.skr_hj);
				}
				s.skr_hj_enabled = false;
				s.skr_hj_pulled = false;
				s.skr_hj_did_break = false;
				s.round_started = false;
				s.round_over = false;
				s.me_thrust = s.me;
				s.steering = 0;
				s.steer = 0;
				s.thrown = false;
				s.has_grenade = false;
				s.is_down = false;
				s.kinematic = true;
				s.fall_down_timer = 0;
				s.get_up_timer = 0;
				s.got_up_timer = 0;
				// The body's rigidbody is made kinematic while the ball's rigidbody stays dynamic.
				s.skr_rb.isKinematic = true;
				s.sc.enabled = true;
				s.rb.isKinematic = false;
				s.rb.drag = 0;
				if (s.is_jammer) {
					s.indicator_mr.enabled = true;
				}
				s.stamina = s.max_stamina;
				for (int i = 0; i < s.score_angle.Length; i++) {
					s.score_angle[i] = 0;
					s.scoring_on[i] = false;
				}
				balls[t][x].transform.position = s.start_vector;
				// Zeroes the velocity left from the last jam, then adds a push of 25 along -x.
				s.rb.velocity = new Vector3(0, 0, 0);
				s.rb.AddForce(-25f, 0f, 0f);
				// Both angles get the same value, so the first position delta is 0.
				s.position_angle_last = s.scoring_angle = s.SetPositionAngle();
				s.position_delta = 0;
			}
		}
	}

	/// <summary>
	/// Sets every skater's round flags and starts the jam's thrust timer at 1.
	/// </summary>
	private void StartRound() {
		for (int t = 0; t < 2; t++) {
			for (int x = 0; x < skaters; x++) {
				skater[t][x].round_started = true;
				skater[t][x].round_over = false;
			}
		}
		round_started = true;
		collisions_started = true;
		jam_started_thrust_timer = 1f;
		jam_started_thrust_speed = 0.01f;
		jam_started_thrust_next = 0;
		audio.PlayOneShot(whistle);
	}
}
