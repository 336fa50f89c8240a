/*
 * Checks the rules for scoring, hits, knock-downs, money and the bonus items. Each test either
 * sets skaters' fields directly and calls the game's private rule methods through Play.Call, or
 * lets frames run with Wait. The skatr arrays from Derby.Skaters are indexed [team][skater], and
 * [0][0] is the jammer that the helpers drive. Values the game holds in arrays, such as score and
 * kill_count, are read once and then checked as they change, because the same array is kept.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// the rules of play, on a built level (in its countdown, where no frame runs between the set-up and the rule, or in a jam)
public class PlayRulesTests
{
	// the jammer laps blocker 2 of the other team (330 degrees more than her, from just behind) and then passes her
	private static void LapAndPass(Play p, bool on_track, bool down)
	{
		// Every skater is first put at 200 degrees and stopped, with fresh five-entry score_angle
		// and scoring_on arrays, so no earlier pass or position can count in this lap.
		skatr[][] s = Derby.Skaters(p);
		foreach (skatr[] team in s)
		{
			foreach (skatr k in team)
			{
				k.position_delta = 0;
				k.scoring_angle = 200;
				k.score_angle = new float[5];
				k.scoring_on = new bool[5];
			}
		}
		skatr jammer = s[0][0];
		jammer.ball_col.on_track = true;
		jammer.scoring_angle = 100;
		s[1][2].scoring_angle = 110;
		jammer.position_delta = 9;
		// The jammer starts 10 degrees behind the blocker at 110, and 37 scoring calls at a delta
		// of 9 add 333 degrees, more than the 330 of the lap.
		for (int i = 0; i < 37; i++)
		{
			p.Call("Do_Scoring_New");
		}
		jammer.position_delta = 0;
		// Stopping at 120 puts her 10 degrees ahead of the blocker. on_track and is_down are set
		// only now, so they decide the pass and not the lap.
		jammer.scoring_angle = 120;
		jammer.ball_col.on_track = on_track;
		jammer.is_down = down;
		p.Call("Do_Scoring_New");
	}

	[Fact]
	public void a_jammer_that_laps_an_opponent_scores_one_point_for_the_pass()
	{
		using (Play p = Derby.Level())
		{
			int[] score = p.Get<int[]>("score");
			LapAndPass(p, true, false);
			Assert.Equal(1, score[0]);
			Assert.Equal(0, score[1]);
			Assert.Equal("1", p.Get<Text[]>("ui_score")[0].text);
			Assert.True(p.Get<bool[][]>("scored")[0][2]);
			// A second scoring call with nothing changed leaves the score at 1, so a passed
			// blocker counts only once.
			p.Call("Do_Scoring_New");
			Assert.Equal(1, score[0]);
		}
	}

	[Fact]
	public void a_pass_off_the_track_turns_the_score_red_and_a_pass_while_down_scores_nothing()
	{
		using (Play p = Derby.Level())
		{
			int[] score = p.Get<int[]>("score");
			LapAndPass(p, false, false);
			Assert.Equal(0, score[0]);
			// Off the track the pass scores no point and the score text turns red. The next pass,
			// on the track but while down, sets the text back to white and still scores nothing.
			Assert.Equal(Color.red, p.Get<Text[]>("ui_score")[0].color);
			LapAndPass(p, true, true);
			Assert.Equal(0, score[0]);
			Assert.Equal(Color.white, p.Get<Text[]>("ui_score")[0].color);
		}
	}

	// the jammer's thrown right shoulder meets skater [t][x]
	private static skatr Hit(Play p, int t, int x, float stamina)
	{
		skatr[][] s = Derby.Skaters(p);
		s[0][0].Throw_Right_Shoulder();
		// A negative stamina means half the jammer's hit strength, which the hit then outweighs;
		// any other value is used as it is.
		s[t][x].stamina = stamina < 0 ? s[0][0].hit_strength / 2 : stamina;
		// Filling collision slot 0 as a contact with [t][x] lets Do_Collision(0, 0) judge the hit
		// without the two balls having to meet.
		s[0][0].b_col[0].collided = true;
		s[0][0].b_col[0].other_t = t;
		s[0][0].b_col[0].other_x = x;
		p.Call("Do_Collision", 0, 0);
		return s[t][x];
	}

	[Fact]
	public void a_thrown_hit_on_a_skater_with_stamina_left_takes_its_strength_from_her_stamina_and_pushes_her()
	{
		using (Play p = Derby.Level())
		{
			skatr jammer = Derby.Skaters(p)[0][0];
			skatr hit = Hit(p, 1, 1, 100);
			// With 100 stamina the hit takes hit_strength off her and she stays up; the jammer's
			// throw ends and no money moves.
			Assert.Equal(100 - jammer.hit_strength, hit.stamina, 3);
			Assert.False(hit.is_down);
			Assert.False(jammer.thrown);
			Assert.Equal(0, p.Get<int>("add_money_amount"));
		}
	}

	[Fact]
	public void a_thrown_hit_without_stamina_knocks_down_pays_for_an_opponent_and_costs_for_a_teammate()
	{
		using (Play p = Derby.Level())
		{
			skatr opponent = Hit(p, 1, 1, -1);
			Assert.True(opponent.is_down);
			// A downed opponent pays ten times her strength, cut to an int, and a downed teammate
			// costs five times hers.
			int pay = (int)opponent.strength * 10;
			Assert.Equal(pay, p.Get<int>("add_money_amount"));
			skatr mate = Hit(p, 0, 1, -1);
			Assert.True(mate.is_down);
			int cost = (int)mate.strength * 5;
			Assert.Equal(cost, p.Get<int>("remove_money_amount"));
			p.Wait(1);
			// Both amounts are counted into money over frames, so after a second they are both in,
			// on top of the 20000 start.
			Assert.Equal(20000 + pay - cost, p.Get<int>("money"));
		}
	}

	[Fact]
	public void thrown_skaters_that_meet_from_opposite_sides_both_take_the_hit_and_from_the_same_side_neither()
	{
		using (Play p = Derby.Level())
		{
			skatr[][] s = Derby.Skaters(p);
			for (int x = 1; x < 3; x++)
			{
				// Skater 1 throws her right hip at the jammer's right shoulder, and skater 2
				// throws her left hip.
				if (x == 1)
				{
					s[1][x].Throw_Right_Hip();
				}
				else
				{
					s[1][x].Throw_Left_Hip();
				}
				// The jammer's stamina is set to 0 each time, so a hit on her can knock her down.
				s[0][0].stamina = 0;
				// Only x == 2, the opposite side, downs both skaters; x == 1 runs first, so the
				// jammer is not already down when her state is checked.
				Assert.Equal(x == 2, Hit(p, 1, x, 0).is_down);
				Assert.Equal(x == 2, s[0][0].is_down);
			}
		}
	}

	[Fact]
	public void a_left_shoulder_throw_with_a_bat_keeps_its_fourfold_strength_as_it_fades()
	{
		using (Play p = Derby.Jam())
		{
			skatr jammer = Derby.Skaters(p)[0][0];
			jammer.has_bat = true;
			jammer.Throw_Left_Shoulder();
			// With the bat, hit strength is four times strength times the time left on the throw,
			// so it falls with hit_timer while keeping that factor.
			float thrown_for = jammer.hit_timer;
			p.Wait(0.02f);
			Assert.True(jammer.thrown);
			Assert.True(jammer.hit_timer < thrown_for);
			Assert.Equal(4 * jammer.strength * jammer.hit_timer, jammer.hit_strength, 3);
		}
	}

	[Fact]
	public void a_skater_that_leaves_a_track_whose_name_holds_track_is_off_it()
	{
		using (Play p = Derby.Jam())
		{
			skatr jammer = Derby.Skaters(p)[0][0];
			Assert.True(jammer.ball_col.on_track);
			// Renaming the active track to track_0 gives a name that holds "track" without
			// equalling it, and lifting her ball 3 units takes her off it.
			Host.Objects.First(o => o.name == "track" && Host.IsActive(o)).name = "track_0";
			p.Get<GameObject[][]>("balls")[0][0].transform.position += new Vector3(0, 3, 0);
			p.Wait(0.02f);
			Assert.False(jammer.ball_col.on_track);
		}
	}

	[Fact]
	public void the_referee_steers_round_a_turn_and_not_on_the_straightaway_after_it()
	{
		using (Play p = Derby.Jam())
		{
			referee r = p.Get<referee>("the_ref");
			FieldInfo steer = typeof(referee).GetField("steer", BindingFlags.Instance | BindingFlags.NonPublic);
			FieldInfo steering = typeof(referee).GetField("steering", BindingFlags.Instance | BindingFlags.NonPublic);
			// steer and steering are private fields read through reflection. The loop runs at most
			// 3000 frames of 0.02 s, waits for a turn where steering is not 0, and then for the
			// first frame on a straightaway, where steer must be 0.
			bool turned = false, straight = false;
			for (int f = 0; f < 3000 && !straight; f++)
			{
				p.Wait(0.02f);
				if (!r.on_straightaway && (int)steering.GetValue(r) != 0)
				{
					turned = true;
				}
				else if (turned && r.on_straightaway)
				{
					straight = true;
					Assert.Equal(0f, (float)steer.GetValue(r));
				}
			}
			Assert.True(straight);
		}
	}

	[Fact]
	public void the_jammer_picks_up_the_whip_on_the_track_and_uses_it_with_the_whip_button()
	{
		using (Play p = Derby.Jam())
		{
			p.Set("whip_on_board", true);
			p.Set("whip_reset_timer", 10f);
			// Setting hit_whip makes the next frame take the whip off the board and show it as her
			// bonus icon, without using it.
			Derby.Skaters(p)[0][0].ball_col.hit_whip = true;
			p.Wait(0.02f);
			Assert.False(p.Get<bool>("whip_used"));
			Assert.False(p.Get<bool>("whip_on_board"));
			RawImage bonus = p.Get<RawImage>("ui_bonus");
			Assert.True(bonus.enabled);
			Assert.Equal("Texture/whip", bonus.texture.name);
			// Using the whip through its button hides the bonus icon.
			p.Tap(60, 240); // whip
			Assert.True(p.Get<bool>("whip_used"));
			Assert.False(bonus.enabled);
		}
	}

	[Fact]
	public void every_whip_grenade_and_land_mine_is_placed_on_the_lanes_of_a_straightaway()
	{
		using (Play p = Derby.Jam())
		{
			string[] bonus = { "whip", "grenade", "land_mine" };
			int[] placed = new int[3];
			// A frame counts as a placement only when an item goes from off the board to on it at
			// a height under 1. The loop ends once all three items have a placement, or after 5000
			// frames.
			for (int f = 0; f < 5000 && (placed[0] == 0 || placed[1] == 0 || placed[2] == 0); f++)
			{
				bool[] was = new bool[3];
				for (int b = 0; b < 3; b++)
				{
					was[b] = p.Get<bool>(bonus[b] + "_on_board");
				}
				p.Wait(0.02f);
				for (int b = 0; b < 3; b++)
				{
					Vector3 v = p.Get<GameObject>(bonus[b] + "_go").transform.position;
					if (!was[b] && p.Get<bool>(bonus[b] + "_on_board") && v.y < 1) // not one dropped where the jammer is
					{
						placed[b]++;
						// the lane distance as the steering fixes measure it: from the straightaway's line, or from a turn's centre
						float past_edge = Mathf.Abs(v.x) - RDLibrary.venue_straightaway_edge[0];
						// Inside the straightaway edge the excess is clamped to 0, so only z
						// counts: with |x| under the edge and z = 7 the distance is 7. Past the
						// edge, the excess in x and z together give the distance from the turn's
						// centre.
						if (past_edge < 0)
						{
							past_edge = 0;
						}
						Assert.InRange(new Vector3(past_edge, 0, v.z).magnitude, RDLibrary.venue_min_radius[0], RDLibrary.venue_max_radius[0]);
					}
				}
			}
			Assert.DoesNotContain(0, placed);
		}
	}

	[Fact]
	public void an_explosion_knocks_down_the_skaters_in_its_range_and_each_counts_a_point_for_the_other_team()
	{
		using (Play p = Derby.Jam())
		{
			skatr[][] s = Derby.Skaters(p);
			GameObject[][] balls = p.Get<GameObject[][]>("balls");
			// The blast point is 3.5 units beside an opponent blocker, inside the 5-unit range, so
			// at least one skater is hit.
			Vector3 v = balls[1][2].transform.position + new Vector3(3.5f, 0, 0);
			int[] near = new int[2];
			for (int t = 0; t < 2; t++)
			{
				for (int x = 0; x < 5; x++)
				{
					Vector3 d = balls[t][x].transform.position - v;
					if (d.magnitude < 5)
					{
						near[t]++;
					}
				}
			}
			int[] score = p.Get<int[]>("score");
			int home = score[0], away = score[1];
			p.Call("Do_Explosion", 0, v);
			// Downs are counted for the team that caused them: team 0's kill_count holds the
			// team-1 skaters in range, and team 1's holds the team-0 ones.
			Assert.Equal(near[1], p.Get<int[]>("kill_count")[0]);
			Assert.Equal(near[0], p.Get<int[]>("kill_count")[1]);
			for (int t = 0; t < 2; t++)
			{
				for (int x = 0; x < 5; x++)
				{
					// Each skater is down exactly when she is within 5 units of the blast.
					Assert.Equal((balls[t][x].transform.position - v).magnitude < 5, s[t][x].is_down);
				}
			}
			p.Wait(1.5f);
			// The kill points reach the scores over frames, and >= allows for points the running
			// jam adds in that time.
			Assert.True(score[0] >= home + near[1]);
			Assert.True(score[1] >= away + near[0]);
		}
	}

	[Fact]
	public void a_land_mine_is_armed_by_the_first_skater_on_it_and_explodes_under_the_next()
	{
		using (Play p = Derby.Jam())
		{
			skatr[][] s = Derby.Skaters(p);
			GameObject mine = p.Get<GameObject>("land_mine_go");
			p.Set("land_mine_on_board", true);
			p.Set("land_mine_reset_timer", 10f);
			mine.transform.position = new Vector3(0, 0.5f, 0);
			mine.SetActive(true);
			// The first skater on the mine only arms it: the mine stays shown with the armed
			// texture and no one is downed.
			s[1][3].ball_col.hit_land_mine = true;
			p.Wait(0.02f);
			Assert.True(p.Get<bool>("land_mine_armed"));
			Assert.True(Host.IsActive(mine));
			Assert.Equal("Texture/land_mine_armed", p.Get<MeshRenderer>("land_mine_mr").material.mainTexture.name);
			Assert.Equal(0, p.Get<int[]>("kill_count")[0] + p.Get<int[]>("kill_count")[1]);
			// Moved under team 0's blocker 2, the armed mine explodes when she steps on it. It is
			// taken off the board and hidden, and she is downed.
			mine.transform.position = p.Get<GameObject[][]>("balls")[0][2].transform.position;
			s[0][2].ball_col.hit_land_mine = true;
			p.Wait(0.02f);
			Assert.False(p.Get<bool>("land_mine_armed"));
			Assert.False(p.Get<bool>("land_mine_on_board"));
			Assert.False(Host.IsActive(mine));
			Assert.True(s[0][2].is_down);
		}
	}
}
