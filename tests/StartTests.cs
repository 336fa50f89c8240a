using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void first_start_shows_the_main_menu_with_the_money_and_a_new_season()
	{
		using (Play p = new Play())
		{
			string screen = p.Show();
			Assert.Contains("main_money: $20000", screen);
			Assert.Contains("main_panel_season: new season", screen);
			Assert.DoesNotContain("Exception", p.Output);
		}
	}

	[Fact]
	public void a_saved_match_is_offered_as_continue_match_at_start()
	{
		using (Play p = new Play())
		{
			// what the end of a jam saves (FinishJam)
			PlayerPrefs.SetInt("jam", 3);
			PlayerPrefs.SetInt("home_score", 4);
			PlayerPrefs.SetInt("away_score", 7);
			PlayerPrefs.SetInt("continue_home_team", 2);
			PlayerPrefs.SetInt("continue_away_team", 5);
			PlayerPrefs.SetInt("continue_venue", 1);
			p.Restart();
			string screen = p.Show();
			Assert.Contains("continue_panel", screen.Split('\n')[0]);
			Assert.Contains("main_panel_continue: continue match", screen);
			Assert.Contains("continue_panel_jam: jam 3/5", screen);
			Assert.Contains("continue_panel_home_score: 4", screen);
			Assert.Contains("continue_panel_away_score: 7", screen);
			Assert.Contains("continue_panel_team_0: Texture/team_2_icon", screen);
			Assert.Contains("continue_panel_team_1: Texture/team_5_icon", screen);
			Assert.Contains("continue_panel_venue_name: " + RDLibrary.venue_name[1], screen);
			Assert.DoesNotContain("main_panel_season:", screen);
		}
	}
}
