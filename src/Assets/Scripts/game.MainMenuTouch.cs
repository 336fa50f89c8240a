/*
 * Turns each finished touch on the main menu screens into navigation, team and venue choice,
 * season play or unlock requests, deciding only by where the touch lands as fractions of
 * Screen.width and Screen.height. An unlock panel, when flagged, takes the touch before the
 * current main_mode does. Each mode branch switches panels on and off and updates main_mode, so
 * the next touch is routed to the new screen. Picks in progress live in new_game_team_0/1 until a
 * venue or season confirm copies them into team_index, venue_index or season_team. A final corner
 * check cycles the graphics quality level.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public partial class game : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Nothing happens until the touch ends, so a drag acts where the finger lifts. Unity touch
	/// positions count y up from the bottom edge, so small y fractions below mean the bottom of the
	/// screen.
	/// </summary>
	void DoTouchMain(Touch tch){
		if (tch.phase.Equals(TouchPhase.Ended)) { 
			// After an unlock from play, the first finished touch only closes the unlock panel (-1
			// as the panel kind) and clears the flag, wherever it landed.
			if (unlocked_from_play) {
				unlocked_from_play = false;
				SetMainUnlockPanel (ACTION_CLOSE, -1);
			
			} else if (main_unlock_panel_open) {
				// Once double_touch_fix is set, later touches on the open panel do nothing in this
				// method, so one touch can pick at most one option.
				if (!double_touch_fix) {
	                // Above the lowest tenth of the screen, the left half unlocks with GAME_CASH
	                // and the right half with REAL_CASH. The bottom strip closes the panel; on a
	                // 1920-pixel-high screen that strip is y <= 192.
	                if (tch.position.y > Screen.height*0.1f) {
	                	if (tch.position.x < Screen.width*0.5f) {
	                		UnlockMainItem (GAME_CASH);
	                	} else {
	                		UnlockMainItem (REAL_CASH);
	                	}
	                } else {
	                	SetMainUnlockPanel(ACTION_CLOSE, -1);
	                }
	                double_touch_fix = true; // to stop it registering more then one menu option per touch!
				}
			} else if (main_mode == MAIN_MODE_MENU) {

				// Above the bottom tenth, only the area right of 31% of the width responds. It is
				// split into stacked bands by y: continue below 51%, season below 73% and team
				// select below 93%. In the bottom tenth, only the middle third of the width
				// responds.
				if (tch.position.y > Screen.height*0.1f){
	                
	                if (tch.position.x > Screen.width*0.31f){
	                	/////////////////// next top right main continue
	                	if (tch.position.y < Screen.height*0.51f) {
							// Continue restores the last teams and venue into the live match
							// indices. For a season match it first reopens the playoff or
							// schedule/standings view; ChangeState(0) runs in both cases.
							if (show_main_continue) {
								team_index[0] = continue_team_0;
								team_index[1] = continue_team_1;
								venue_index = continue_venue;
								if (season_match) { 
									main_panel_go.SetActive(false);
									if (season_playoff) {
										main_season_panel_go.SetActive(true);
										main_playoff_panel_go.SetActive(true);
										main_mode = MAIN_MODE_PLAYOFF;
									} else {
										main_season_panel_go.SetActive(true);
										main_schedule_panel_go.SetActive(true);
										main_standings_panel_go.SetActive(true);
										main_mode = MAIN_MODE_SEASON;
									}
								}
								ChangeState (0);
							}						
						/////////////////// next main season start
						} else if (tch.position.y < Screen.height*0.73f) {
							main_panel_go.SetActive(false);
							main_back.enabled = true;
							// An existing season reopens on its playoff or schedule view.
							// Otherwise the single-team picker opens, seeded from team_index[0] so
							// it shows the current team.
							if (show_continue_season) {
								if (season_playoff) {
									main_season_panel_go.SetActive(true);
									main_playoff_panel_go.SetActive(true);
									main_mode = MAIN_MODE_PLAYOFF;
								} else {
									main_season_panel_go.SetActive(true);
									main_schedule_panel_go.SetActive(true);
									main_standings_panel_go.SetActive(true);
									main_mode = MAIN_MODE_SEASON;
								}
							} else {
								main_season_panel_go.SetActive(true);
								main_season_select_panel_go.SetActive(true);
								main_mode = MAIN_MODE_SEASON_TEAM_SELECT;
								new_game_team_0 = team_index[0];
								main_season_select_team.texture = Resources.Load(RDLibrary.team_icon[team_index[0]]) as Texture;
							}
						/////////////////// next main select teams
						} else if (tch.position.y < Screen.height*0.93f) {
							// The pickers start from the live team_index pair; team_index itself
							// is only overwritten later, when a venue is confirmed.
							new_game_team_0 = team_index[0];
							new_game_team_1 = team_index[1];
							main_panel_select_team_0.texture = Resources.Load(RDLibrary.team_icon[team_index[0]]) as Texture;
							main_panel_select_team_1.texture = Resources.Load(RDLibrary.team_icon[team_index[1]]) as Texture;
							main_panel_go.SetActive(false);
							main_panel_select_team_go.SetActive(true);
							main_mode = MAIN_MODE_TEAM;
							main_back.enabled = true;

						}
	                }
	            } else {
	                /////////////// main url
	                if (tch.position.x >= Screen.width*0.33f && tch.position.x < Screen.width*0.66f){
	                	// Opens a fixed web address through the platform's default handler.
	                	Application.OpenURL("http://www.lorlavex.example");
	                }
	            }
	                
			} else if (main_mode == MAIN_MODE_TEAM) {

				// In the bottom band, the left quarter returns to the menu. The right quarter
				// advances to venue choice only when the shown team 0 is unlocked; otherwise it
				// opens the team unlock panel.
				if (tch.position.y < Screen.height*0.14f) {
					/////////////// top left main back select teams
					if (tch.position.x < Screen.width*0.25f) {
						main_panel_go.SetActive(true);
						main_panel_select_team_go.SetActive(false);
						main_mode = MAIN_MODE_MENU;
						main_back.enabled = false;

						/////////////// top right main select teams next
					} else if (tch.position.x > Screen.width*0.75f) {
						// team_selected_ok is set only by the team 0 arrows below, so the lock
						// state of team 1 never blocks this step.
						if (team_selected_ok) {
							main_mode = MAIN_MODE_VENUE;
							main_panel_select_team_go.SetActive(false);
							main_panel_select_venue_go.SetActive(true);
							main_panel_select_team_ok.enabled = false;
						}else{
							SetMainUnlockPanel(ACTION_OPEN, MAIN_UNLOCK_PANEL_TEAM);
						}

					}
				} else {
					// The arrows sit between 14% and 38% of height. x 16–27% and 27–39% step team
					// 0 back and forward; 58–70% and 70–83% step team 1. A touch exactly on a
					// shared edge such as 27% matches neither side.
					if (tch.position.y > Screen.height*0.14f){
						/////////////////TEAM 0
						if (tch.position.y < Screen.height*0.38f){
							///////new_game_team_0 prev
							if (tch.position.x > Screen.width*0.16f){
							if (tch.position.x < Screen.width*0.27f){
								// Stepping wraps around the team list: with 10 names, going back
								// from 0 gives 9, and going forward from 9 gives 0.
								new_game_team_0--;
								if (new_game_team_0 < 0) {
									new_game_team_0 = RDLibrary.team_name.Length - 1;
								}
								// The colour is reset to white before it may be greyed for a
								// locked team (team_locked not 0), so grey from the previous team
								// does not carry over.
								main_panel_select_team_0.color = new Color(1, 1, 1, 1);
								main_panel_select_team_0.texture = Resources.Load(RDLibrary.team_icon[new_game_team_0]) as Texture;
								if (team_locked[new_game_team_0] == 0) {
									main_panel_select_team_0_lock.enabled = false;
									main_panel_select_team_ok.enabled = true;
									main_panel_select_team_ok.text = "ok";
									team_selected_ok = true;
								} else {
									main_panel_select_team_0.color = new Color(0.5f, 0.5f, 0.5f, 1);
									main_panel_select_team_ok.enabled = true;
									main_panel_select_team_ok.text = "get";
									team_selected_ok = false;
								}
								// team_link holds the literal string "null" for teams without a
								// link; the web button is shown only for the others.
								if (!RDLibrary.team_link[new_game_team_0].Equals("null")) {
									main_team_0_www.enabled = true;
								} else {
									main_team_0_www.enabled = false;
								}
							} else {
								///////new_game_team_0 next
							if (tch.position.x > Screen.width*0.27f){
							if (tch.position.x < Screen.width*0.39f){
								new_game_team_0++;
								if (new_game_team_0 > RDLibrary.team_name.Length - 1) {
									new_game_team_0 = 0;
								}
								main_panel_select_team_0.color = new Color(1, 1, 1, 1);
								main_panel_select_team_0.texture = Resources.Load(RDLibrary.team_icon[new_game_team_0]) as Texture;
								if (team_locked[new_game_team_0] == 0) {
									main_panel_select_team_0_lock.enabled = false;
									main_panel_select_team_ok.enabled = true;
									main_panel_select_team_ok.text = "ok";
									team_selected_ok = true;
								} else {
									main_panel_select_team_0.color = new Color(0.5f, 0.5f, 0.5f, 1);
									main_panel_select_team_ok.enabled = true;
									main_panel_select_team_ok.text = "buy";
									team_selected_ok = false;
								}
								if (!RDLibrary.team_link[new_game_team_0].Equals("null")) {
									main_team_0_www.enabled = true;
								} else {
									main_team_0_www.enabled = false;
								}
							}else{
							///////////////////////////////////////////////// TEAM 1
							if (tch.position.x > Screen.width*0.58f){
							if (tch.position.x < Screen.width*0.7f){
							
								// Team 1 is stepped without any lock check or change to
								// team_selected_ok.
								new_game_team_1--;
								if (new_game_team_1 < 0) {
									new_game_team_1 = RDLibrary.team_name.Length - 1;
								}
								main_panel_select_team_1.texture = Resources.Load(RDLibrary.team_icon[new_game_team_1]) as Texture;
								if (!RDLibrary.team_link[new_game_team_1].Equals("null")) {
									main_team_1_www.enabled = true;
								} else {
									main_team_1_www.enabled = false;
								}
							}else{
							if (tch.position.x > Screen.width*0.7f){
							if (tch.position.x < Screen.width*0.83f){
								new_game_team_1++;
								if (new_game_team_1 > RDLibrary.team_name.Length - 1) {
									new_game_team_1 = 0;
								}
								main_panel_select_team_1.texture = Resources.Load(RDLibrary.team_icon[new_game_team_1]) as Texture;
							
								if (!RDLibrary.team_link[new_game_team_1].Equals("null")) {
									main_team_1_www.enabled = true;
								} else {
									main_team_1_www.enabled = false;
								}
							}
							}
							}
							}
							}
							}
							}
							}
							
						}else{
						// Between 40% and 74% of height, the icon areas act as links. The team 0
						// area opens its link only when that team is unlocked, and shows the
						// unlock panel otherwise. The team 1 area opens its link whenever one
						// exists.
						if (tch.position.y > Screen.height*0.4f){
						if (tch.position.y < Screen.height*0.74){
							///////////////////main url team 0
							if (tch.position.x > Screen.width*0.16f){
							if (tch.position.x < Screen.width*0.4f){
								if (team_locked[new_game_team_0] == 0) {
									if (!RDLibrary.team_link[new_game_team_0].Equals("null")) {
										Application.OpenURL(RDLibrary.team_link[new_game_team_0]);
									}	
								} else {
									SetMainUnlockPanel(ACTION_OPEN, MAIN_UNLOCK_PANEL_TEAM);
								}
							}else{
							if (tch.position.x > Screen.width*0.57f){
							if (tch.position.x < Screen.width*0.81f){
							////////////////////////// main url team 1
								if (!RDLibrary.team_link[new_game_team_1].Equals("null")) {
									Application.OpenURL(RDLibrary.team_link[new_game_team_1]);
								}
							}
							}
							}
							}
						}
						}
						}
					}
				}

			} else if (main_mode == MAIN_MODE_VENUE) {

				// Going back to team selection leaves new_game_team_0/1 as they were, so the
				// previous picks are still shown.
				if (tch.position.y < Screen.height*0.14f) {
					/////////////// main venue
					if (tch.position.x < Screen.width*0.25f) {
						main_mode = MAIN_MODE_TEAM;
						main_panel_select_team_go.SetActive(true);
						main_panel_select_venue_go.SetActive(false);
					}
				} else {

					// The venues are four side-by-side cards between 32% and 67% of height, split
					// at 5, 27, 50, 73 and 95% of width. Venue 0 has no lock check.
					if (tch.position.y > Screen.height*0.32f){
					if (tch.position.y < Screen.height*0.67f){
						if (tch.position.x > Screen.width*0.05f){
						if (tch.position.x < Screen.width*0.27f){
							// venue 0
							new_game_venue = 0;
							// Confirming a venue commits the picked teams and the venue into
							// team_index and venue_index before ChangeState(0) runs.
							team_index[0] = new_game_team_0;
							team_index[1] = new_game_team_1;
							venue_index = new_game_venue;
							main_panel_season.enabled = true;
							main_mode = MAIN_MODE_MENU;
							main_panel_go.SetActive(true);
							main_panel_select_team_go.SetActive(false);
							main_panel_select_venue_go.SetActive(false);
							main_panel_select_team_ok.enabled = true;
							main_back.enabled = true;
							// ResetSeason is tested before season_match is cleared on the next
							// line; in the reverse order, the test would always see false. The
							// venue 1–3 paths do not make this call.
							if (season_match) {
								ResetSeason();
							}
							season_match = false;
							ResetMatch();
							ChangeState(0);
						}else{
						////////////// venue 1
						if (tch.position.x > Screen.width*0.27f){
						if (tch.position.x < Screen.width*0.5f){
							if (venue_locked[1] == 0) {
								new_game_venue = 1;
								team_index[0] = new_game_team_0;
								team_index[1] = new_game_team_1;
								venue_index = new_game_venue;
								main_panel_season.enabled = true;
								main_mode = MAIN_MODE_MENU;
								main_panel_go.SetActive(true);
								main_panel_select_team_go.SetActive(false);
								main_panel_select_venue_go.SetActive(false);
								main_panel_select_team_ok.enabled = true;
								main_back.enabled = true;
								ResetMatch();
								season_match = false;
								ChangeState(0);
							} else {
								// get_venue records which venue the unlock panel was opened for.
								get_venue = 1;
								SetMainUnlockPanel(ACTION_OPEN, MAIN_UNLOCK_PANEL_VENUE);
							}
						}else{
						if (tch.position.x > Screen.width*0.5f){
						if (tch.position.x < Screen.width*0.73f){
							// venue 2
							if (venue_locked[2] == 0) {
								new_game_venue = 2;
								team_index[0] = new_game_team_0;
								team_index[1] = new_game_team_1;
								venue_index = new_game_venue;
								main_panel_season.enabled = true;
								main_mode = MAIN_MODE_MENU;
								main_panel_go.SetActive(true);
								main_panel_select_team_go.SetActive(false);
								main_panel_select_venue_go.SetActive(false);
								main_panel_select_team_ok.enabled = true;
								main_back.enabled = true;
								ResetMatch();
								season_match = false;
								ChangeState(0);
							} else {
								get_venue = 2;
								SetMainUnlockPanel(ACTION_OPEN, MAIN_UNLOCK_PANEL_VENUE);
							}
						}else{
						if (tch.position.x > Screen.width*0.73f){
						if (tch.position.x < Screen.width*0.95f){
							// venue 3
							if (venue_locked[3] == 0) {
								new_game_venue = 3;
								team_index[0] = new_game_team_0;
								team_index[1] = new_game_team_1;
								venue_index = new_game_venue;
								main_panel_season.enabled = true;
								main_mode = MAIN_MODE_MENU;
								main_panel_go.SetActive(true);
								main_panel_select_team_go.SetActive(false);
								main_panel_select_venue_go.SetActive(false);
								main_panel_select_team_ok.enabled = true;
								main_back.enabled = true;
								ResetMatch();
								season_match = false;
								ChangeState(0);
							} else {
								get_venue = 3;
								SetMainUnlockPanel(ACTION_OPEN, MAIN_UNLOCK_PANEL_VENUE);
							}
						}
						}
						}
						}
						}
						}
						}
						}
					}
					}
				}

			} else if (main_mode == MAIN_MODE_SEASON_TEAM_SELECT) {
				// The bottom band works as on the match team screen: the left quarter goes back to
				// the menu, and the right quarter confirms the season team or opens the unlock
				// panel.
				if (tch.position.y < Screen.height*0.14f) {
					/////////////// main select teams select mode back to main
					if (tch.position.x < Screen.width*0.25f) {
						main_mode = MAIN_MODE_MENU;
						main_panel_go.SetActive(true);
						main_season_panel_go.SetActive(false);
						main_season_select_panel_go.SetActive(false);
						main_back.enabled = false;

					/////////////// main season select team ok
					} else if (tch.position.x > Screen.width*0.75f) {
						if (team_selected_ok) {
							// season_team is set before NewSeason runs, so the chosen team is
							// already in place during it. The next-match labels are then shown and
							// the season-over message is hidden.
							season_team = new_game_team_0;

							NewSeason();
							next_match_team_0.enabled = true;
							next_match_team_1.enabled = true;
							next_match_vs.enabled = true;
							next_match_player.enabled = true;
							next_match_cpu.enabled = true;
							season_over_message.enabled = false;
							main_season_select_panel_go.SetActive(false);
							main_schedule_panel_go.SetActive(true);
							main_standings_panel_go.SetActive(true);
							main_mode = MAIN_MODE_SEASON;
						}else{
							SetMainUnlockPanel(ACTION_OPEN, MAIN_UNLOCK_PANEL_TEAM);
						}

					}
				} else {
					if (tch.position.y > Screen.height*0.14f){
						/////////////////////// teams select
						if (tch.position.y < Screen.height*0.4f){
							//////////////////// teams select prev
							if (tch.position.x > Screen.width*0.37f){
							if (tch.position.x < Screen.width*0.5f){
								// Same wrap rule as the match picker, but the arrows here sit at
								// 37–50% and 50–63% of width. Both lock branches hide the lock
								// image; a locked team is shown grey with "buy" and clears
								// team_selected_ok.
								new_game_team_0--;
								if (new_game_team_0 < 0) {
									new_game_team_0 = RDLibrary.team_name.Length - 1;
								}
								main_season_select_team.color = new Color(1, 1, 1, 1);
								main_season_select_team.texture = Resources.Load(RDLibrary.team_icon[new_game_team_0]) as Texture;
								if (team_locked[new_game_team_0] == 0) {
									main_season_select_team_lock.enabled = false;
									main_season_select_ok.enabled = true;
									main_season_select_ok.text = "ok";
									team_selected_ok = true;
								} else {
									main_season_select_team.color = new Color(0.5f, 0.5f, 0.5f, 1);
									main_season_select_team_lock.enabled = false;
									main_season_select_ok.enabled = true;
									main_season_select_ok.text = "buy";
									team_selected_ok = false;
								}
							}else{
							/////////////// teams select next
							if (tch.position.x > Screen.width*0.5f){
							if (tch.position.x < Screen.width*0.63f){

								new_game_team_0++;
								if (new_game_team_0 > RDLibrary.team_name.Length - 1) {
									new_game_team_0 = 0;
								}
								main_season_select_team.color = new Color(1, 1, 1, 1);
								main_season_select_team.texture = Resources.Load(RDLibrary.team_icon[new_game_team_0]) as Texture;
								if (team_locked[new_game_team_0] == 0) {
									main_season_select_team_lock.enabled = false;
									main_season_select_ok.enabled = true;
									main_season_select_ok.text = "ok";
									team_selected_ok = true;
								} else {
									main_season_select_team.color = new Color(0.5f, 0.5f, 0.5f, 1);
									main_season_select_team_lock.enabled = false;
									main_season_select_ok.enabled = true;
									main_season_select_ok.text = "buy";
									team_selected_ok = false;
								}

							}
							}
							}
							}
							
						}else{
						// Between 40% and 74% of height, the central icon opens the picked team's
						// link, or the unlock panel if that team is locked.
						if (tch.position.y > Screen.height*0.4f){
						if (tch.position.y < Screen.height*0.74){
							///////////////////teams select url team 0
							if (tch.position.x > Screen.width*0.37f){
							if (tch.position.x < Screen.width*0.63f){
								if (team_locked[new_game_team_0] == 0) {
					            	if (!RDLibrary.team_link[new_game_team_0].Equals("null")) {
										Application.OpenURL(RDLibrary.team_link[new_game_team_0]);
									}	
								} else {
									SetMainUnlockPanel(ACTION_OPEN, MAIN_UNLOCK_PANEL_TEAM);
								}
							
							}
							}
						}
						}
						}
					}
				}

			} else if (main_mode == MAIN_MODE_SEASON) {
				// Only the bottom band responds on the season screen: the left quarter leaves to
				// the menu, and the right quarter moves the season on.
				if (tch.position.y < Screen.height*0.14f) {
					/////////////// main season mode back to menu
					if (tch.position.x < Screen.width*0.25f) {

						main_mode = MAIN_MODE_MENU;
						main_panel_go.SetActive(true);
						main_season_panel_go.SetActive(false);
						main_schedule_panel_go.SetActive(false);
						main_standings_panel_go.SetActive(false);
						main_back.enabled = false;

					/////////////// main season mode play season match next
					} else if (tch.position.x > Screen.width*0.75f) {
						// Once the season is over, "next" returns to the menu and hides the over
						// message instead of starting a match.
						if (season_over) {
							main_mode = MAIN_MODE_MENU;
							main_panel_go.SetActive(true);
							main_season_panel_go.SetActive(false);
							main_schedule_panel_go.SetActive(false);
							main_standings_panel_go.SetActive(false);
							season_over_message.enabled = false;

							main_back.enabled = false;
							
						} else {
							if (season_playoff) {
								main_mode = MAIN_MODE_PLAYOFF;
								main_schedule_panel_go.SetActive(false);
								main_standings_panel_go.SetActive(false);
								main_playoff_panel_go.SetActive(true);

							} else {
								// The opponent comes from two lookups: season_schedule_teams maps
								// the match number to a slot, and season_team_indeces maps that
								// slot to a team index. For example, match 2 -> slot 4 -> team 7.
								// Season matches always use venue 0.
								team_index [0] = season_team;
								team_index [1] = season_team_indeces [season_schedule_teams [season_next_match]];
								venue_index = 0;
								// season_match marks this as a season game, which the Continue
								// path above checks to reopen the season view.
								season_match = true;
								ResetMatch();
								ChangeState (0);
							}
						}
					}

				}

			} else if (main_mode == MAIN_MODE_PLAYOFF) {
				if (tch.position.y < Screen.height*0.14f) {
					/////////////// main season mode back to menu
					if (tch.position.x < Screen.width*0.25f) {

						main_mode = MAIN_MODE_MENU;
						main_panel_go.SetActive(true);
						main_season_panel_go.SetActive(false);
						main_schedule_panel_go.SetActive(false);
						main_standings_panel_go.SetActive(false);
						main_back.enabled = false;

					/////////////// main season mode play season match next
					} else if (tch.position.x > Screen.width*0.75f) {
						// After the playoffs end, "next" returns to the menu, hides the
						// playoff-over message and clears run_stars.
						if (season_over) {
							main_mode = MAIN_MODE_MENU;
							main_panel_go.SetActive(true);
							main_season_panel_go.SetActive(false);
							main_playoff_panel_go.SetActive(false);
							season_over_playoff_message.enabled = false;

							main_back.enabled = false;
							run_stars = false;
						} else {
							// Playoff matches take playoff_opponent directly instead of using the
							// schedule lookup.
							team_index [0] = season_team;
							team_index [1] = playoff_opponent;
							venue_index = 0;
							season_match = true;
							ResetMatch();
							ChangeState (0);
						}
					}	
				}
			}

	            ////////////////////////////////////////// QUALITY SETTING ASSET QUALITY //////////////////////////////////// CHANGE QUALITY
	             if (tch.position.x > Screen.width*0.9f){
	             // The top-right corner is checked after the mode branches for every ended touch,
	             // so the same tap may also have acted on the current screen.
	             if (tch.position.y > Screen.height*0.9f){

	             	// Levels cycle 0–6, so from 6 the next tap gives 0; quality_name needs an
	             	// entry for each of these seven levels.
	             	qualityLevel++;
	             	if (qualityLevel > 6) {
	             		qualityLevel = 0;
	             	}
	                
	                // The true argument has Unity apply expensive changes such as anti-aliasing at
	                // once. PlayerPrefs keeps the level under "quality" across runs.
	                QualitySettings.SetQualityLevel(qualityLevel, true);
	                
	                PlayerPrefs.SetInt("quality", qualityLevel);
	                
	                ui_quality.text = quality_name[qualityLevel];
	             }
	             }	
		}

	}
}
