/*
 * These tests drive the game through a Play, which taps screen points, presses keys and lets time
 * pass, and they read or overwrite the game's own state by field name with Get and Set. Together
 * they follow a match from the pre-jam countdown through scoring, the clock running out and the
 * end-of-jam panel to overtime or a win and the main menu, plus the tutorial, substitutions, the
 * no-ads panel and the keyboard shortcuts. Most tests start from Derby's helpers, and each
 * disposes its Play with using.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JamTests
{
	[Fact]
	public void a_jam_starts_after_the_countdown_scores_ends_by_the_clock_counts_into_the_match_and_the_next_follows()
	{
		using (Play p = Derby.Level())
		{
			// Derby.Level has only tapped start, so four seconds in, the level is still in its
			// pre-jam countdown.
			p.Wait(4);
			Assert.True(p.Get<bool>("round_over")); // the end-of-jam panel counts down
			Assert.Contains("endofjam_jam: 1/5", p.Show());
			// The total is now 7.5 s after start, the same wait Derby.Jam uses to reach a running
			// jam.
			p.Wait(3.5f);
			Assert.True(p.Get<bool>("round_started"));
			Assert.False(p.Get<bool>("round_over"));
			p.Wait(20);
			int[] score = p.Get<int[]>("score");
			Assert.True(score[0] + score[1] > 0);
			// The clock is reset to 120 s (checked below), so 20 s of play leaves about 100; the
			// bound of 101 leaves room for frame steps.
			Assert.True(p.Get<float>("timer") < 101);
			p.Set("timer", 0.3f); // the clock runs out
			p.Wait(0.4f);
			Assert.True(p.Get<bool>("round_over"));
			Assert.Equal(2, p.Get<int>("jam"));
			// The wait allows 0.1 s for every point plus 3 s; for example, 5 home and 3 away
			// points give 0.8 + 3 = 3.8 s before the totals are checked.
			int home = score[0], away = score[1];
			p.Wait(home * 0.1f + away * 0.1f + 3);
			Assert.Equal(home, p.Get<int>("home_score"));
			Assert.Equal(away, p.Get<int>("away_score"));
			string screen = p.Show();
			Assert.Contains("endofjam_score[0]: " + home, screen);
			Assert.Contains("endofjam_score[1]: " + away, screen);
			Assert.Contains("endofjam_jam: 2/5", screen);
			// At this point the next jam is being set up: shown scores are back to "0", the clock
			// is 120, and every skater is up with full stamina.
			p.Wait(5.2f); // the next jam's countdown: a clean level waits for its start
			Assert.False(p.Get<bool>("round_over"));
			Assert.False(p.Get<bool>("round_started"));
			Assert.Equal("0", p.Get<Text[]>("ui_score")[0].text);
			Assert.Equal("0", p.Get<Text[]>("ui_score")[1].text);
			Assert.Equal(120f, p.Get<float>("timer"));
			foreach (skatr[] team in Derby.Skaters(p))
			{
				foreach (skatr k in team)
				{
					Assert.False(k.is_down);
					Assert.Equal(k.max_stamina, k.stamina);
				}
			}
			// 5.2 + 2.5 s after the jam ended, which is past the countdown, so the next jam is
			// running.
			p.Wait(2.5f);
			Assert.True(p.Get<bool>("round_started"));
			Assert.DoesNotContain("Exception", p.Output);
		}
	}

	// the last jam ends, just after its countdown, with these points
	private static void LastJam(Play p, int home, int away)
	{
		p.Wait(5.1f);
		Assert.False(p.Get<bool>("round_over"));
		// Setting jam to 5 makes this the last of the five jams shown as "n/5"; the score writes
		// only take effect because Get hands back the game's own array.
		p.Set("jam", 5);
		p.Get<int[]>("score")[0] = home;
		p.Get<int[]>("score")[1] = away;
		Derby.EndJam(p, 4);
	}

	[Fact]
	public void a_tie_after_the_last_jam_goes_to_overtime_and_another_jam()
	{
		using (Play p = Derby.Level())
		{
			LastJam(p, 2, 2);
			Assert.False(p.Get<bool>("match_over"));
			Assert.Contains("endofjam_jam: ot", p.Show());
			// A tie pays nothing, so money stays at 20000; compare 20300 after a win below.
			Assert.Equal(20000, p.Get<int>("money"));
			p.Wait(8);
			Assert.True(p.Get<bool>("round_started"));
			Assert.False(p.Get<bool>("round_over"));
		}
	}

	[Fact]
	public void a_match_won_after_the_last_jam_pays_its_prize_and_the_main_menu_reveals_the_next_unlocked_item_then_adds_the_venue_star()
	{
		using (Play p = Derby.Level())
		{
			LastJam(p, 3, 1);
			Assert.True(p.Get<bool>("match_over"));
			Assert.Equal(3, p.Get<int>("home_score"));
			// A win adds 300: 20000 + 300 = 20300.
			Assert.Equal(20300, p.Get<int>("money"));
			Assert.Contains("endofjam_jam_title: win!", p.Show());
			Assert.Equal(1, PlayerPrefs.GetInt("won[0][1]", 0));
			Assert.True(p.Get<RawImage[]>("win_icon")[0].enabled);
			p.Tap(400, 300); // done: the main menu, the level gone
			Assert.Equal(2, p.Get<int>("state"));
			Assert.Null(p.Get<GameObject[][]>("balls")[0][0]);
			Assert.False(Host.IsActive(p.Get<GameObject[]>("venue")[0]));
			string screen = p.Show();
			Assert.Contains("main_unlock_item_text: " + RDLibrary.team_name[1] + " unlocked", screen);
			Assert.Equal(1, p.Get<int>("next_unlocked"));
			Assert.Equal(1, PlayerPrefs.GetInt("add_star", 0)); // waits for the reveal to close
			p.Tap(400, 300);
			p.Wait(0.1f);
			// Closing the reveal and letting one frame pass clears add_star and lights star
			// [0][1].
			Assert.Equal(0, PlayerPrefs.GetInt("add_star", 0));
			Assert.True(p.Get<RawImage[][]>("stars")[0][1].enabled);
			Assert.Contains("Texture/gold_star", p.Show());
			// a win with every item unlocked: no reveal
			p.Set("next_unlocked", 23);
			// Both the field and the stored value are set to 23, so the next win has no item to
			// reveal and the count stays 23.
			PlayerPrefs.SetInt("next_unlocked", 23);
			Derby.ToLockerRoom(p);
			p.Tap(750, 30);
			LastJam(p, 3, 1);
			p.Tap(400, 300);
			Assert.False(Host.IsActive(p.Get<GameObject>("main_unlock_panel")));
			Assert.Equal(23, PlayerPrefs.GetInt("next_unlocked", 0));
			Assert.DoesNotContain("Exception", p.Output);
		}
	}

	[Fact]
	public void the_tutorial_shows_on_a_first_game_steps_on_a_tap_and_is_skipped_by_next()
	{
		using (Play p = new Play())
		{
			Derby.ToLockerRoom(p);
			p.Tap(750, 30);
			p.Set("tutorial_auto_steer_timer", 0f); // the steer step as the jam starts, before the jammer can reach a bonus on the lanes
			p.Wait(7.5f); // countdown, start, then the steer step
			Assert.True(p.Get<bool>("tutorial_on"));
			Assert.Contains("tutorial_text: " + "touch and hold the right half of the screen to steer", p.Show());
			Assert.Equal(120f, p.Get<float>("timer")); // no clock while the tutorial shows
			p.Tap(400, 300);
			Assert.Contains("tutorial_text: hold right of center", p.Show());
			p.Tap(400, 300);
			Assert.DoesNotContain("tutorial_text", p.Show());
			p.Tap(700, 360); // NEXT between two texts
			Assert.False(p.Get<bool>("tutorial_on"));
			Assert.False(p.Get<bool>("tutorial_show"));
			Assert.Equal(1, PlayerPrefs.GetInt("tutorial_shown", 0));
			Assert.Equal(1f, Time.timeScale);
			p.Wait(2.5f);
			Assert.True(p.Get<bool>("round_started"));
			p.Wait(2);
			Assert.True(p.Get<float>("timer") < 119);
			Assert.DoesNotContain("tutorial_text", p.Show());
			Assert.Contains("ui_score[0]: 0\nui_score[1]: 0", p.Show());
			// tutorial_shown stays 1 across Restart, so even 10.2 s in, past the 7.5 s at which
			// the steer step showed above, no tutorial starts.
			p.Restart();
			Derby.ToLockerRoom(p);
			p.Tap(750, 30);
			p.Wait(10.2f);
			Assert.False(p.Get<bool>("tutorial_on"));
		}
	}

	[Fact]
	public void a_substitution_from_the_end_of_jam_goes_to_the_locker_room_and_back_to_the_same_level()
	{
		using (Play p = Derby.Jam())
		{
			Derby.EndJam(p, 4);
			// Both are kept so that Assert.Same can show that returning from the locker room
			// reuses the level's objects rather than building new ones.
			GameObject ball = p.Get<GameObject[][]>("balls")[0][0];
			GameObject venue = p.Get<GameObject[]>("venue")[0];
			p.Tap(200, 150); // sub
			// State numbers seen in these tests: 0 is the locker room, 1 is play and 2 is the main
			// menu.
			Assert.Equal(0, p.Get<int>("state"));
			Assert.False(Host.IsActive(ball));
			Assert.False(Host.IsActive(venue));
			p.Tap(750, 30);
			Assert.Equal(1, p.Get<int>("state"));
			Assert.Same(ball, p.Get<GameObject[][]>("balls")[0][0]);
			Assert.True(Host.IsActive(ball));
			Assert.True(Host.IsActive(venue));
			p.Wait(8);
			Assert.True(p.Get<bool>("round_started"));
			// The substitution does not reset the match: play resumes at jam 2.
			Assert.Equal(2, p.Get<int>("jam"));
			Assert.DoesNotContain("Exception", p.Output);
		}
	}

	[Fact]
	public void a_skater_put_in_at_a_substitution_skates_the_next_jam()
	{
		using (Play p = Derby.Jam())
		{
			Derby.EndJam(p, 4);
			p.Tap(200, 150); // sub
			p.Tap(400, 30); // mod mode on the jammer
			p.Tap(700, 220); // hire Faye Stone
			// The hire puts skater 5 in the jammer's slot, and after start the jammer on track is
			// that skater.
			Assert.Equal(5, p.Get<int[]>("locker_room_skater_current")[0]);
			p.Tap(750, 30);
			Assert.Equal(5, Derby.Skaters(p)[0][0].skater_index);
		}
	}

	[Fact]
	public void the_no_ads_panel_buys_nothing_and_the_way_to_the_locker_room_shows_an_interstitial()
	{
		using (Play p = Derby.Jam())
		{
			Derby.EndJam(p, 4);
			p.Tap(700, 30); // no ads
			Assert.True(Host.IsActive(p.Get<GameObject>("ad_unlock_panel")));
			Assert.False(Host.IsActive(p.Get<GameObject>("endofjam_bg_go")));
			p.Tap(560, 250); // buy
			Assert.True(p.Get<bool>("show_ads"));
			Assert.False(Host.IsActive(p.Get<GameObject>("ad_unlock_panel")));
			Assert.True(Host.IsActive(p.Get<GameObject>("endofjam_bg_go")));
			Assert.DoesNotContain("interstitial shown", p.Output);
			p.Wait(0.1f);
			p.Tap(200, 150); // sub
			Assert.Contains("interstitial shown", p.Output);
		}
	}

	[Fact]
	public void in_play_z_and_x_zoom_t_starts_the_round_c_toggles_the_follow_camera_and_w_whips()
	{
		using (Play p = new Play())
		{
			Derby.ToLockerRoom(p);
			p.Tap(750, 30);
			// A new Play has no tutorial_shown value, yet at 5.2 s the jam still waits, so T is
			// what starts it.
			p.Wait(5.2f); // the countdown is over, the jam waits for its start
			Assert.False(p.Get<bool>("round_started"));
			Camera cam = p.Get<Camera>("cam");
			p.Key("Z");
			// The zoom values are traced as 3 − 1.2 × 0.9 = 1.92 after Z and 3 − 1.2 × 1 = 1.8
			// after X.
			Assert.Equal(3 - 1.2f * 0.9f, cam.orthographicSize, 3);
			p.Key("X");
			Assert.Equal(3 - 1.2f * 1f, cam.orthographicSize, 3);
			p.Key("T");
			Assert.True(p.Get<bool>("round_started"));
			p.Key("C");
			Assert.True(p.Get<bool>("follow"));
			Assert.False(cam.enabled);
			Assert.True(Host.IsActive(Derby.Skaters(p)[0][0].cam_go));
			p.Key("C");
			Assert.False(p.Get<bool>("follow"));
			Assert.True(cam.enabled);
			// whip_used is cleared first, so the test can see W set it.
			p.Set("whip_used", false);
			p.Key("W");
			Assert.True(p.Get<bool>("whip_used"));
			Assert.Contains("ui_command: whip", p.Show());
		}
	}

	[Fact]
	public void in_the_locker_room_the_arrows_u_j_i_b_and_s_select_change_and_leave()
	{
		using (Play p = new Play())
		{
			Derby.ToLockerRoom(p);
			p.Key("RightArrow");
			Assert.Equal(1, p.Get<int>("locker_room_girl_selected"));
			p.Key("LeftArrow");
			Assert.Equal(0, p.Get<int>("locker_room_girl_selected"));
			p.Key("U"); // the jersey panel
			Assert.Equal(1, p.Get<int>("locker_room_girl_part_selected"));
			Assert.True(Host.IsActive(p.Get<GameObject>("part_panel_go")));
			Assert.True(p.Get<RawImage[][]>("p_ic")[1][0].enabled);
			skatr girl = p.Get<skatr[]>("locker_room_girl_skatr")[0];
			int style = girl.jersey_style;
			p.Key("J");
			Assert.Equal(style + 1, girl.jersey_style);
			p.Key("I");
			Assert.False(Host.IsActive(p.Get<GameObject>("part_panel_go")));
			p.Key("B");
			Assert.Equal(2, p.Get<int>("state"));
			// From the main menu, S opens the locker room, and a second S starts play.
			p.Key("S");
			Assert.Equal(0, p.Get<int>("state"));
			p.Key("S");
			Assert.Equal(1, p.Get<int>("state"));
			Assert.DoesNotContain("Exception", p.Output);
		}
	}
}
