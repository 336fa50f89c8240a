/*
 * Runs the game's screen state machine, its keyboard controls and the locker-room outfit editor.
 * ChangeState is the one place where the screen changes: it tears down the UI and scene objects of
 * the current state, builds the target state, and only then writes state, so each branch tests the
 * state being left. DoKeyStroke routes key presses by state, either calling ChangeState directly
 * or setting flags such as do_scroll and run_camera_move for later processing. Locker-room keys
 * and touch input both end in ChangeLockerRoomGirlPart, which edits the selected skater's outfit
 * fields and reapplies them. MoveLockerRoomPartEditCamera eases the locker-room camera toward a
 * given position and size.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;

public partial class game : MonoBehaviour, IStoreListener {

	/*

	states
	0 = locker room
	1 = play
	2 = main

	*/

	private void ChangeState(int target) {
		// Leaving the locker room: hide all three panels, the locker-room camera and room, and
		// destroy the preview skaters before the target screen is built.
		if (state == 0) {
			ui_play_go.SetActive(false);
			ui_endofjam_go.SetActive(false);
			ui_locker_room_go.SetActive(false);
			locker_room_camera.enabled = false;
			l_room.SetActive(false);
			DestroyLockerRoomGirls();

			if (target == 1) {

				// Applies the stored quality level for play; leaving play for the locker room
				// forces level 6 instead, so the two settings trade places on each switch.
				QualitySettings.SetQualityLevel(qualityLevel, true);

				// When in_locker_room_to_sub is set, the level was only hidden on the way in, so
				// ShowVenue alone restores it. Otherwise the level is rebuilt. ShowVenue runs
				// between setting go_build_level and testing it, so BuildLevel only runs if
				// ShowVenue leaves the flag set.
				if (in_locker_room_to_sub == false) {
					go_build_level = true;
					ShowVenue();
					if (go_build_level) {
						BuildLevel();
						go_build_level = false;
					}
				} else {
					ShowVenue();
				}

				// The flag is cleared on both exits from the locker room, so each visit decides
				// hide-or-destroy afresh.
				in_locker_room_to_sub = false;

				cam.enabled = true;
				// A negative near clip plane lets an orthographic camera still render objects that
				// sit behind its position.
				cam.nearClipPlane = -50;
				cam.orthographicSize = RDLibrary.venue_start_zoom[venue_index];

				ui_locker_room_go.SetActive(false);

				// Fills the end-of-jam panel and then opens it through the menu_object animation
				// fields, with the panel's current x scale as the animation target and no sound.
				SetEndOfJam();

				menu_object_type = MENU_OBJECT_ENDOFJAM;
				menu_object_animate_play_sound = false;
				menu_object_target = endofjam_bg_go.transform.localScale.x;
				menu_object_open = true;
				menu_object_animate = true;
				menu_object = endofjam_bg_go;
				ui_endofjam_go.SetActive(true);
			} else if (target == 2) {

				in_locker_room_to_sub = false;
				// Going straight to the main menu discards the level even if it had only been
				// hidden.
				DestroyLevel();

				// show main menu
				ui_main_go.SetActive(true);

				main_back.enabled = false;
				main_panel_select_team_ok.enabled = true;
				main_panel_select_team_ok.text = "ok";
			}
		} else if (state == 1) {
			// Leaving play: the level is hidden rather than destroyed when in_locker_room_to_sub
			// is set, so a later return from the locker room can reuse it.
			ui_endofjam_go.SetActive(false);
			ui_play_go.SetActive(false);

			if (in_locker_room_to_sub == false) {
				DestroyLevel();
			} else {
				HideLevel();
			}

			if (target == 0) {
				QualitySettings.SetQualityLevel(6, true);

				// An interstitial is shown on every transition from play to the locker room.
				interstitial.Show ();
				
				CreateLockerRoomGirls(1);

				locker_room_camera.enabled = true;

				ui_locker_room_go.SetActive(true);

				l_room.SetActive(true);

				// Turns off follow mode so the overview camera stays off; the same C key toggle in
				// DoKeyStroke switches between the skater's camera and cam.
				follow = false;

				// set the camera
				skater[0][0].cam_go.SetActive(false);

				cam.enabled = false;
				cam.enabled = false;
				skater[0][0].cam_go.SetActive(false);
				locker_room_camera.enabled = true;

			} else if (target == 2) {
				ui_play_go.SetActive(false);
				ui_endofjam_go.SetActive(false);
				ui_locker_room_go.SetActive(false);

				ui_main_go.SetActive(true);
				// Requests an unlock check for the main menu; the flag is only set here.
				check_for_unlocked = true;
				ui_main_go.SetActive(true);

				// Season results are reported only once season_over is true. In the playoffs a win
				// queues a 50000 money award. add_money_amount uses += so it adds to any award
				// still pending. Outside the playoffs a finished season hides the next-match
				// labels and shows the missed-playoffs message.
				if (season_match == true) {
					if (season_playoff == true) {
						if (season_over == true) {
							ResetSeason();
							
							if (season_won == true) {
								season_over_playoff_message.text = "amazing! you won $50,000";
								add_money = true;
								add_money_amount += 50000;
								add_money_increment = 500;
								run_stars = true;
							} else {
								season_over_playoff_message.text = "so close, see you next season";
							}
							season_over_playoff_message.enabled = true;
						}
					} else {
						if (season_over == true) {
							ResetSeason();
							next_match_team_0.enabled = false;
							next_match_team_1.enabled = false;
							next_match_vs.enabled = false;
							next_match_player.enabled = false;
							next_match_cpu.enabled = false;
							
							season_over_message.text = "you didnt make the playoffs";
							season_over_message.enabled = true;
						}
					}
				}
			}
		} else if (state == 2) {
			// Leaving the main menu: destroy the team scroller and hide the menu before entering
			// the target screen.
			DestroyScroller();
			ui_main_go.SetActive(false);
			if (target == 0) {

				// Arriving from the main menu marks the team as already chosen, so DoKeyStroke
				// takes the outfit-editing branch rather than the team-scroll branch.
				locker_room_team_select = LOCKER_ROOM_TEAM_SELECTED_TRUE;
				ChangeLockerRoomCamera(1);
				CreateLockerRoomGirls (0);
				SetLockerRoomValues();
				SetLockerRoomTeamIcons();

				ui_endofjam_go.SetActive(false);
				ui_play_go.SetActive(false);
				ui_locker_room_go.SetActive(true);
				part_panel_go.SetActive(false);

				locker_room_camera.enabled = true;

				l_room.SetActive(true);

				// For venue 0 a random track texture index is chosen. The int overload of
				// Random.Range excludes its upper bound, so with 3 texture names the result is 0,
				// 1 or 2.
				if (venue_index == 0) {
					banked_track_texture = UnityEngine.Random.Range(0, RDLibrary.venue_track_texture_string[0].Length);
				}
			}
		}
		
		// Set last so every cleanup branch above can still test the state being left.
		state = target;
	}

	/// <summary>
	/// Shows or hides the player panel and the modify control together.
	/// </summary>
	private void ShowLockerRoomPanels(bool s) {
		locker_room_player_go.SetActive(s);
		locker_room_modify.enabled = s;
	}

	/// <summary>
	/// Fills the end-of-jam panel from the current team indexes, scores and jam count; for example
	/// jam 2 of 4 shows "2/4". Resources.Load with "as Texture" gives null if the asset is missing
	/// or is not a texture.
	/// </summary>
	private void SetEndOfJam() {
		endofjam_team_icon[0].texture = Resources.Load (RDLibrary.team_icon[team_index[0]]) as Texture;
		endofjam_team_icon[1].texture = Resources.Load (RDLibrary.team_icon[team_index[1]]) as Texture;

		endofjam_score[0].text =  "" + home_score;
		endofjam_score[1].text =  "" + away_score;
		endofjam_jam.text = jam + "/" + total_jams;

		win_icon[0].enabled = false;
		win_icon[1].enabled = false;

		// Resets the countdown for the next jam to five seconds each time the panel is filled.
		jam_start_timer = 5f;

		// The unlock notice starts hidden on every fill.
		endofjam_unlock_bg.enabled = false;
		endofjam_unlock_img.enabled = false;
		endofjam_unlock.enabled = false;
	}

	/// <summary>
	/// Keyboard shortcuts. GetKeyDown stays true for the whole frame, so a key that changes state
	/// can also trigger a handler of the new state further down unless the method returns first.
	/// </summary>
	private void DoKeyStroke() {

		if (Input.GetKeyDown(KeyCode.T)) {
			if (!round_started) {
				StartRound();
			}
		}

		// Toggles between the overview camera and the first skater's follow camera, and always
		// disables the locker-room camera.
		if (Input.GetKeyDown(KeyCode.C)) {
			locker_room_camera.enabled = false;

			if (follow == true) {
				follow = false;
				skater[0][0].cam_go.SetActive(false);
				cam.enabled = true;
			} else {
				follow = true;
				skater[0][0].cam_go.SetActive(true);
				cam.enabled = false;
			}
		}

		// The return after ChangeState(0) keeps the same L press from reaching the locker-room L
		// handler below, which would otherwise try to change a part on the new screen.
		if (Input.GetKeyDown(KeyCode.L)) {
			if (state == 1) {
				if (round_started == true) {
					// ChangeState also calls DestroyLevel when leaving play unless
					// in_locker_room_to_sub is set.
					DestroyLevel();
					ChangeState(0);
					return;
				}
			}
		}

		if (Input.GetKeyDown(KeyCode.W)) {

			// W throws a grenade if the first skater holds one. Otherwise it triggers the whip
			// once; whip_used blocks any further whips and is not cleared here.
			if (skater[0][0].has_grenade == true) {
				do_grenade = true;
				throw_grenade = true;
				grenade_thrown_by = 0;
			} else {
				if (whip_used == false) {
					ui_command.text = "whip";
					ui_command_bg.text = "whip";
					whip_used = true;
					ui_bonus.enabled = false;
					skater[0][0].Do_Whip();
				}
			}

		}

		if (state == 0) {
			// With a team selected, the locker room edits outfits: S starts play, B goes to the
			// main menu, and the remaining keys pick skaters, parts and changes.
			if (locker_room_team_select == LOCKER_ROOM_TEAM_SELECTED_TRUE) {
				if (Input.GetKeyDown(KeyCode.S)) {
					ChangeState(1);
				}
				if (Input.GetKeyDown(KeyCode.B)) {
					ChangeState(2);
				}

				if (Input.GetKeyDown (KeyCode.U)) {
						// Cycles the part index through 0 to 4. Wrapping past 4 also moves to the
						// next skater, so pressing U five times from part 0 lands on part 0 of the
						// next skater. The camera target is then read from tables indexed by
						// skater and part.
						locker_room_girl_part_selected++;
						if (locker_room_girl_part_selected > 4) {
								locker_room_girl_part_selected = 0;
								ChangeLockerRoomGirlSelected (false, 1);
						}

						run_camera_move = true;
						locker_room_camera_target_position = RDLibrary.locker_room_cam_zoom_move [locker_room_girl_selected] [locker_room_girl_part_selected];
						locker_room_camera_target_size = RDLibrary.locker_room_camera_zoom_size [locker_room_girl_selected] [locker_room_girl_part_selected];
						SetPartPanel (1);
						ChangePartPanels (locker_room_girl_part_selected);
				}

				if (Input.GetKeyDown(KeyCode.I)) {

					SetPartPanel(-1);

					run_camera_move = true;
					locker_room_camera_target_position = RDLibrary.locker_room_cam_default;
					locker_room_camera_target_size = RDLibrary.locker_room_camera_size_default;
					locker_room_girl_part_selected = 0;
				}

				if (Input.GetKeyDown(KeyCode.J)) {
					// J, K, L and semicolon apply columns 0 to 3 of the change table row for the
					// current part. Columns 1 to 3 are wrapped so that any exception, such as a
					// row with fewer columns, is swallowed and the key does nothing.
					ChangeLockerRoomGirlPart(false, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][0],0);
				}
				if (Input.GetKeyDown(KeyCode.K)) {
					try {
						ChangeLockerRoomGirlPart(false, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][1],0);
					} catch {}
				}
				if (Input.GetKeyDown(KeyCode.L)) {
					try {
						ChangeLockerRoomGirlPart(false, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][2],0);
					} catch {}
				}
				if (Input.GetKeyDown(KeyCode.Semicolon)) {
					try {
						ChangeLockerRoomGirlPart(false, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][3],0);
					} catch {}
				}

				if (Input.GetKeyDown(KeyCode.LeftArrow)) {
					ChangeLockerRoomGirlSelected(false, -1);
				} else if (Input.GetKeyDown(KeyCode.RightArrow)) {
					ChangeLockerRoomGirlSelected(false, 1);
				}
						
			} else {
				// No team chosen yet: S confirms the scrolled team and switches this screen to
				// outfit editing, while the arrows scroll the team list.
				if (Input.GetKeyDown(KeyCode.S)) {

					locker_room_team_select = LOCKER_ROOM_TEAM_SELECTED_TRUE;
					SetLockerRoomTeam();
					DestroyScroller();

					ShowLockerRoomPanels(true);

					SetLockerRoomValues();
					SetLockerRoomTeamIcons();
				}

				if (Input.GetKeyDown(KeyCode.LeftArrow)) {
					do_scroll = true;
					scroll_dir = true;
				} else if (Input.GetKeyDown(KeyCode.RightArrow)) {
					do_scroll = true;
					scroll_dir = false;
				}
			}

		} else if (state == 2) {
			// Main menu: the arrows scroll the team list and S opens the locker room, which
			// ChangeState enters with a team already marked as selected.
			if (Input.GetKeyDown(KeyCode.LeftArrow)) {
				do_scroll = true;
				scroll_dir = true;
			}
			if (Input.GetKeyDown(KeyCode.RightArrow)) {
				do_scroll = true;
				scroll_dir = false;
			}

			if (Input.GetKeyDown(KeyCode.S)) {
				ChangeState(0);
			}
		}

		if (state == 0) {

		} else {
			// Zoom works only in play while the round is running and not over. zoom is clamped to
			// 0.5 to 1.5 in steps of 0.1, which gives an orthographic size from 2.4 down to 1.2;
			// zoom 1.0 gives 3 - 1.2 = 1.8.
			if (!round_over && run) {
				if (Input.GetKeyDown(KeyCode.Z)) {
					zoom -= .1f;
					if (zoom < .5f) {
						zoom = .5f;
					}
					cam.orthographicSize = 3 - (1.2f * zoom);
				} else if (Input.GetKeyDown(KeyCode.X)) {
					zoom += .1f;
					if (zoom > 1.5f) {
						zoom = 1.5f;
					}
					cam.orthographicSize = 3 - (1.2f * zoom);
				}
			}
		}
	}

	/// <summary>
	/// Edits one part of the selected locker-room skater; x is an RDLibrary CHANGE_ code. With tch
	/// false (keyboard) each value steps forward by one and wraps. With tch true the value is set
	/// to col and is only applied through the skater's Set method when in range, though the field
	/// keeps col either way.
	/// </summary>
	public void ChangeLockerRoomGirlPart(bool tch, int x, int col) {
		if (tch == false) {
			if (x == RDLibrary.CHANGE_HELMET_COLOR) {
				// Helmet, jersey, undershirt and pants colors wrap at the color count of the
				// player's team (team_index[0]); with 4 team colors, color 3 steps to 4 and wraps
				// to 0.
				locker_room_girl_skatr[locker_room_girl_selected].helmet_color++;
				if (locker_room_girl_skatr[locker_room_girl_selected].helmet_color > RDLibrary.team_texture_color_string[team_index[0]].Length - 1) {
					locker_room_girl_skatr[locker_room_girl_selected].helmet_color = 0;
				}
				locker_room_girl_skatr[locker_room_girl_selected].SetHelmet(locker_room_girl_skatr[locker_room_girl_selected].helmet_color);
			} else if (x == RDLibrary.CHANGE_HAIR_STYLE) {
				locker_room_girl_skatr[locker_room_girl_selected].hair_style++;
				// Hair style steps upward and wraps from past HAIR_STYLE_SHORT back to
				// HAIR_STYLE_PONY, so those two constants bound the cycle.
				if (locker_room_girl_skatr[locker_room_girl_selected].hair_style > RDLibrary.HAIR_STYLE_SHORT) {
					locker_room_girl_skatr[locker_room_girl_selected].hair_style = RDLibrary.HAIR_STYLE_PONY;
				}
				locker_room_girl_skatr[locker_room_girl_selected].SetHair(locker_room_girl_skatr[locker_room_girl_selected].hair_style, locker_room_girl_skatr[locker_room_girl_selected].hair_color);
			} else if (x == RDLibrary.CHANGE_HAIR_COLOR) {
				locker_room_girl_skatr[locker_room_girl_selected].hair_color++;
				if (locker_room_girl_skatr[locker_room_girl_selected].hair_color > RDLibrary.hair_string.Length - 1) {
					locker_room_girl_skatr[locker_room_girl_selected].hair_color = 0;
				}
				locker_room_girl_skatr[locker_room_girl_selected].SetHair(locker_room_girl_skatr[locker_room_girl_selected].hair_style, locker_room_girl_skatr[locker_room_girl_selected].hair_color);
			} else if (x == RDLibrary.CHANGE_JERSEY_STYLE) {
				locker_room_girl_skatr[locker_room_girl_selected].jersey_style++;
				if (locker_room_girl_skatr[locker_room_girl_selected].jersey_style > RDLibrary.JERSEY_STYLE_LONG_NO_SLEEVE) {
					locker_room_girl_skatr[locker_room_girl_selected].jersey_style = RDLibrary.JERSEY_STYLE_SHIRT_SLEEVE;
				}
				locker_room_girl_skatr[locker_room_girl_selected].SetJersey(locker_room_girl_skatr[locker_room_girl_selected].jersey_style, locker_room_girl_skatr[locker_room_girl_selected].jersey_index, locker_room_girl_skatr[locker_room_girl_selected].jersey_color, locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt, locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt_color);
			} else if (x == RDLibrary.CHANGE_JERSEY_COLOR) {
				locker_room_girl_skatr[locker_room_girl_selected].jersey_color++;
				if (locker_room_girl_skatr[locker_room_girl_selected].jersey_color > RDLibrary.team_texture_color_string[team_index[0]].Length - 1) {
					locker_room_girl_skatr[locker_room_girl_selected].jersey_color = 0;
				}
				locker_room_girl_skatr[locker_room_girl_selected].SetJersey(locker_room_girl_skatr[locker_room_girl_selected].jersey_style, locker_room_girl_skatr[locker_room_girl_selected].jersey_index, locker_room_girl_skatr[locker_room_girl_selected].jersey_color, locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt, locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt_color);
			} else if (x == RDLibrary.CHANGE_UNDERSHIRT) {
				
				// The undershirt is a 0/1 toggle in both input modes.
				if (locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt == 0) {
					locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt = 1;
				} else {
					locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt = 0;
				}
				locker_room_girl_skatr[locker_room_girl_selected].SetJersey(locker_room_girl_skatr[locker_room_girl_selected].jersey_style, locker_room_girl_skatr[locker_room_girl_selected].jersey_index, locker_room_girl_skatr[locker_room_girl_selected].jersey_color, locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt, locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt_color);
			} else if (x == RDLibrary.CHANGE_UNDERSHIRT_COLOR) {
				locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt_color++;
				if (locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt_color > RDLibrary.team_texture_color_string[team_index[0]].Length - 1) {
					locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt_color = 0;
				}
				locker_room_girl_skatr[locker_room_girl_selected].SetJersey(locker_room_girl_skatr[locker_room_girl_selected].jersey_style, locker_room_girl_skatr[locker_room_girl_selected].jersey_index, locker_room_girl_skatr[locker_room_girl_selected].jersey_color, locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt, locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt_color);
			} else if (x == RDLibrary.CHANGE_PANTS_STYLE) {
				locker_room_girl_skatr[locker_room_girl_selected].pant_style++;
				// Pants style cycles through 0 to 3 on the keyboard, while the touch branch
				// applies only styles 0 and 1.
				if (locker_room_girl_skatr[locker_room_girl_selected].pant_style > 3) {
					locker_room_girl_skatr[locker_room_girl_selected].pant_style = 0;
				}
				locker_room_girl_skatr[locker_room_girl_selected].SetPants(locker_room_girl_skatr[locker_room_girl_selected].pant_style, locker_room_girl_skatr[locker_room_girl_selected].pant_color);
			} else if (x == RDLibrary.CHANGE_PANTS_COLOR) {
				locker_room_girl_skatr[locker_room_girl_selected].pant_color++;
				if (locker_room_girl_skatr[locker_room_girl_selected].pant_color > RDLibrary.team_texture_color_string[team_index[0]].Length - 1) {
					locker_room_girl_skatr[locker_room_girl_selected].pant_color = 0;
				}
				locker_room_girl_skatr[locker_room_girl_selected].SetPants(locker_room_girl_skatr[locker_room_girl_selected].pant_style, locker_room_girl_skatr[locker_room_girl_selected].pant_color);
			} else if (x == RDLibrary.CHANGE_SOCKS_STYLE) {
				// Sock style wraps from past LEGS_STYLE_FISHNET_STOCKING to LEGS_STYLE_BARE.
				// SetLegs receives only the sock color, so the style is read from the skater
				// object itself.
				locker_room_girl_skatr[locker_room_girl_selected].leg_style++;
				if (locker_room_girl_skatr[locker_room_girl_selected].leg_style > RDLibrary.LEGS_STYLE_FISHNET_STOCKING) {
					locker_room_girl_skatr[locker_room_girl_selected].leg_style = RDLibrary.LEGS_STYLE_BARE;
				}
				locker_room_girl_skatr[locker_room_girl_selected].SetLegs(locker_room_girl_skatr[locker_room_girl_selected].leg_sock_color);
			} else if (x == RDLibrary.CHANGE_SOCKS_COLOR) {
				locker_room_girl_skatr[locker_room_girl_selected].leg_sock_color++;
				if (locker_room_girl_skatr[locker_room_girl_selected].leg_sock_color > RDLibrary.sock_string.Length - 1) {
					locker_room_girl_skatr[locker_room_girl_selected].leg_sock_color = 0;
				}
				locker_room_girl_skatr[locker_room_girl_selected].SetLegs(locker_room_girl_skatr[locker_room_girl_selected].leg_sock_color);
			} else if (x == RDLibrary.CHANGE_SKATE_COLOR) {
				locker_room_girl_skatr[locker_room_girl_selected].skate_color++;
				// Skate color wraps at the team's texture name count rather than its color count.
				if (locker_room_girl_skatr[locker_room_girl_selected].skate_color > RDLibrary.team_texture_string[team_index[0]].Length - 1) {
					locker_room_girl_skatr[locker_room_girl_selected].skate_color = 0;
				}
				locker_room_girl_skatr[locker_room_girl_selected].SetSkates(locker_room_girl_skatr[locker_room_girl_selected].skate_color);
			}
		} else {
			if (x == RDLibrary.CHANGE_HELMET_COLOR) {
				locker_room_girl_skatr[locker_room_girl_selected].helmet_color = col;
				if (locker_room_girl_skatr[locker_room_girl_selected].helmet_color < RDLibrary.team_texture_color_string[team_index[0]].Length) {
					locker_room_girl_skatr[locker_room_girl_selected].SetHelmet(locker_room_girl_skatr[locker_room_girl_selected].helmet_color);
				}
			} else if (x == RDLibrary.CHANGE_HAIR_STYLE) {
				locker_room_girl_skatr[locker_room_girl_selected].hair_style = col;
				if (locker_room_girl_skatr[locker_room_girl_selected].hair_style < 4) {
					locker_room_girl_skatr[locker_room_girl_selected].SetHair(locker_room_girl_skatr[locker_room_girl_selected].hair_style, locker_room_girl_skatr[locker_room_girl_selected].hair_color);
				}
			} else if (x == RDLibrary.CHANGE_HAIR_COLOR) {
				locker_room_girl_skatr[locker_room_girl_selected].hair_color = col;
				if (locker_room_girl_skatr[locker_room_girl_selected].hair_color < RDLibrary.hair_string.Length) {
					locker_room_girl_skatr[locker_room_girl_selected].SetHair(locker_room_girl_skatr[locker_room_girl_selected].hair_style, locker_room_girl_skatr[locker_room_girl_selected].hair_color);
				}
			} else if (x == RDLibrary.CHANGE_JERSEY_STYLE) {
				locker_room_girl_skatr[locker_room_girl_selected].jersey_style = col;
				if (locker_room_girl_skatr[locker_room_girl_selected].jersey_style < 4) {
					locker_room_girl_skatr[locker_room_girl_selected].SetJersey(locker_room_girl_skatr[locker_room_girl_selected].jersey_style, locker_room_girl_skatr[locker_room_girl_selected].jersey_index, locker_room_girl_skatr[locker_room_girl_selected].jersey_color, locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt, locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt_color);
				}
			} else if (x == RDLibrary.CHANGE_JERSEY_COLOR) {
				// Touch jersey color writes col to jersey_index for skaters 0 to 4, not only the
				// selected one. Each skater is reapplied when its own jersey_color is within the
				// team color count.
				for (int c = 0; c < 5; c++) {
					locker_room_girl_skatr[c].jersey_index = col;
					if (locker_room_girl_skatr[c].jersey_color < RDLibrary.team_texture_color_string[team_index[0]].Length) {
						locker_room_girl_skatr[c].SetJersey(locker_room_girl_skatr[c].jersey_style, locker_room_girl_skatr[c].jersey_index, locker_room_girl_skatr[c].jersey_color, locker_room_girl_skatr[c].jersey_undershirt, locker_room_girl_skatr[c].jersey_undershirt_color);
					}
				}
			} else if (x == RDLibrary.CHANGE_UNDERSHIRT) {
				if (locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt == 0) {
					locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt = 1;
				} else {
					locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt = 0;
				}
				locker_room_girl_skatr[locker_room_girl_selected].SetJersey(locker_room_girl_skatr[locker_room_girl_selected].jersey_style, locker_room_girl_skatr[locker_room_girl_selected].jersey_index, locker_room_girl_skatr[locker_room_girl_selected].jersey_color, locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt, locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt_color);
			} else if (x == RDLibrary.CHANGE_UNDERSHIRT_COLOR) {
				locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt_color = col;
				if (locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt_color < RDLibrary.team_texture_color_string[team_index[0]].Length) {
					locker_room_girl_skatr[locker_room_girl_selected].SetJersey(locker_room_girl_skatr[locker_room_girl_selected].jersey_style, locker_room_girl_skatr[locker_room_girl_selected].jersey_index, locker_room_girl_skatr[locker_room_girl_selected].jersey_color, locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt, locker_room_girl_skatr[locker_room_girl_selected].jersey_undershirt_color);
				}
			} else if (x == RDLibrary.CHANGE_PANTS_STYLE) {
				locker_room_girl_skatr[locker_room_girl_selected].pant_style = col;
				if (locker_room_girl_skatr[locker_room_girl_selected].pant_style < 2) {
					locker_room_girl_skatr[locker_room_girl_selected].SetPants(locker_room_girl_skatr[locker_room_girl_selected].pant_style, locker_room_girl_skatr[locker_room_girl_selected].pant_color);
				}
			} else if (x == RDLibrary.CHANGE_PANTS_COLOR) {
				locker_room_girl_skatr[locker_room_girl_selected].pant_color = col;
				if (locker_room_girl_skatr[locker_room_girl_selected].pant_color < RDLibrary.team_texture_color_string[team_index[0]].Length) {
					locker_room_girl_skatr[locker_room_girl_selected].SetPants(locker_room_girl_skatr[locker_room_girl_selected].pant_style, locker_room_girl_skatr[locker_room_girl_selected].pant_color);
				}
			} else if (x == RDLibrary.CHANGE_SOCKS_STYLE) {
				locker_room_girl_skatr[locker_room_girl_selected].leg_style = col;
				if (locker_room_girl_skatr[locker_room_girl_selected].leg_style < 7) {
					locker_room_girl_skatr[locker_room_girl_selected].SetLegs(locker_room_girl_skatr[locker_room_girl_selected].leg_sock_color);
				}
			} else if (x == RDLibrary.CHANGE_SOCKS_COLOR) {
				// Bare or full-fishnet legs take the color first. A color that then matches col,
				// whether just set or already chosen, advances the leg style instead: BARE and
				// anything past FISHNET_STOCKING become SOCKS, and FISHNET_FULL becomes
				// FISHNET_SOCKS. Tapping the current color again therefore cycles sock styles.
				if (locker_room_girl_skatr[locker_room_girl_selected].leg_style == RDLibrary.LEGS_STYLE_BARE || locker_room_girl_skatr[locker_room_girl_selected].leg_style == RDLibrary.LEGS_STYLE_FISHNET_FULL) {
					locker_room_girl_skatr[locker_room_girl_selected].leg_sock_color = col;
				} 
				
				if (locker_room_girl_skatr[locker_room_girl_selected].leg_sock_color == col) {
					locker_room_girl_skatr[locker_room_girl_selected].leg_style++;
					if (locker_room_girl_skatr[locker_room_girl_selected].leg_style == RDLibrary.LEGS_STYLE_BARE || locker_room_girl_skatr[locker_room_girl_selected].leg_style > RDLibrary.LEGS_STYLE_FISHNET_STOCKING) {
						locker_room_girl_skatr[locker_room_girl_selected].leg_style = RDLibrary.LEGS_STYLE_SOCKS;
					}
					if (locker_room_girl_skatr[locker_room_girl_selected].leg_style == RDLibrary.LEGS_STYLE_FISHNET_FULL) {
						locker_room_girl_skatr[locker_room_girl_selected].leg_style = RDLibrary.LEGS_STYLE_FISHNET_SOCKS;
					}
					locker_room_girl_skatr[locker_room_girl_selected].SetLegs(locker_room_girl_skatr[locker_room_girl_selected].leg_sock_color);
					locker_room_girl_skatr[locker_room_girl_selected].SetLegs(locker_room_girl_skatr[locker_room_girl_selected].leg_sock_color);
				} else {
					// A new color is applied only below the sock color count plus the team color
					// count, so the range covers both sets of colors.
					locker_room_girl_skatr[locker_room_girl_selected].leg_sock_color = col;
					if (locker_room_girl_skatr[locker_room_girl_selected].leg_sock_color < RDLibrary.sock_string.Length + RDLibrary.team_texture_color_string[team_index[0]].Length) {
						locker_room_girl_skatr[locker_room_girl_selected].SetLegs(locker_room_girl_skatr[locker_room_girl_selected].leg_sock_color);
					}
				}
			} else if (x == RDLibrary.CHANGE_SKATE_COLOR) {
				locker_room_girl_skatr[locker_room_girl_selected].skate_color = col;
				if (locker_room_girl_skatr[locker_room_girl_selected].skate_color < RDLibrary.team_texture_string[team_index[0]].Length) {
					locker_room_girl_skatr[locker_room_girl_selected].SetSkates(locker_room_girl_skatr[locker_room_girl_selected].skate_color);
				}
			} else if (x == RDLibrary.CHANGE_SPECIAL) {
				// An unlocked special toggles its loaded flag between 0 and 1 on the selected
				// skater. A locked one records col in p_unlock_type and opens the unlock panel
				// instead.
				if (special_locked[col] == 0) { // special is not locked
				
					if (locker_room_girl_skatr[locker_room_girl_selected].special_loaded[col] == 0) {
						locker_room_girl_skatr[locker_room_girl_selected].SetSpecial(col, 1);
					} else {
						locker_room_girl_skatr[locker_room_girl_selected].SetSpecial(col, 0);
					}

				} else { // special is locked, show buy/unlock panel
				
					p_unlock_type = col;
					touch_buy = true;
					SetLockerRoomUnlockPanel(UNLOCK_SPECIAL, ACTION_OPEN);

				}
				
			} else if (x == RDLibrary.CHANGE_SKATER) {
				// CHANGE_SKATER passes the player's team and col to SetSkaterPanel.
				SetSkaterPanel(team_index[0], col);
			}
		}
	}

	/// <summary>
	/// Moves the locker-room camera toward position x and sets size y. Each axis moves 3% of its
	/// remaining distance per call, or stays put once within 0.03; with the camera at x 0 and
	/// target 1 the step is 0.03. Within 0.01 on x the camera snaps to x, and run_camera_move is
	/// cleared once all three steps are zero.
	/// </summary>
	private void MoveLockerRoomPartEditCamera(Vector3 x, float y) {
		if (Math.Abs (x.x - locker_room_camera.transform.position.x) < .03f) {
			move_amount.x = 0;
		} else {
			move_amount.x = (x.x - locker_room_camera.transform.position.x) * .03f;
		}

		if (Math.Abs (x.y - locker_room_camera.transform.position.y) < .03f) {
			move_amount.y = 0;
		} else {
			move_amount.y = (x.y - locker_room_camera.transform.position.y) * .03f;
		}

		if (Math.Abs (x.z - locker_room_camera.transform.position.z) < .03f) {
			move_amount.z = 0;
		} else {
			move_amount.z = (x.z - locker_room_camera.transform.position.z) * .03f;
		}

		if (Math.Abs (x.x - locker_room_camera.transform.position.x) < .01f) {
			locker_room_camera.transform.position = x;
			locker_room_camera.orthographicSize = y;
			if (move_amount.x == 0 && move_amount.y == 0 && move_amount.z == 0) {
				run_camera_move = false;
			}
		} else {
			locker_room_camera.orthographicSize = (y - locker_room_camera.orthographicSize) * .1f;
		}

		locker_room_camera.transform.position = locker_room_camera.transform.position + move_amount;
		// The size ends each call at y whichever branch ran.
		locker_room_camera.orthographicSize = y;
	}
}
