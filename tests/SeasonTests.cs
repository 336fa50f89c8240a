using UnityEngine;
using UnityEngine.UI;
using Xunit;

// a season, then the rules of its standings and playoffs
public class SeasonTests
{
	[Fact]
	public void a_new_seasons_match_result_is_recorded_and_kept_over_a_restart()
	{
		using (Play p = Derby.Returning())
		{
			p.Tap(400, 400); // new season
			p.Tap(700, 40);  // team select ok
			int[] teams = p.Get<int[]>("season_team_indeces");
			// A schedule slot holds an index into season_team_indeces, not a team.
			int opponent = teams[p.Get<int[]>("season_schedule_teams")[0]];
			string screen = p.Show();
			Assert.Contains("schedule_team_name[0]: " + RDLibrary.team_name[opponent], screen);
			// Every team starts 0-0, so even the last row reads 0-0.
			Assert.Contains("standings_result[7]: 0-0", screen);
			p.Tap(700, 40);  // play the next match
			// The player's team is slot 0, the home side.
			Assert.Equal(new[] { 0, opponent }, p.Get<int[]>("team_index"));
			Derby.PlayUntil(p, () => p.Get<Text>("endofjam_back").text == "done");
			int home = p.Get<int>("home_score"), away = p.Get<int>("away_score");
			// Anything but a home win, a tie too, is written as a loss.
			string result = (home > away ? "W" : "L") + home + "-" + away;
			// Right after the match a 3-2 win reads "W 3-2"; after the restart it reads "W3-2".
			Assert.Contains("schedule_team_result[0]: " + result.Insert(1, " "), p.Show());
			Assert.Equal(home > away ? 1 : 0, p.Get<int[]>("season_standings_won")[0]);
			p.Tap(400, 300); // done
			p.Restart();
			Assert.Equal(1, p.Get<int>("season_next_match"));
			Assert.Equal(home > away ? 0 : 1, p.Get<int[]>("season_standings_lost")[0]);
			Assert.Contains("schedule_team_result[0]: " + result, p.Show());
			Assert.Contains("main_panel_season: continue season", p.Show());
		}
	}

	// a new season whose last regular match comes next, with these standings (7 games each) before it
	private static Play LastMatch(int[] won, int opponent)
	{
		Play p = new Play();
		p.Call("NewSeason");
		p.Get<int[]>("season_schedule_teams")[7] = opponent;
		p.Set("season_next_match", 7);
		// Run after the schedule change, so the pairings use the new opponent for the last match.
		p.Call("SetSeasonPairings");
		for (int a = 0; a < 8; a++)
		{
			p.Get<int[]>("season_standings_won")[a] = won[a];
			// Seven games each, so a team with 5 won has 2 lost.
			p.Get<int[]>("season_standings_lost")[a] = 7 - won[a];
		}
		return p;
	}

	[Fact]
	public void standings_rank_by_win_percentage_and_ties_by_the_later_team()
	{
		using (Play p = new Play())
		{
			p.Call("NewSeason");
			int[] won = { 1, 2, 1, 0, 0, 0, 0, 0 }, lost = { 1, 0, 1, 2, 0, 0, 0, 0 };
			// The test sets the percentages itself: 1-1 is .5, 2-0 is 1, and no games counts as 0.
			float[] pct = { .5f, 1, .5f, 0, 0, 0, 0, 0 };
			won.CopyTo(p.Get<int[]>("season_standings_won"), 0);
			lost.CopyTo(p.Get<int[]>("season_standings_lost"), 0);
			pct.CopyTo(p.Get<float[]>("season_standings_wlpct"), 0);
			p.Call("SetSeasonStandings");
			// Team 1 at 1.0 leads; teams 2 and 0 tie at .5 and the later team goes first; teams 3
			// to 7, all at 0, come out 7 down to 3, leaving team 3 at 0-2 last.
			Assert.Equal(new[] { 1, 2, 0, 7, 6, 5, 4, 3 }, p.Get<int[]>("season_standings_team"));
			Assert.Equal("2-0", p.g.standings_result[0].text);
			Assert.Equal("0-2", p.g.standings_result[7].text);
		}
	}

