/*
 * Saves and restores the quality setting, an unfinished match and a season through PlayerPrefs,
 * and drives the season, playoff and locker-room screens. A season has eight slots: slot 0 is the
 * player's team, and schedules, standings, pairings and playoff brackets hold slot numbers that
 * season_team_indeces maps to RDLibrary team indices. NewSeason or LoadSeason builds that state,
 * SetSeason then takes each result, and after the eighth match it seeds a four-team playoff that
 * SetPlayoff draws. FinishJam writes the match progress that LoadGame reads back. NewSeason,
 * SetSeasonStandings and SetSeasonPairings each clear and reuse standing_holder as a scratch list.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
public partial class game : MonoBehaviour
{
	/// <summary>
	/// Reads the saved quality index and applies it to QualitySettings, then shows its name in the
	/// UI.
	/// </summary>
	private void LoadSettings(){
		qualityLevel=PlayerPrefs.GetInt("quality",qualityLevel);
		quality_last=PlayerPrefs.GetInt("quality_last",5);
		// Index 6 does not select a Unity level itself; the level stored under "quality_last"
		// (default 5) is applied instead.
		if (qualityLevel==6){
			QualitySettings.SetQualityLevel(quality_last,true);
		}else{
			QualitySettings.SetQualityLevel(qualityLevel,true);
		}
		// The label shows quality_name[qualityLevel], so index 6 needs its own name entry even
		// though level 6 is never applied.
		ui_quality.text=quality_name[qualityLevel];
	}

	/// <summary>
	/// Restores the running match totals and jam number that FinishJam saved, and fills the
	/// end-of-jam and continue panels from them.
	/// </summary>
	private void LoadGame(){
		jam=PlayerPrefs.GetInt("jam",1);
		home_score=PlayerPrefs.GetInt("home_score",0);
		away_score=PlayerPrefs.GetInt("away_score",0);
		endofjam_score[0].text=""+home_score;
		endofjam_score[1].text=""+away_score;

		endofjam_jam_title.text="next jam";
		// A jam number past total_jams means the regulation jams are used up, so the label reads
		// "ot".
		if (jam>total_jams){
			endofjam_jam.text="ot";
		}else{
			endofjam_jam.text=jam+"/"+total_jams;
		}
		// Jam 1 is the default when nothing is saved, so the continue panel is only filled once at
		// least one jam has been finished.
		if (jam!=1){
			show_main_continue=true;
			continue_team_0=PlayerPrefs.GetInt("continue_home_team",0);
			continue_team_1=PlayerPrefs.GetInt("continue_away_team",1);
			continue_venue=PlayerPrefs.GetInt("continue_venue",0);
			continue_panel_team_0.texture=Resources.Load(RDLibrary.team_icon[continue_team_0]) as Texture;
			continue_panel_team_1.texture=Resources.Load(RDLibrary.team_icon[continue_team_1]) as Texture;
			continue_panel_venue.texture=Resources.Load(RDLibrary.venue_texture[continue_venue]) as Texture;
			// Here overtime is picked by a fixed jam number of 6, not by total_jams.
			if (jam<6){
			continue_panel_jam.text="jam "+jam+"/"+total_jams;
			}else{
			continue_panel_jam.text="overtime";
			}
			continue_panel_home_score.text=""+home_score;
			continue_panel_away_score.text=""+away_score;
			continue_panel_venue_name.text=RDLibrary.venue_name[continue_venue];
		}
		// The flag that FinishJam saved decides whether the continue button resumes a season match
		// or a single match.
		if (PlayerPrefs.GetInt("season_match",0)==1){
			season_match=true;
			main_panel_continue.text="continue season";
		}else{
			season_match=false;
			main_panel_continue.text="continue match";
		}
	}

	/// <summary>
	/// Starts a season: slot 0 gets season_team and slots 1-7 get distinct random teams, then an
	/// eight-match schedule is drawn and everything is saved.
	/// </summary>
	private void NewSeason(){
		// new season
		PlayerPrefs.SetInt("season_started",1);
		PlayerPrefs.SetInt("season_team",season_team);
		// standing_holder serves as the set of teams already taken, so no team fills two slots.
		standing_holder.Clear();
		standing_holder.Add(season_team);
		season_team_indeces[0]=season_team;
		PlayerPrefs.SetInt("season_team_indeces[0]",season_team);
		for (int a=1;a<8;a++){
			bool eligible=false;
			// Rejection sampling that only ends once an unused team is drawn, so
			// RDLibrary.team_name needs at least eight entries.
			while(!eligible){
				int ti=UnityEngine.Random.Range(0,RDLibrary.team_name.Length);
				if(!standing_holder.Contains(ti)){
					season_team_indeces[a]=ti;
					standing_holder.Add(ti);
					eligible=true;
				}
			}
			PlayerPrefs.SetInt("season_team_indeces["+a+"]",season_team_indeces[a]);
		}
		for (int a=0;a<8;a++){
			// Random.Range with ints excludes the upper bound, so each opponent is a slot from 1
			// to 7; slot 0 is never scheduled, and the same slot may come up more than once.
			season_schedule_teams[a]=UnityEngine.Random.Range(1,8);
			PlayerPrefs.SetInt("season_schedule_team["+a+"]",season_schedule_teams[a]);
			schedule_team[a].texture=Resources.Load(RDLibrary.team_icon[season_team_indeces[season_schedule_teams[a]]]) as Texture;
			schedule_team_name[a].text=RDLibrary.team_name[season_team_indeces[season_schedule_teams[a]]];
			schedule_team_result[a].enabled=false;
			// Standings start in slot order with every team at 0-0; SetSeasonStandings is not run
			// until a result is in.
			standings_team[a].texture=Resources.Load(RDLibrary.team_icon[season_team_indeces[a]]) as Texture;
			standings_result[a].text="0-0";
		}
		season_over=false;
		season_next_match=0;
		PlayerPrefs.SetInt("season_next_match",0);
		next_match_team_0.texture=Resources.Load(RDLibrary.team_icon[season_team]) as Texture;
		next_match_team_1.texture=Resources.Load(RDLibrary.team_icon[season_team_indeces[season_schedule_teams[season_next_match]]]) as Texture;
		// Draws the three computer-only games that go with match 0.
		SetSeasonPairings();
		show_continue_season=true;
		main_panel_season.text="continue season";
		season_over_message.enabled=false;
		season_over_playoff_message.enabled=false;
	}

	/// <summary>
	/// Clears the in-memory flags and every season and playoff key, so LoadSeason will find no
	/// season and the button reads "new season".
	/// </summary>
	private void ResetSeason(){
		show_continue_season=false;
		season_playoff=false;
		season_next_match=0;
		playoff_round=0;
		PlayerPrefs.DeleteKey("season_started");
		PlayerPrefs.DeleteKey("season_team");
		PlayerPrefs.DeleteKey("season_next_match");
		for (int a=0;a<8;a++){
			PlayerPrefs.DeleteKey("season_team_indeces["+a+"]");
			PlayerPrefs.DeleteKey("season_schedule_team["+a+"]");
            PlayerPrefs.DeleteKey("season_schedule_result["+a+"]");
			PlayerPrefs.DeleteKey("season_standings_won["+a+"]");
			PlayerPrefs.DeleteKey("season_standings_lost["+a+"]");
		}
		PlayerPrefs.DeleteKey("playoff_round");
		playoff_opponent=0;
		for (int a=0;a<4;a++){
			PlayerPrefs.DeleteKey("playoff_round_0_teams["+a+"]");
        }
        for (int a=0;a<2;a++){
			PlayerPrefs.DeleteKey("playoff_round_1_teams["+a+"]");
        }
		PlayerPrefs.DeleteKey("playoff_opponent");
		main_panel_season.text="new season";
	}

	/// <summary>
	/// Rebuilds the season from saved keys, either the regular-season schedule and standings or,
	/// once all eight matches are played, the playoff bracket.
	/// </summary>
	private void LoadSeason(){
		if (PlayerPrefs.GetInt("season_started",0)==1){
			// season has been created in the past
			season_team=PlayerPrefs.GetInt("season_team",0);
			season_next_match=PlayerPrefs.GetInt("season_next_match",0);
			show_continue_season=true;
			for (int a=0;a<8;a++){
				// The fallbacks of a are identity mappings used when a key is absent.
				season_team_indeces[a]=PlayerPrefs.GetInt("season_team_indeces["+a+"]",a);
				season_schedule_teams[a]=PlayerPrefs.GetInt("season_schedule_team["+a+"]",a);
			}
			// season_next_match above 7 means all eight regular matches are played, so only the
			// playoff state is restored.
			if (season_next_match>7){
				season_playoff=true;
				playoff_round=PlayerPrefs.GetInt("playoff_round",0);
				for (int a=0;a<4;a++){
					playoff_round_0_teams[a]=PlayerPrefs.GetInt("playoff_round_0_teams["+a+"]",a);
				}
				// Round-1 slots are only saved once round 0 is won, so they are only read after
				// that.
				if (playoff_round>0){
					for (int a=0;a<2;a++){
						playoff_round_1_teams[a]=PlayerPrefs.GetInt("playoff_round_1_teams["+a+"]",a);
					}
				}
				playoff_opponent=PlayerPrefs.GetInt("playoff_opponent",3);
				SetPlayoff();
			}else{
				for (int a=0;a<8;a++){
				schedule_team[a].texture=Resources.Load(RDLibrary.team_icon[season_team_indeces[season_schedule_teams[a]]]) as Texture;
				schedule_team_name[a].text=RDLibrary.team_name[season_team_indeces[season_schedule_teams[a]]];
				// Only matches already played (index below season_next_match) have a stored result
				// string to show.
				if (a<season_next_match){
					schedule_team_result[a].text=PlayerPrefs.GetString("season_schedule_result["+a+"]","-");
					schedule_team_result[a].enabled=true;
				}else{
					schedule_team_result[a].enabled=false;
				}
				season_standings_won[a]=PlayerPrefs.GetInt("season_standings_won["+a+"]",0);
				season_standings_lost[a]=PlayerPrefs.GetInt("season_standings_lost["+a+"]",0);
				// Win percentage: no losses with at least one win counts as 1, no games as 0,
				// otherwise won/(won+lost); for example 3 wins and 1 loss give 0.75.
				if (season_standings_lost[a]==0){
					if (season_standings_won[a]>0){
					season_standings_wlpct[a]=1;
					}else{
					season_standings_wlpct[a]=0;
					}
				}else{
				season_standings_wlpct[a]=(float)season_standings_won[a]/(season_standings_won[a]+season_standings_lost[a]);
				}
				}

				SetSeasonStandings();
				next_match_team_0.texture=Resources.Load(RDLibrary.team_icon[season_team]) as Texture;
				next_match_team_1.texture=Resources.Load(RDLibrary.team_icon[season_team_indeces[season_schedule_teams[season_next_match]]]) as Texture;
				SetSeasonPairings();
			}
			main_panel_season.text="continue season";
	}else{
			main_panel_season.text="new season";
		}

	}

	/// <summary>
	/// Applies the player's match result, where res 0 is a loss and any other value a win, either
	/// to the playoff bracket or to the regular-season standings.
	/// </summary>
	private void SetSeason(int res){
		if (season_playoff){
			if (playoff_round==0){
				if (res==0){
					season_over=true;
					season_won=false;
				}else{
					// The semifinals are bracket positions 0 v 3 and 1 v 2; the player's slot is
					// 0, so whichever pair holds it decides which other semifinal is settled by a
					// coin flip.
					if (playoff_round_0_teams[0]==0||playoff_round_0_teams[3]==0){
						if (UnityEngine.Random.Range(0,2)==0){
							playoff_round_1_teams[1]=playoff_round_0_teams[1];
						}else{
							playoff_round_1_teams[1]=playoff_round_0_teams[2];
						}
						playoff_round_1_teams[0]=0;
                    }else{
						if (UnityEngine.Random.Range(0,2)==0){
							playoff_round_1_teams[0]=playoff_round_0_teams[0];
						}else{
							playoff_round_1_teams[0]=playoff_round_0_teams[3];
						}
						playoff_round_1_teams[1]=0;
					}
					PlayerPrefs.SetInt("playoff_round_1_teams[0]",playoff_round_1_teams[0]);
					PlayerPrefs.SetInt("playoff_round_1_teams[1]",playoff_round_1_teams[1]);
					// Round-1 holds slot 0 for the player and one other slot, so the non-zero
					// entry is the finals opponent, stored as a team index, not a slot.
					if (playoff_round_1_teams[0]==0){
						playoff_opponent=season_team_indeces[playoff_round_1_teams[1]];
					}else{
						playoff_opponent=season_team_indeces[playoff_round_1_teams[0]];
					}
					PlayerPrefs.SetInt("playoff_opponent",playoff_opponent);
					playoff_round++;
					PlayerPrefs.SetInt("playoff_round",playoff_round);
					SetPlayoff();
				}
			}else{
				// Any result in round 1 (the final) ends the season; only a win advances
				// playoff_round to 2 and calls SetPlayoff.
				season_over=true;
				if (res==0){
					season_won=false;
					if (playoff_round_1_teams[0]==0){
						// On a loss the finals opponent becomes the champion slot.
						playoff_round_2_team=playoff_round_1_teams[1];
					}else{
						playoff_round_2_team=playoff_round_1_teams[0];
					}
				}else{
					playoff_round_2_team=0;
					season_won=true;
					playoff_round++;
					PlayerPrefs.SetInt("playoff_round",playoff_round);
					SetPlayoff();
				}
			}
		}else{
			if (res==0){
				season_standings_lost[0]++;
				// The opponent's slot is season_schedule_teams[season_next_match], so the player's
				// loss is that slot's win and the reverse.
				season_standings_won[season_schedule_teams[season_next_match]]++;
				// The saved string has no space after W or L while the label gets one; LoadSeason
				// shows the saved form.
				PlayerPrefs.SetString("season_schedule_result["+season_next_match+"]","L"+home_score+"-"+away_score);
				schedule_team_result[season_next_match].text="L "+home_score+"-"+away_score;
				schedule_team_result[season_next_match].enabled=true;
			}else{
				season_standings_won[0]++;
				season_standings_lost[season_schedule_teams[season_next_match]]++;
				PlayerPrefs.SetString("season_schedule_result["+season_next_match+"]","W"+home_score+"-"+away_score);

				schedule_team_result[season_next_match].text="W "+home_score+"-"+away_score;
				schedule_team_result[season_next_match].enabled=true;
			}

			PlayerPrefs.SetInt("season_standings_won[0]",season_standings_won[0]);
			PlayerPrefs.SetInt("season_standings_lost[0]",season_standings_lost[0]);

			PlayerPrefs.SetInt("season_standings_won["+season_schedule_teams[season_next_match]+"]",season_standings_won[season_schedule_teams[season_next_match]]);
			PlayerPrefs.SetInt("season_standings_lost["+season_schedule_teams[season_next_match]+"]",season_standings_lost[season_schedule_teams[season_next_match]]);
			// The three pairings drawn for this match are each settled by a coin flip, so all
			// eight slots gain one game per match.
			for (int a=0;a<3;a++){
				int winner=UnityEngine.Random.Range(0,2);
				if (winner==1){
					season_standings_lost[season_pairings[a][0]]++;
					season_standings_won[season_pairings[a][1]]++;
				}else{
					season_standings_lost[season_pairings[a][1]]++;
					season_standings_won[season_pairings[a][0]]++;
				}
				PlayerPrefs.SetInt("season_standings_won["+season_pairings[a][0]+"]",season_standings_won[season_pairings[a][0]]);
				PlayerPrefs.SetInt("season_standings_lost["+season_pairings[a][0]+"]",season_standings_lost[season_pairings[a][0]]);
				PlayerPrefs.SetInt("season_standings_won["+season_pairings[a][1]+"]",season_standings_won[season_pairings[a][1]]);
				PlayerPrefs.SetInt("season_standings_lost["+season_pairings[a][1]+"]",season_standings_lost[season_pairings[a][1]]);

			}
			// Every slot's percentage is recomputed with the same rule LoadSeason uses, before the
			// standings are sorted again.
			for (int a=0;a<8;a++){
				if (season_standings_lost[a]==0){
					if (season_standings_won[a]>0){
					season_standings_wlpct[a]=1;
					}else{
					season_standings_wlpct[a]=0;
					}
				}else{
				season_standings_wlpct[a]=(float)season_standings_won[a]/(season_standings_won[a]+season_standings_lost[a]);
				}
			}
			SetSeasonStandings();
			season_next_match++;
			PlayerPrefs.SetInt("season_next_match",season_next_match);

			// After the eighth match the top four in the standings enter the playoff, and
			// season_over stays true only if slot 0 is not among them.
			if (season_next_match>7){
				season_over=true;
				for (int a=0;a<4;a++){
					if (season_standings_team[a]==0){
						season_over=false;
					}
					playoff_round_0_teams[a]=season_standings_team[a];
					PlayerPrefs.SetInt("playoff_round_0_teams["+a+"]",playoff_round_0_teams[a]);
					print("playoff round 0 teams "+a+" is "+playoff_round_0_teams[a]);
				}
				if (!season_over){
					season_playoff=true;
					playoff_round=0;
					PlayerPrefs.SetInt("playoff_round",0);
					// Seeding pairs place 1 with 4 and 2 with 3; for example, if the player is
					// third (position 2), the opponent is the team in position 1.
					if (playoff_round_0_teams[0]==0){
						playoff_opponent=season_team_indeces[playoff_round_0_teams[3]];
					}else if (playoff_round_0_teams[1]==0){
						playoff_opponent=season_team_indeces[playoff_round_0_teams[2]];
					}else if (playoff_round_0_teams[2]==0){
						playoff_opponent=season_team_indeces[playoff_round_0_teams[1]];
					}else if (playoff_round_0_teams[3]==0){
						playoff_opponent=season_team_indeces[playoff_round_0_teams[0]];
					}
					PlayerPrefs.SetInt("playoff_opponent",playoff_opponent);
					print("playoff opponent is "+playoff_opponent+" index is "+playoff_opponent);

					SetPlayoff();
				}
			}else{
				// The next match's pairings and icons are only drawn while regular-season matches
				// remain.
				SetSeasonPairings();
				next_match_team_0.texture=Resources.Load(RDLibrary.team_icon[season_team]) as Texture;
				next_match_team_1.texture=Resources.Load(RDLibrary.team_icon[season_team_indeces[season_schedule_teams[season_next_match]]]) as Texture;
			}
		}
	}

	/// <summary>
	/// Selection sort into season_standings_team by win percentage, highest first, refreshing each
	/// row's icon and won-lost text.
	/// </summary>
	private void SetSeasonStandings(){
		standing_holder.Clear();
		float wlpct=0;
		int wlpctp=0;
		for (int a=0;a<8;a++){
			wlpct=0;
			wlpctp=0;
			for (int b=0;b<8;b++){
				// Because the test is >= and percentages are never negative, an unpicked slot is
				// always found, and ties go to the higher slot; with all at 0 the order is 7, 6,
				// ..., 0.
				if(!standing_holder.Contains(b)&&season_standings_wlpct[b]>=wlpct){
					wlpct=season_standings_wlpct[b];
					wlpctp=b;
				}
			}
			standing_holder.Add(wlpctp);
			season_standings_team[a]=wlpctp;
			standings_team[a].texture=Resources.Load(RDLibrary.team_icon[season_team_indeces[season_standings_team[a]]]) as Texture;
			standings_result[a].text=""+season_standings_won[season_standings_team[a]]+"-"+season_standings_lost[season_standings_team[a]];
		}
	}

	/// <summary>
	/// Builds three computer pairings from the six slots left after excluding the player (0) and
	/// this match's opponent, so every slot 1-7 but one is used exactly once.
	/// </summary>
	private void SetSeasonPairings(){
		standing_holder.Clear();
		standing_holder.Add(0);
		standing_holder.Add(season_schedule_teams[season_next_match]);
		for (int a=0;a<3;a++){
			for (int b=0;b<2;b++){
				bool eligible=false;
				while(!eligible){
					// Range(1,8) yields slots 1-7; with the two exclusions six slots remain, and
					// the three pairs use all of them, so each loop ends.
					int team=UnityEngine.Random.Range(1,8);
					if(!standing_holder.Contains(team)){
						season_pairings[a][b]=team;
						standing_holder.Add(team);
						eligible=true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Draws the playoff bracket for the current round: four semifinal icons, the two finalists
	/// once playoff_round is above 0, and the champion at round 2.
	/// </summary>
	private void SetPlayoff(){
		// In round 0 the regular-season next-match widgets are hidden and replaced by a "playoff"
		// message.
		if (playoff_round==0){
			next_match_team_0.enabled=false;
			next_match_team_1.enabled=false;
			next_match_vs.enabled=false;
			next_match_player.enabled=false;
			next_match_cpu.enabled=false;
			season_over_message.enabled=true;
			season_over_message.text="playoff";
		}
		for (int a=0;a<4;a++){
			playoff_round_0[a].texture=Resources.Load(RDLibrary.team_icon[season_team_indeces[playoff_round_0_teams[a]]]) as Texture;
		}
		if (playoff_round>0){
			for (int a=0;a<2;a++){
				playoff_round_1[a].texture=Resources.Load(RDLibrary.team_icon[season_team_indeces[playoff_round_1_teams[a]]]) as Texture;
			}
			playoff_round_1[0].enabled=true;
			playoff_round_1[1].enabled=true;
		}else{
			playoff_round_1[0].enabled=false;
			playoff_round_1[1].enabled=false;
		}

		if (playoff_round==2){
			// playoff_round_2_team is a slot, mapped through season_team_indeces like the other
			// bracket entries.
			playoff_winner.texture=Resources.Load(RDLibrary.team_icon[season_team_indeces[playoff_round_2_team]]) as Texture;
			playoff_winner.enabled=true;
		}else{
			playoff_winner.enabled=false;
		}
	}

	/// <summary>
	/// Starts a match from jam 1 at 0-0, both in PlayerPrefs and in memory, and resets the
	/// end-of-jam labels.
	/// </summary>
	private void ResetMatch(){
		PlayerPrefs.SetInt("jam",1);
		PlayerPrefs.SetInt("home_score",0);
		PlayerPrefs.SetInt("away_score",0);
		jam=1;
		home_score=0;
		away_score=0;
		endofjam_score[0].text=""+home_score;
		endofjam_score[1].text=""+away_score;

		endofjam_jam_title.text="next jam";
		endofjam_back.text="back";
		endofjam_jam.text=jam+"/"+total_jams;
	}

	/// <summary>
	/// Ends the current jam: stops play, advances the jam count, saves progress for LoadGame and
	/// opens the end-of-jam menu.
	/// </summary>
	private void FinishJam(){
		bomb_cam.enabled=false;
		ui_bomb_cam.enabled=false;
		round_over=true;
		touch_slower=true;
		timer=-1;
		f_min=0;
		f_sec=0;
		jam++;
		// Past the last jam the match is over; otherwise a 5-unit countdown is set before the next
		// jam.
		if (jam>total_jams){
				match_over=true;
		}else{
		jam_start_timer=5;
		}
		// home_score and away_score hold totals from earlier jams and score[] this jam's points,
		// so the saved value is the running total.
		PlayerPrefs.SetInt("home_score",home_score+score[0]);
		PlayerPrefs.SetInt("away_score",away_score+score[1]);
		PlayerPrefs.SetInt("jam",jam);
		// Teams, venue and season flag are saved too, so LoadGame can rebuild the continue panel.
		PlayerPrefs.SetInt("continue_home_team",team_index[0]);
		PlayerPrefs.SetInt("continue_away_team",team_index[1]);
		PlayerPrefs.SetInt("continue_venue",venue_index);
		if (season_match){
			PlayerPrefs.SetInt("season_match",1);
		}else{
			PlayerPrefs.SetInt("season_match",0);
		}
		// Sets up the menu animation state for the end-of-jam panel; ButtonView(false) then hides
		// the in-play controls.
		menu_object_type=MENU_OBJECT_ENDOFJAM;
		menu_object_animate_play_sound=false;
		menu_object_target=1;
		menu_object_open=true;
		menu_object_animate=true;
		menu_object=endofjam_bg_go;
		ui_endofjam_go.SetActive(true);
		ButtonView(false);
		do_endofjam_count=true;
		do_endofjam_count_wait=1;
		whip_go.SetActive(false);
		whip_used=true;
		ui_bonus.enabled=false;
	}

	/// <summary>
	/// Shows or hides the five control buttons together with their backgrounds.
	/// </summary>
	private void ButtonView(bool v){
		ui_l.enabled=v;
		ui_r.enabled=v;
		ui_stop.enabled=v;
		ui_arm.enabled=v;
		ui_hip.enabled=v;
		ui_l_bg.enabled=v;
		ui_r_bg.enabled=v;
		ui_stop_bg.enabled=v;
		ui_arm_bg.enabled=v;
		ui_hip_bg.enabled=v;
	}

	// locker room camera

	private void SetLockerRoomValues(){
		// Fills the locker-room card for the selected skater of the home team (team_index[0]).
		player_name.text=RDLibrary.player_name[team_index[0]][locker_room_skater_current[locker_room_girl_selected]];
		face.texture=Resources.Load(RDLibrary.player_img[team_index[0]][locker_room_skater_current[locker_room_girl_selected]]) as Texture;
		int ph=(int)RDLibrary.player_height[team_index[0]][locker_room_skater_current[locker_room_girl_selected]];
		// Height is in inches and is split into feet and remaining inches; for example 67 gives
		// 5'7".
		int pf=ph/12;
		int pi=(int)RDLibrary.player_height[team_index[0]][locker_room_skater_current[locker_room_girl_selected]]-pf*12;
		height.text=pf+"'"+pi+"\"";
		weight.text=RDLibrary.player_weight[team_index[0]][locker_room_skater_current[locker_room_girl_selected]]+"lb";
	}

	private void SetLockerRoomTeamIcons(){
		locker_room_team_icon.texture=Resources.Load(RDLibrary.team_icon[team_index[0]]) as Texture;
		locker_room_opponent.texture=Resources.Load(RDLibrary.team_icon[team_index[1]]) as Texture;
	}

	/// <summary>
	/// Applies camera preset ncs from the RDLibrary position, rotation and orthographic-size
	/// tables, which need an entry at that index.
	/// </summary>
	private void ChangeLockerRoomCamera(int ncs){
		natural_camera_state=ncs;
		locker_room_camera.transform.position=RDLibrary.natural_camera_position[natural_camera_state];
		locker_room_camera.transform.rotation=Quaternion.Euler(RDLibrary.natural_camera_rotation[natural_camera_state]);
		locker_room_camera.orthographicSize=RDLibrary.natural_camera_size[natural_camera_state];
	}

	/// <summary>
	/// With tch true girl_in is an absolute index; otherwise it is a step added to the current one.
	/// </summary>
	private void ChangeLockerRoomGirlSelected(bool tch,int girl_in){
		if (tch){
		locker_room_girl_selected=girl_in;
		}else{
		locker_room_girl_selected+=girl_in;
		}
		// Five skaters, 0-4; any value above 4 becomes 0 and any below 0 becomes 4, so stepping +1
		// from 4 wraps to 0.
		if (locker_room_girl_selected>4){
			locker_room_girl_selected=0;
		}else if (locker_room_girl_selected<0){
			locker_room_girl_selected=4;
		}
		print("locker room girl is "+girl_in+" - "+locker_room_girl_selected);
		// The selector ring moves under the chosen skater's x and z, at height 0.
		locker_room_selector_round.transform.position=new Vector3(locker_room_girl[locker_room_girl_selected].transform.position.x,0,locker_room_girl[locker_room_girl_selected].transform.position.z);
		player_name.text=RDLibrary.player_name[team_index[0]][locker_room_skater_current[locker_room_girl_selected]];
		face.texture=Resources.Load(RDLibrary.player_img[team_index[0]][locker_room_skater_current[locker_room_girl_selected]]) as Texture;
		int ph=(int)RDLibrary.player_height[team_index[0]][locker_room_skater_current[locker_room_girl_selected]];
		int pf=ph/12;
		int pi=(int)RDLibrary.player_height[team_index[0]][locker_room_skater_current[locker_room_girl_selected]]-pf*12;
		height.text=pf+"'"+pi+"\"";
		weight.text=RDLibrary.player_weight[team_index[0]][locker_room_skater_current[locker_room_girl_selected]]+"lb";
	}


	// skater following camera
	private void SetCamera(int t,bool fol){
		// The fixed camera is used when t is 0 or fol is true; every other call reaches the second
		// branch, since fol is then false, and turns on the follow camera of skater[0][0].
		if (t==0||fol){
			follow=false;
			skater[0][0].cam_go.SetActive(false);
			cam.enabled=true;

		}else if (t==CAMERA_PERSP||!fol){
			follow=true;
			skater[0][0].cam_go.SetActive(true);
			cam.enabled=false;
		}
	}

	/// <summary>
	/// Body scale from the roster: x and z are half of weight/height and y is height/69; a skater
	/// 69 tall weighing 138 gets (1, 1, 1).
	/// </summary>
	private Vector3 SetScale(int t,int i){
		Vector3 ps;
		float v=RDLibrary.player_weight[t][i]/RDLibrary.player_height[t][i];
		ps.x=v/2;
		ps.y=RDLibrary.player_height[t][i]/69;
		ps.z=v/2;
		return ps;
	}


	// locker room

	private void SetSkaterPanel(int t,int i){
		print("setskaterpanel "+t+"-"+i);
		// Exceptions from loading the portrait or name are ignored, and the remaining fields are
		// still filled.
		try{
		p_ic[6][0].texture=Resources.Load(RDLibrary.player_img[t][i]) as Texture;
		p_name.text=RDLibrary.player_name[t][i];
		}catch{
		}
		int ph=(int)(RDLibrary.player_height[t][i]);
		int pf=ph/12;
		int pi=(int)RDLibrary.player_height[t][i]-pf*12;
		p_height.text=pf+"'"+pi+"\" "+RDLibrary.player_weight[t][i]+"lb";
		p_weight.text="strength:"+RDLibrary.player_strength[t][i]+"\r\n stamina:"+RDLibrary.player_stamina[t][i];
		p_cost.text="$"+GetPlayerCost(t,i);
		// The button is always shown; its label is "sub" for a hired skater, "hire" when money
		// covers GetPlayerCost, else "get cash".
		if (PlayerPrefs.GetInt("player_hired["+t+"]["+i+"]",0)==1){
			// hired
			p_cost.text="hired";
			p_hire_go.SetActive(true);
			p_hire.text="sub";
		}else if (money>=GetPlayerCost(t,i)){
			// buy
			p_hire_go.SetActive(true);
			p_hire.text="hire";
		}else{
			// cash
			p_hire_go.SetActive(true);
			p_hire.text="get cash";
		}
	}

	/// <summary>
	/// Records skater i as the occupant of the selected locker-room position, then hands team t and
	/// that position to UpdateLockerRoomGirl.
	/// </summary>
	private void ChangeLockerRoomSkater(int t,int i){
		locker_room_skater_current[locker_room_girl_selected]=i;
		UpdateLockerRoomGirl(t,locker_room_girl_selected);
	}
}
