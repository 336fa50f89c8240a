/*
 * Drives the main menu with taps at screen points, then checks what it shows, what it holds in the
 * game's private fields and what it writes to PlayerPrefs. Each test builds its own Play, whose
 * Dispose deletes its PlayerPrefs file, so nothing carries from one test to the next. The
 * auto-quality and saved-match tests start from Derby.Returning and call Restart to check what a
 * second run reads back.
 */
using UnityEngine;
using Xunit;

// the quality, a quick match, the links and the continue panel, then the bounds of the menus' prev and next
public class MenuTests
{
	[Fact]
	public void the_corner_touch_cycles_the_quality_and_saves_it()
	{
		using (Play p = new Play())
		{
			// Each corner tap moves the quality one step and saves it at once: the first tap gives
			// 0, very low, and the second gives 1, low.
			p.Tap(780, 590);
			Assert.Contains("ui_quality: very low", p.Show());
			Assert.Equal(0, PlayerPrefs.GetInt("quality", -1));
			p.Tap(780, 590);
			Assert.Contains("ui_quality: low", p.Show());
			Assert.Equal(1, PlayerPrefs.GetInt("quality", -1));
		}
	}

	[Fact]
	public void auto_quality_steps_down_at_a_slow_frame_rate_and_up_at_a_fast_one()
	{
		using (Play p = Derby.Returning())
		{
			Derby.ToLockerRoom(p);
			p.Tap(750, 30);
			Time.timeScale = 3f; // 17 frames a second of game time
			// Seventy seconds at this rate bring quality_last down to 4, and the restart then
			// checks that the value was saved rather than only held in the field.
			p.Wait(70);
			Assert.Equal(4, p.Get<int>("quality_last"));
			p.Restart();
			Assert.Equal(4, p.Get<int>("quality_last"));
			Derby.ToLockerRoom(p);
			p.Tap(750, 30);
			Time.timeScale = 0.9f; // 56 frames a second
			p.Wait(64);
			// At the faster rate the same measure steps quality_last up by one, from the 4 kept
			// over the restart to 5, and saves it.
			Assert.Equal(5, p.Get<int>("quality_last"));
			Assert.Equal(5, PlayerPrefs.GetInt("quality_last", -1));
		}
	}

	[Fact]
	public void a_quick_match_takes_both_teams_chosen_and_the_venue_to_the_locker_room()
	{
		using (Play p = new Play())
		{
			p.Tap(600, 500);
			// Home starts on team 0 and away on team 1, so next, next, prev gives 1, 2, 1 for home
			// and 2, 3, 2 for away: the { 1, 2 } checked below.
			p.Tap(260, 150); p.Tap(260, 150); p.Tap(170, 150); // home: next, next, prev
			p.Tap(610, 150); p.Tap(610, 150); p.Tap(500, 150); // away: next, next, prev
			p.Tap(700, 40);
			p.Tap(480, 300); // venue 2
			Assert.Equal(new[] { 1, 2 }, p.Get<int[]>("team_index"));
			Assert.Equal(2, p.Get<int>("venue_index"));
			string screen = p.Show();
			Assert.StartsWith("objects: UI_locker", screen);
			Assert.Contains("locker_room_team_icon: Texture/team_1_icon", screen);
			Assert.Contains("locker_room_opponent: Texture/team_2_icon", screen);
		}
	}

	[Fact]
	public void the_main_menus_address_and_a_teams_link_open_their_urls()
	{
		using (Play p = new Play())
		{
			p.Tap(400, 30);
			Assert.Contains("OpenURL: http://www.lorlavex.example", p.Output);
			p.Tap(600, 500);
			p.Tap(550, 340); // the away team's logo: team 1
			Assert.Contains("OpenURL: " + RDLibrary.team_link[1], p.Output);
		}
	}