	[Fact]
	public void second_place_plays_third_then_wins_the_final()
	{
		// after the last match: team 1 7 or 8 wins, team 0 6, team 2 4 or 5, team 3 2 or 3, the rest 0 or 1
		using (Play p = LastMatch(new[] { 5, 7, 4, 2, 0, 0, 0, 0 }, 7))
		{
			int[] teams = p.Get<int[]>("season_team_indeces");
			// Winning the last match puts team 0 at 6-2, second behind team 1.
			p.Call("SetSeason", 1);
			Assert.True(p.Get<bool>("season_playoff"));
			Assert.Equal(new[] { 1, 0, 2, 3 }, p.Get<int[]>("playoff_round_0_teams"));
			// Second place plays third, so the opponent is team 2.
			Assert.Equal(teams[2], p.Get<int>("playoff_opponent"));
			Assert.Equal(teams[2], PlayerPrefs.GetInt("playoff_opponent", -1));
			Assert.Equal("playoff", p.g.season_over_message.text);
			p.Call("SetSeason", 1); // round 0 won: the final against the winner of 1 v 4
			int[] final = p.Get<int[]>("playoff_round_1_teams");
			Assert.Equal(0, final[1]);
			// The test does not play the other semifinal, so either team 1 or team 3 may reach the
			// final.
			Assert.Contains(final[0], new[] { 1, 3 });
			Assert.Equal(teams[final[0]], p.Get<int>("playoff_opponent"));
			p.Tap(400, 400); // continue season: the playoff panel
			p.Call("SetSeason", 1);
			Assert.True(p.Get<bool>("season_over"));
			Assert.True(p.Get<bool>("season_won"));
			Assert.Equal(2, p.Get<int>("playoff_round"));
			Assert.Equal(RDLibrary.team_icon[teams[0]], p.g.playoff_winner.texture.name);
			p.Set("season_match", true);
			p.Set("state", 1);
			p.Call("ChangeState", 2); // back on the main menu from the final: the prize and a star explosion every 3 s
			p.Wait(10);
			int stars = 0;
			foreach (GameObject go in Host.Objects)
			{
				foreach (Component c in Host.Components(go))
				{
					if (c is RawImage r && r.texture != null && r.texture.name == "Texture/gold_star")
					{
						stars++;
					}
				}
			}
			Assert.InRange(stars, 1, 50); // one explosion's stars at a time
			p.Tap(700, 40); // next: the main menu alone
			Assert.True(Host.IsActive(p.Get<GameObject>("main_panel_go")));
			Assert.False(Host.IsActive(p.Get<GameObject>("main_season_panel_go")));
			Assert.False(Host.IsActive(p.Get<GameObject>("main_playoff_panel_go")));
		}
	}

	[Fact]
	public void first_place_plays_fourth_and_a_playoff_loss_ends_the_season()
	{
		// after the last match: team 0 8 wins, team 1 6 or 7, team 2 4 or 5, team 3 2 or 3, the rest 0 or 1
		using (Play p = LastMatch(new[] { 7, 6, 4, 2, 0, 0, 0, 0 }, 7))
		{
			p.Call("SetSeason", 1);
			Assert.Equal(new[] { 0, 1, 2, 3 }, p.Get<int[]>("playoff_round_0_teams"));
			Assert.Equal(p.Get<int[]>("season_team_indeces")[3], p.Get<int>("playoff_opponent"));
			// A loss in round 0 ends the season with the round unchanged.
			p.Call("SetSeason", 0);
			Assert.True(p.Get<bool>("season_over"));
			Assert.False(p.Get<bool>("season_won"));
			Assert.Equal(0, p.Get<int>("playoff_round"));
		}
	}

	[Fact]
	public void fifth_place_misses_the_playoffs()
	{
		using (Play p = LastMatch(new[] { 2, 7, 6, 5, 4, 0, 0, 0 }, 5))
		{
			// Losing leaves team 0 at 2-6, behind teams 1 to 4, so fifth.
			p.Call("SetSeason", 0);
			Assert.True(p.Get<bool>("season_over"));
			Assert.False(p.Get<bool>("season_playoff"));
			Assert.DoesNotContain(0, p.Get<int[]>("playoff_round_0_teams"));
		}
	}
}