	[Fact]
	public void a_saved_match_is_offered_at_start_and_resumed_by_the_continue_touch()
	{
		using (Play p = Derby.Returning())
		{
			p.Tap(600, 500);
			// From the default away team 1, two nexts give team 3.
			p.Tap(610, 150); p.Tap(610, 150); // away: team 3
			p.Tap(700, 40);
			p.Tap(300, 300); // venue 1
			Derby.PlayUntil(p, () => p.Get<int>("jam") == 2);
			int home = p.Get<int>("home_score"), away = p.Get<int>("away_score");
			p.Restart();
			// A restart alone leaves team_index at its start value; only the continue touch brings
			// back the saved teams, venue and jam.
			Assert.Equal(new[] { 0, 1 }, p.Get<int[]>("team_index"));
			string screen = p.Show();
			// The first line of Show lists the objects on screen, so the continue panel must be up
			// as soon as the game loads.
			Assert.Contains("continue_panel", screen.Split('\n')[0]);
			Assert.Contains("main_panel_continue: continue match", screen);
			Assert.Contains("continue_panel_jam: jam 2/5", screen);
			Assert.Contains("continue_panel_home_score: " + home, screen);
			Assert.Contains("continue_panel_away_score: " + away, screen);
			Assert.Contains("continue_panel_team_0: Texture/team_0_icon", screen);
			Assert.Contains("continue_panel_team_1: Texture/team_3_icon", screen);
			Assert.Contains("continue_panel_venue_name: " + RDLibrary.venue_name[1], screen);
			// While a match is saved, the season button is not shown.
			Assert.DoesNotContain("main_panel_season:", screen);
			p.Tap(500, 200);
			Assert.Equal(new[] { 0, 3 }, p.Get<int[]>("team_index"));
			Assert.Equal(1, p.Get<int>("venue_index"));
			Assert.Equal(2, p.Get<int>("jam"));
			Assert.Contains("locker_room_opponent: Texture/team_3_icon", p.Show());
			p.Tap(100, 30); // back to the main menu, then a quick match of the teams the team panel shows
			p.Tap(600, 500);
			// After the resume the quick match panel starts from the resumed teams, so the next
			// quick match keeps team 3 as the away side.
			Assert.Contains("main_panel_select_team_1: Texture/team_3_icon", p.Show());
			p.Tap(700, 40);
			p.Tap(100, 300);
			Assert.Equal(new[] { 0, 3 }, p.Get<int[]>("team_index"));
		}
	}

	[Fact]
	public void the_quick_match_teams_wrap_at_both_ends()
	{
		using (Play p = new Play())
		{
			p.Tap(600, 500);
			p.Tap(170, 150); // home prev from 0
			// Prev from the first team wraps to the last index, and next from the last wraps back
			// to 0.
			Assert.Equal(RDLibrary.team_name.Length - 1, p.Get<int>("new_game_team_0"));
			p.Tap(260, 150); // home next from the last
			Assert.Equal(0, p.Get<int>("new_game_team_0"));
			// The away side starts on team 1, so it takes two prevs to wrap.
			p.Tap(500, 150); p.Tap(500, 150); // away prev from 1, then from 0
			Assert.Equal(RDLibrary.team_name.Length - 1, p.Get<int>("new_game_team_1"));
			p.Tap(610, 150);
			Assert.Equal(0, p.Get<int>("new_game_team_1"));
			// Both sides may hold the same team, and the away icon follows the index.
			Assert.Contains("main_panel_select_team_1: Texture/team_0_icon", p.Show());
		}
	}

	[Fact]
	public void the_season_team_select_wraps_at_both_ends()
	{
		using (Play p = new Play())
		{
			p.Tap(400, 400);
			p.Tap(350, 150); // prev from 0
			// The season list wraps as well, and its choice is written to new_game_team_0, the
			// field the quick match's home side uses.
			Assert.Contains("main_season_select_team: Texture/team_10_icon", p.Show());
			p.Tap(450, 150); // next from the last
			Assert.Contains("main_season_select_team: Texture/team_0_icon", p.Show());
			Assert.Equal(0, p.Get<int>("new_game_team_0"));
		}
	}
}
