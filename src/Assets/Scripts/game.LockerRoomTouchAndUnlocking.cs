/*
 * Handles touch input on the locker room screen and runs the panels that unlock teams, specials,
 * venues and the ATM with game money or real money. DoTouchLockerRoom sorts each touch into one of
 * three modes: the unlock panel is open, browsing with mod_mode off, or mod mode, where the
 * selected girl's parts and skater are edited. Screen regions are given as fractions of
 * Screen.width and Screen.height. The modes share state such as mod_mode, the selected girl and
 * part, and the camera target fields that run_camera_move hands to the camera movement. Each
 * unlock panel stores its reason when it opens, and the matching Unlock method reads that reason
 * later, so a panel must be opened before its Unlock method runs.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Audio;

public partial class game : MonoBehaviour, IStoreListener
{
	// ---------------------------------------
	// locker room
	// ---------------------------------------
	private void DoTouchLockerRoom ( Touch tch )
	{
		// While the unlock panel is open, a Began touch in the upper 90% of the screen is a
		// purchase: the left half pays with game cash and the right half with real cash. Touches
		// in the bottom 10% fall through to the bottom bar handling at the end of the method.
		if ( locker_room_unlock_panel_open ) {
            // ---------------------------------------
            // locker room unlock panel open
            // ---------------------------------------
            if ( tch.phase.Equals( TouchPhase.Began ) ) {
                // The bottom strip is left out so that the close button at the bottom left is not
                // also read as a purchase.
                if ( tch.position.y > Screen.height * 0.10f ) {
					if ( tch.position.x < Screen.width * 0.5f ) {
						// game cash
						UnlockLockerRoomItem( GAME_CASH );
					}
					else {
						// real cash
						UnlockLockerRoomItem( REAL_CASH );
					}
                    // Returning skips the bottom bar block for this touch.
                    return;
				}
			}
		}
        else if ( !mod_mode ) {
			// In browse mode only an Ended touch in the middle band, between 17% and 78% of the
			// height, can pick a girl, and it does so by raycast.
			if ( tch.position.y > Screen.height * 0.17f && tch.position.y < Screen.height * 0.78f ) {
				if ( tch.phase.Equals( TouchPhase.Ended ) ) {
					ray.origin = locker_room_camera.transform.position;
					ray.direction = locker_room_camera.transform.TransformDirection ( Vector3.forward );          
					// ScreenPointToRay replaces the origin and direction set on the two lines
					// above, so the ray passes through the touched pixel.
					ray.origin = locker_room_camera.ScreenPointToRay ( tch.position ).origin;
					ray.direction = locker_room_camera.ScreenPointToRay ( tch.position ).direction;
					if ( Physics.Raycast ( ray, out ray_hit ) ) {
						ray_touched = true;
						// A collider whose name holds "[0][n]" maps to slot n (0 to 4). A hit on
						// any other collider counts as no touch.
						if ( ray_hit.collider.name.Contains ( "[0][0]" ) ) {
							touched_locker_room_girl = 0;
						}
						else if ( ray_hit.collider.name.Contains ( "[0][1]" ) ) {
							touched_locker_room_girl = 1;
						}
						else if ( ray_hit.collider.name.Contains ( "[0][2]" ) ) {
							touched_locker_room_girl = 2;
						}
						else if ( ray_hit.collider.name.Contains ( "[0][3]" ) ) {
							touched_locker_room_girl = 3;
						}
						else if ( ray_hit.collider.name.Contains ( "[0][4]" ) ) {
							touched_locker_room_girl = 4;
						}
						else {
							ray_touched = false;
						}
					}
					else {
						ray_touched = false;
					}
					if ( ray_touched ) {
						// Tapping the girl who is already selected enters mod mode and zooms in on
						// her. Tapping a different girl only selects her.
						if ( touched_locker_room_girl == locker_room_girl_selected ) {
							// ---------------------------------------
							// mod mode is on
							// ---------------------------------------
							mod_mode = true;
							run_camera_move = true;
							// The zoom target is the first entry of the per-girl position and size
							// tables. Setting run_camera_move asks for the move toward these
							// targets.
							locker_room_camera_target_position = RDLibrary.locker_room_cam_zoom_move[locker_room_girl_selected][0];
							locker_room_camera_target_size = RDLibrary.locker_room_camera_zoom_size[locker_room_girl_selected][0];
							SetPartPanel ( 1 );
							// Mod mode always opens on part page 6, the page with the skater
							// change and hire controls further down.
							locker_room_girl_part_selected = 6;
							ChangePartPanels ( locker_room_girl_part_selected );
						}
						else {
							// ---------------------------------------
							// change girl 
							// ---------------------------------------
							ChangeLockerRoomGirlSelected ( true, touched_locker_room_girl );
						}
					}
				}
			}
			else if ( tch.position.y < Screen.height * 0.10f ) {
				// The middle third of the bottom bar enters mod mode the same way as tapping the
				// selected girl.
				if ( tch.phase.Equals( TouchPhase.Ended ) ) {
					if ( tch.position.x > Screen.width * 0.33f ) {
						if ( tch.position.x < Screen.width * 0.66f ) {
							// ---------------------------------------
							// turn mod mode on and zoom to all
							// ---------------------------------------
							mod_mode = true;
							run_camera_move = true;
							locker_room_camera_target_position = RDLibrary.locker_room_cam_zoom_move[locker_room_girl_selected][0];
							locker_room_camera_target_size = RDLibrary.locker_room_camera_zoom_size[locker_room_girl_selected][0];
							SetPartPanel ( 1 );
							locker_room_girl_part_selected = 6;
							ChangePartPanels ( locker_room_girl_part_selected );
						}
					}
				}
			}
		}
		else {
			// ---------------------------------------
			// do mod mode
			// ---------------------------------------
			if ( tch.phase.Equals( TouchPhase.Began ) ) {
				// Mod mode tracks the x position of a swipe: Began stores the start, and Moved and
				// Ended update the current position.
				tch_x_started = tch.position.x;
			}
			else if ( tch.phase.Equals( TouchPhase.Moved ) ) {
				tch_x_current = tch.position.x;
			}
			else if ( tch.phase.Equals( TouchPhase.Ended ) ) {
				tch_x_current = tch.position.x;
				// A horizontal travel of more than 15 pixels counts as a slide. For example, a
				// start of 200 and an end of 180 gives 20, so it is a slide to the left and the
				// step is -1. Shorter travel is handled as a tap below.
				if ( Mathf.Abs ( tch_x_started - tch_x_current ) > 15 ) {
					// ---------------------------------------
					// slide finger across screen
					// ---------------------------------------
					did_slide = true;
				}
			}
			// did_slide can only become true on the Ended frame, and it is cleared at once so one
			// swipe changes the girl only once.
			if ( did_slide ) {
				did_slide = false;
				// The false flag makes ChangeLockerRoomGirlSelected take a relative step (+1 for a
				// right swipe, -1 for a left one). The taps below pass true with an absolute slot.
				if ( tch_x_current > tch_x_started ) {
					// ---------------------------------------
					// moving left finger swipe to the right for next girl
					// ---------------------------------------
					ChangeLockerRoomGirlSelected ( false, 1 );
				}
				else {
					// ---------------------------------------
					// moving right finger swipe to the left for next girl
					// ---------------------------------------
                    ChangeLockerRoomGirlSelected ( false, -1 );
				}
				// The camera target is read after ChangeLockerRoomGirlSelected, so it uses the
				// newly selected girl.
				run_camera_move = true;
				locker_room_camera_target_position = RDLibrary.locker_room_cam_zoom_move[locker_room_girl_selected][0];
				locker_room_camera_target_size = RDLibrary.locker_room_camera_zoom_size[locker_room_girl_selected][0];
			}
			else { 
				// The left 74% of the middle band is the model area. Touches there return here in
				// every phase, so they never reach the part panel on the right.
				if ( tch.position.y > Screen.height * 0.17f && tch.position.y < Screen.height * 0.78f ) {
					if ( tch.position.x < Screen.width * 0.74f ) {
						if ( tch.phase.Equals( TouchPhase.Ended ) ) {
							ray.origin = locker_room_camera.transform.position;
							ray.direction = locker_room_camera.transform.TransformDirection ( Vector3.forward );          
							ray.origin = locker_room_camera.ScreenPointToRay ( tch.position ).origin;
							ray.direction = locker_room_camera.ScreenPointToRay ( tch.position ).direction;
							if ( Physics.Raycast ( ray, out ray_hit ) ) {
								// ---------------------------------------
								// reset the skater rotation for the heads if the player switches girlfriends from the heads settings
								// ---------------------------------------
								if ( locker_room_girl_part_selected == 0 && did_a_rotation ) {
									locker_room_girl_skatr[locker_room_girl_selected].locker_room_mod_mode_rotation = 0f;
									did_a_rotation = false;
								}
								if ( ray_hit.collider.name.Contains ( "[0][0]" ) ) {
                                    ChangeLockerRoomGirlSelected ( true, 0 );
								}
								else if ( ray_hit.collider.name.Contains ( "[0][1]" ) ) {
                                    ChangeLockerRoomGirlSelected ( true, 1 );
								}
								else if ( ray_hit.collider.name.Contains ( "[0][2]" ) ) {
                                    ChangeLockerRoomGirlSelected ( true, 2 );
								}
								else if ( ray_hit.collider.name.Contains ( "[0][3]" ) ) {
                                    ChangeLockerRoomGirlSelected ( true, 3 );
								}
								else if ( ray_hit.collider.name.Contains ( "[0][4]" ) ) {
                                    ChangeLockerRoomGirlSelected ( true, 4 );
								}
								// The camera is re-aimed on any raycast hit, even when the
								// collider is not a girl slot and the selection stays the same.
								run_camera_move = true;
								locker_room_camera_target_position = RDLibrary.locker_room_cam_zoom_move[locker_room_girl_selected][0];
								locker_room_camera_target_size = RDLibrary.locker_room_camera_zoom_size[locker_room_girl_selected][0];
								// ---------------------------------------
								// if the part showing is the heads then make the girlfriend you just change to rotate
								// ---------------------------------------
								if ( locker_room_girl_part_selected == 0 ) {
									// On the heads page (part 0) the newly selected girl is turned
									// 90 degrees. did_a_rotation records this so the turn can be
									// undone on the next switch or when mod mode is left.
									locker_room_girl_skatr[locker_room_girl_selected].locker_room_mod_mode_rotation = 90f;
									did_a_rotation = true;
								}
							}
						}
						return;
					}
				}
				if ( tch.position.y > Screen.height * 0.14f ) {
					if ( tch.position.x > Screen.width * 0.76f ) {
						// part_column picks one of four columns by x: 76–81% gives 0, 81–87% gives
						// 1, 87–92% gives 2 and 92–98% gives 3. Past 98% it keeps its earlier
						// value. It is set in every phase, so the Ended touch uses its own column.
						if ( tch.position.x < Screen.width * 0.81f ) {
							part_column = 0;
						}
						else if ( tch.position.x < Screen.width * 0.87f ) {
							part_column = 1;
						}
						else if ( tch.position.x < Screen.width * 0.92f ) {
							part_column = 2;
						}
						else if ( tch.position.x < Screen.width * 0.98f ) {
							part_column = 3;
						}
						if ( tch.phase.Equals( TouchPhase.Ended ) ) {
							// The header strip, from 14% to 29% of the height, cycles the part
							// page. The left side (x below 87%) steps back and the right side
							// steps forward, wrapping within 0 to 6; for example, going back from
							// page 0 lands on page 6.
							if ( tch.position.y > Screen.height * 0.14f && tch.position.y < Screen.height * 0.29f ) {
								// ---------------------------------------
								// change part selected
								// ---------------------------------------
								if ( tch.position.x < Screen.width * 0.87f ) {
									locker_room_girl_part_selected --;
									if ( locker_room_girl_part_selected < 0 ) {
										locker_room_girl_part_selected = 6;
									}
									ChangePartPanels ( locker_room_girl_part_selected );
								}
								else {
									locker_room_girl_part_selected ++;
									if ( locker_room_girl_part_selected > 6 ) {
										locker_room_girl_part_selected = 0;
									}
									ChangePartPanels ( locker_room_girl_part_selected );
								}
								return;
							}

							// ---------------------------------------
							// change girl's parts
							// ---------------------------------------
							if ( locker_room_girl_part_selected == 0 ) {
								if ( tch.position.y > Screen.height * 0.82f && tch.position.y < Screen.height * 0.91f ) {
									// The empty catch ignores any exception from the table lookup
									// or from ChangeLockerRoomGirlPart, so such a touch has no
									// effect instead of throwing out of the touch handler.
									try {
										ChangeLockerRoomGirlPart ( true, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][0], part_column );
									}
									catch {
									}
								}
								else if ( tch.position.y > Screen.height * 0.63f && tch.position.y < Screen.height * 0.72f ) {
									try {
										ChangeLockerRoomGirlPart ( true, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][1], part_column );
									}
									catch {
									}
								}
								else if ( tch.position.y > Screen.height * 0.42f && tch.position.y < Screen.height * 0.61f ) {
									// The band from 42% to 61% is split at 51%: the upper half
									// gives columns 0–3 and the lower half gives 4–7 of the same
									// kind.
									if ( tch.position.y > Screen.height * 0.51f ) {
										try {
											ChangeLockerRoomGirlPart ( true, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][2], part_column );
										}
										catch {
										}
									}
									else {
										try {
											ChangeLockerRoomGirlPart ( true, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][2], part_column + 4 );
										}
										catch {
										}
									}
								}
							}
							else if ( locker_room_girl_part_selected == 1 ) {
								if ( tch.position.y > Screen.height * 0.82f && tch.position.y < Screen.height * 0.91f ) {
									try {
										ChangeLockerRoomGirlPart ( true, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][0], part_column );
									}
									catch {
									}
								}
								else if ( tch.position.y > Screen.height * 0.70f && tch.position.y < Screen.height * 0.80f ) {
									try {
										ChangeLockerRoomGirlPart ( true, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][1], part_column );
									}
									catch {
									}
								}
							}
							else if ( locker_room_girl_part_selected == 2 ) {
								if ( tch.position.y > Screen.height * 0.82f && tch.position.y < Screen.height * 0.91f ) {
									try {
										ChangeLockerRoomGirlPart ( true, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][0], part_column );
									}
									catch {
									}
								}
								else if ( tch.position.y > Screen.height * 0.70f && tch.position.y < Screen.height * 0.80f ) {
									try {
										ChangeLockerRoomGirlPart ( true, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][1], part_column );
									}
									catch {
									}
								}
							}
							else if ( locker_room_girl_part_selected == 3 ) {
								if ( tch.position.y > Screen.height * 0.83f && tch.position.y < Screen.height * 0.90f ) {
									try {
										ChangeLockerRoomGirlPart ( true, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][0], part_column );
									}
									catch {
									}
								}
								else if ( tch.position.y > Screen.height * 0.74f && tch.position.y < Screen.height * 0.83f ) {
									// The 83% edge appears in both this band and the one above;
									// because of else-if order, the earlier branch gets touches in
									// both.
									try {
										ChangeLockerRoomGirlPart ( true, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][0], part_column + 4 );
									}
									catch {
									}
								}
								else if ( tch.position.y > Screen.height * 0.55f && tch.position.y < Screen.height * 0.64f ) {
									try {
										ChangeLockerRoomGirlPart ( true, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][1], part_column );
									}
									catch {
									}
								}
								else if ( tch.position.y > Screen.height * 0.44f && tch.position.y < Screen.height * 0.54f ) {
									try {
										ChangeLockerRoomGirlPart ( true, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][1], part_column + 4 );
									}
									catch {
									}
								}
							}
							else if ( locker_room_girl_part_selected == 4 ) {
								if ( tch.position.y > Screen.height * 0.83f && tch.position.y < Screen.height * 0.90f ) {
									try {
										ChangeLockerRoomGirlPart ( true, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][0], part_column );
									}
									catch {
									}
								}
							}
							else if ( locker_room_girl_part_selected == 5 ) {
								if ( tch.position.y > Screen.height * 0.82f && tch.position.y < Screen.height * 0.91f ) {
									try {
										ChangeLockerRoomGirlPart ( true, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][0], part_column );
									}
									catch {
									}
								}
								else if ( tch.position.y > Screen.height * 0.74f && tch.position.y < Screen.height * 0.83f ) {
									try {
										ChangeLockerRoomGirlPart ( true, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][0], part_column + 4 );
									}
									catch {
									}
								}
								else if ( tch.position.y > Screen.height * 0.65f && tch.position.y < Screen.height * 0.75f ) {
									// This band overlaps the one above between 74% and 75%, and
									// else-if order gives those touches to the earlier branch.
									try {
										ChangeLockerRoomGirlPart ( true, RDLibrary.locker_room_part_change[locker_room_girl_part_selected][0], part_column + 8 );
									}
									catch {
									}
								}
							}
							else if ( locker_room_girl_part_selected == 6 ) {
								// On the skater page, the band from 61% to 83% holds two arrows.
								// The left arrow (x below 81%) steps back and the right arrow (x
								// above 93%) steps forward, each skipping skaters already in
								// locker_room_skater_current. A touch between the arrows returns
								// without a change.
								if ( tch.position.y > Screen.height * 0.61f && tch.position.y < Screen.height * 0.83f ) {
									if ( tch.position.x < Screen.width * 0.81f ) {
										// ---------------------------------------
										// change skater for this girl
										// ---------------------------------------
										bool found = false;
										bool taken = false;
										locker_room_skater_next --;
										if ( locker_room_skater_next < 0 ) {
											// Stepping below 0 wraps to the last index of the
											// player_img roster for team_index[0].
											locker_room_skater_next = RDLibrary.player_img[team_index[0]].Length - 1;
										}
										// The search ends only when it reaches an index that none
										// of the five slots holds, so the roster must contain at
										// least one index outside locker_room_skater_current.
										// Example: roster length 8, current slots {0,1,2,3,4},
										// next = 5; pressing left tries 4, 3, 2, 1 and 0, all
										// taken, then wraps to 7, which is free.
										while ( !found ) {
											taken = false;
											for ( int i = 0; i < 5; i ++ ) {
												if ( locker_room_skater_current[i] == locker_room_skater_next ) {
													taken = true;
													break;
												}
											}
											if ( taken ) {
												locker_room_skater_next --;
												if ( locker_room_skater_next < 0 ) {
													locker_room_skater_next = RDLibrary.player_img[team_index[0]].Length - 1;
												}
											}
											else {
												found = true;
											}
										}
										ChangeLockerRoomGirlPart ( true, RDLibrary.CHANGE_SKATER, locker_room_skater_next );
									}
									else if ( tch.position.x > Screen.width * 0.93f ) {
										// ---------------------------------------
										// change skater for this girl
										// ---------------------------------------
										bool found = false;
										bool taken = false;
										locker_room_skater_next ++;
										// Stepping past the last roster index wraps to 0.
										if ( locker_room_skater_next > RDLibrary.player_img[team_index[0]].Length - 1 ) {
											locker_room_skater_next = 0;
										}
										while ( !found ) {
											taken = false;
											for ( int i = 0; i < 5; i ++ ) {
												if ( locker_room_skater_current[i] == locker_room_skater_next ) {
													taken = true;
													break;
												}
											}
											if ( taken ) {
												locker_room_skater_next ++;
												if ( locker_room_skater_next > RDLibrary.player_img[team_index[0]].Length - 1 ) {
													locker_room_skater_next = 0;
												}
											}
											else {
												found = true;
											}
										}
										ChangeLockerRoomGirlPart ( true, RDLibrary.CHANGE_SKATER, locker_room_skater_next );
									}
									return;
								}
								if ( tch.position.y > Screen.height * 0.30f && tch.position.y < Screen.height * 0.43f ) {
									if ( tch.position.x > Screen.width * 0.80f && tch.position.x < Screen.width * 0.93f ) {
										// The button in the band from 30% to 43% puts in the shown
										// skater if PlayerPrefs marks them hired. If not, it hires
										// them when money covers GetPlayerCost, and otherwise
										// opens the ATM unlock panel.
										if ( PlayerPrefs.GetInt ( "player_hired[" + team_index[0] + "][" + locker_room_skater_next + "]", 0 ) == 1 ) {
											PutSkaterIn ( team_index[0], locker_room_skater_next );
										}
										else {
											if ( money >= GetPlayerCost ( team_index[0], locker_room_skater_next ) ) {
												HireSkater ( team_index[0], locker_room_skater_next );
											}
											else {
												SetLockerRoomUnlockPanel ( UNLOCK_ATM, ACTION_OPEN );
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
		// After the mode handling, and whenever scroller_down is false, an Ended touch is checked
		// against the bottom bar buttons.
		if ( !scroller_down ) {
            if ( tch.phase.Equals( TouchPhase.Ended ) ) {
				// The continue button at the bottom right (x above 85%, y below 10%) works only
				// once a team is selected and no unlock panel is open.
				if ( locker_room_team_select == LOCKER_ROOM_TEAM_SELECTED_TRUE && !locker_room_unlock_panel_open ) {
					if ( tch.position.x > Screen.width * 0.85f ) {
						if ( tch.position.y < Screen.height * 0.10f ) {
							// ---------------------------------------
							// team select ok to continue
							// ---------------------------------------
							ChangeState ( 1 );
						}
					} 
				}
				// The bottom-left third does one of three things, in this order of priority: close
				// an open unlock panel, leave mod mode, or go back to main.
				if ( tch.position.y < Screen.height * 0.10f ) {
					if ( tch.position.x < Screen.width * 0.33f ) {
						if ( locker_room_unlock_panel_open ) {
							// ---------------------------------------
							// unlock panel close panel
							// ---------------------------------------
							SetLockerRoomUnlockPanel ( unlock_panel_open_reason, ACTION_CLOSE );
						}
						else {
							if ( mod_mode ) {
								// ---------------------------------------
								// turning off mod mode
								// ---------------------------------------
								mod_mode = false;
								// ---------------------------------------
								// turn off the skater rotation for the heads if the player turns mod mode off
								// ---------------------------------------
								if ( did_a_rotation ) {
									// Leaving mod mode also undoes the heads-page turn, so the
									// girl is not left rotated in browse view.
									locker_room_girl_skatr[locker_room_girl_selected].locker_room_mod_mode_rotation = 0f;
									did_a_rotation = false;
								}
                                // Browse mode's panels, values and team icons are restored before
                                // the camera is sent back to its resting position and size, index
                                // 1 of the natural_camera tables.
                                part_panel_go.SetActive ( false );
                                ShowLockerRoomPanels ( true );
                                SetLockerRoomValues ();
                                SetLockerRoomTeamIcons ();
								run_camera_move = true;
								locker_room_camera_target_position = RDLibrary.natural_camera_position[1];
								locker_room_camera_target_size = RDLibrary.natural_camera_size[1];
							}
							else {
								// ---------------------------------------
								// back to main
								// ---------------------------------------
								ChangeState ( 2 );
							}
						}
						return;
					}
				}
			}
		}
	}

	// ---------------------------------------
	// locker room functions
	// ---------------------------------------
    private int GetPlayerCost ( int t, int x )
    {
		// The cost is the sum of strength and stamina times 120. For example, strength 5 and
		// stamina 7 gives 12 × 120 = 1440.
		return ( ( RDLibrary.player_strength[t][x] + RDLibrary.player_stamina[t][x] ) * 120 );
	}
	
    /// <summary>
    /// t is the reason (UNLOCK_TEAM, UNLOCK_SPECIAL or UNLOCK_ATM) and a is the action. Opening
    /// stores t in unlock_panel_open_reason, which the close button and UnlockLockerRoomItem read
    /// later.
    /// </summary>
    private void SetLockerRoomUnlockPanel ( int t, int a )
    {
		if ( a == ACTION_CLOSE ) {
            locker_room_unlock_panel_open = false;
            locker_room_unlock_panel.SetActive ( false );
			// The special and ATM panels hide the part panel when they open, so closing them shows
			// it again. Closing the team panel hides locker_room_unlocked instead.
			if ( t == UNLOCK_SPECIAL || t == UNLOCK_ATM ) {
                part_panel_go.SetActive ( true );
			}
			else if ( t == UNLOCK_TEAM ) {
				locker_room_unlocked.enabled = false;
			}
		}
		else { 
			unlock_panel_open_reason = t;
            locker_room_unlock_panel_open = true;
            // The game-cash widgets are turned back on at every open because the ATM branch turns
            // them off.
            locker_room_game_cash_amount.enabled = true;
            locker_room_game_cash.enabled = true;
            locker_room_game_cash_button.enabled = true;
            locker_room_game_cash_button_text.enabled = true;
			if ( t == UNLOCK_TEAM ) {
				locker_room_unlock_panel.SetActive ( true );
				// The menu_object fields hand the panel to the shared open animation, with sound
				// and a target of 1.
				menu_object_animate_play_sound = true;
				menu_object_target = 1f;
				menu_object_open = true;
				menu_object_animate = true;
				menu_object = locker_room_unlock_panel;
                locker_room_unlock_item.texture = Resources.Load ( RDLibrary.team_icon[locker_room_team] ) as Texture;
				locker_room_unlock_item_text.text = "get " + RDLibrary.team_name[locker_room_team];
				locker_room_game_cash_amount.text = "$" + RDLibrary.team_game_cash_cost[locker_room_team];
				locker_room_real_cash_amount.text = "$" + RDLibrary.team_real_cash_cost[locker_room_team];
				// The button label reads "buy" when money covers the cost and "back" when it does
				// not. UnlockLockerRoomItem checks money again, so the label only affects what is
				// shown.
				if ( money >= RDLibrary.team_game_cash_cost[locker_room_team] ) {
					locker_room_game_cash_button_text.text = "buy";
				}
				else {
					locker_room_game_cash_button_text.text = "back";
				}
			}
			else if ( t == UNLOCK_SPECIAL ) {
                part_panel_go.SetActive ( false );
				locker_room_unlock_panel.SetActive ( true );
				menu_object_animate_play_sound = true;
				menu_object_target = 1f;
				menu_object_open = true;
				menu_object_animate = true;
                menu_object = locker_room_unlock_panel;
                locker_room_unlock_item.texture = Resources.Load ( RDLibrary.special_texture[p_unlock_type] ) as Texture;
				locker_room_unlock_item_text.text = "get " + RDLibrary.special_name[p_unlock_type];
				locker_room_game_cash_amount.text = "$" + RDLibrary.special_game_cash_cost[p_unlock_type];
				locker_room_real_cash_amount.text = "$" + RDLibrary.special_real_cash_cost[p_unlock_type];
				if ( money >= RDLibrary.special_game_cash_cost[p_unlock_type] ) {
					locker_room_game_cash_button_text.text = "buy";
				}
				else {
					locker_room_game_cash_button_text.text = "back";
				}
			}
			else if ( t == UNLOCK_ATM ) {
                part_panel_go.SetActive ( false );
				locker_room_unlock_panel.SetActive ( true );
				menu_object_animate_play_sound = true;
				menu_object_target = 1f;
				menu_object_open = true;
				menu_object_animate = true;
                menu_object = locker_room_unlock_panel;
                // The ATM offer can only be bought with real cash, so its item text and price are
                // fixed and the game-cash widgets are hidden below.
                locker_room_unlock_item.texture = Resources.Load ( "Texture/atm" ) as Texture;
				locker_room_unlock_item_text.text = "get $50,000";
				locker_room_game_cash_amount.enabled = false;
				locker_room_game_cash.enabled = false;
				locker_room_game_cash_button.enabled = false;
				locker_room_game_cash_button_text.enabled = false;
				locker_room_real_cash_amount.text = "$4.99";
				if ( money >= RDLibrary.special_game_cash_cost[p_unlock_type] ) {
					locker_room_game_cash_button_text.text = "buy";
				}
				else {
					locker_room_game_cash_button_text.text = "back";
				}
			}
            // SetAsLastSibling moves the panel to the end of its parent's children, so the UI
            // draws it above its siblings.
            locker_room_unlock_panel.transform.SetAsLastSibling ();
		}
	}	
	
    /// <summary>
    /// m picks the payment method. Game cash unlocks only if money covers the cost, and real cash
    /// starts a store purchase through BuyProductID. In every reason branch the panel is closed
    /// afterwards, whether or not anything was bought.
    /// </summary>
    private void UnlockLockerRoomItem ( int m )
    {
		if ( unlock_panel_open_reason == UNLOCK_SPECIAL ) {
			if ( m == GAME_CASH ) {
				if ( money >= RDLibrary.special_game_cash_cost[p_unlock_type] ) {
					// The remove_money fields only request the deduction, in steps of 50 here and
					// 100 for teams; this method does not change money itself. The unlock and its
					// PlayerPrefs flag take effect at once.
					remove_money = true;
					remove_money_increment = 50;
					remove_money_amount = RDLibrary.special_game_cash_cost[p_unlock_type];
					remove_money_reason = RDLibrary.MONEY_REMOVE_FROM_BUY_SPECIAL;
					special_locked[p_unlock_type] = 0;
					PlayerPrefs.SetInt ( "special_locked[" + p_unlock_type + "]", 0 );
				}
			}
			else if ( m == REAL_CASH ) {
				// The product id is built from the reason and index, for example "special_" plus
				// p_unlock_type. For real cash this method only starts the purchase and unlocks
				// nothing.
				BuyProductID( "special_" + p_unlock_type );
			}
			SetLockerRoomUnlockPanel ( unlock_panel_open_reason, ACTION_CLOSE );
		}
		else if ( unlock_panel_open_reason == UNLOCK_TEAM ) {
			if ( m == GAME_CASH ) {
				if ( money >= RDLibrary.team_game_cash_cost[locker_room_team] ) {
                    remove_money = true;
					remove_money_increment = 100;
					remove_money_amount = RDLibrary.team_game_cash_cost[locker_room_team];
					remove_money_reason = RDLibrary.MONEY_REMOVE_FROM_BUY_TEAM;
					team_locked[locker_room_team] = 0;
					PlayerPrefs.SetInt ( "team_locked[" + locker_room_team + "]", 0 );
					// Buying a team with game cash also marks its first five players as hired in
					// PlayerPrefs, so the locker room can put them in without hiring.
					for ( int i = 0; i < 5; i ++ ) {
                        PlayerPrefs.SetInt("player_hired[" + locker_room_team + "][" + i + "]", 1);
					}
					// The team's lock icon on the main screen is hidden to match the new unlocked
					// state.
					main_locks[locker_room_team].enabled = false;
				}
			}
			else if ( m == REAL_CASH ) {
				BuyProductID( "team_" + locker_room_team );
			}
			SetLockerRoomUnlockPanel ( unlock_panel_open_reason, ACTION_CLOSE );
		}
		else if ( unlock_panel_open_reason == UNLOCK_ATM ) {
			if ( m == REAL_CASH ) {
				BuyProductID( "atm" );
			}
			SetLockerRoomUnlockPanel ( unlock_panel_open_reason, ACTION_CLOSE );
		}
	}

    // ---------------------------------------
    // main unlock panel select to unlock a team or venue
    // ---------------------------------------
    private void SetMainUnlockPanel ( int a, int r )
    {
        // Opening records r in main_unlock_panel_reason for UnlockMainItem and turns on all
        // game-cash and real-cash widgets. Any r other than MAIN_UNLOCK_PANEL_TEAM shows the venue
        // selected by get_venue.
        if ( a == ACTION_OPEN ) {
            main_unlock_panel_open = true;
            main_unlock_panel_reason = r;
            main_unlock_panel.SetActive ( true );
            main_game_cash.enabled = true;
            main_game_cash_amount.enabled = true;
            main_game_cash_button.enabled = true;
            main_game_cash_button_text.enabled = true;
            main_real_cash.enabled = true;
            main_real_cash_amount.enabled = true;
            main_real_cash_button.enabled = true;
            main_real_cash_button_text.enabled = true;
            menu_object_animate_play_sound = true;
            menu_object_target = 1f;
            menu_object_open = true;
            menu_object_animate = true;
            menu_object = main_unlock_panel;
            if ( r == MAIN_UNLOCK_PANEL_TEAM ) {
                // The team shown is new_game_team_0, the same index UnlockMainItem charges and
                // unlocks.
                main_unlock_item.texture = Resources.Load ( RDLibrary.team_icon[new_game_team_0] ) as Texture;
                main_unlock_item_text.text = "get " + RDLibrary.team_name[new_game_team_0];
                main_game_cash_amount.text = "$" + RDLibrary.team_game_cash_cost[new_game_team_0];
                main_real_cash_amount.text = "$" + RDLibrary.team_real_cash_cost[new_game_team_0];
                if ( money >= RDLibrary.team_game_cash_cost[new_game_team_0] ) {
                    main_game_cash_button_text.text = "buy";
                }
                else {
                    main_game_cash_button_text.text = "back";
                }
            }
            else {
                main_unlock_item.texture = Resources.Load ( RDLibrary.venue_texture[get_venue] ) as Texture;
                main_unlock_item_text.text = "get " + RDLibrary.venue_name[get_venue];
                main_game_cash_amount.text = "$" + RDLibrary.venue_game_cash_cost[get_venue];
                main_real_cash_amount.text = "$" + RDLibrary.venue_real_cash_cost[get_venue];
                if ( money >= RDLibrary.venue_game_cash_cost[get_venue] ) {
                    main_game_cash_button_text.text = "buy";
                }
                else {
                    main_game_cash_button_text.text = "back";
                }
            }
            main_back.enabled = true;
        }
        else {
            // ---------------------------------------
            // unlock panel close panel
            // ---------------------------------------
            main_unlock_panel_open = false;
            // Closing only hides the panel; main_unlock_panel_reason keeps its last value.
            main_unlock_panel.SetActive ( false );
        }
    }
     
    // ---------------------------------------
    // buy a team or venue, use real money or ingame loot
    // ---------------------------------------
    private void UnlockMainItem ( int m )
    {
        // With game cash, the venue reason unlocks get_venue; any other reason unlocks the team
        // new_game_team_0. Both happen only if money covers the cost.
        if ( m == GAME_CASH ) {
            if ( main_unlock_panel_reason == MAIN_UNLOCK_PANEL_VENUE ) {
                if ( money >= RDLibrary.venue_game_cash_cost[get_venue] ) {
                    remove_money = true;
                    remove_money_increment = 100;
                    remove_money_amount = RDLibrary.venue_game_cash_cost[get_venue];
                    remove_money_reason = RDLibrary.MONEY_REMOVE_FROM_BUY_VENUE;
                    venue_locked[get_venue] = 0;
                    PlayerPrefs.SetInt ( "venue_locked[" + get_venue + "]", 0 );
                    // Hiding the venue's lock icon shows the venue as open.
                    venue_lock[get_venue].enabled = false;
                }
            }
            else {
                if ( money >= RDLibrary.team_game_cash_cost[new_game_team_0] ) {
                    remove_money = true;
                    remove_money_increment = 100;
                    remove_money_amount = RDLibrary.team_game_cash_cost[new_game_team_0];
                    remove_money_reason = RDLibrary.MONEY_REMOVE_FROM_BUY_TEAM;
                    team_locked[new_game_team_0] = 0;
                    PlayerPrefs.SetInt ( "team_locked[" + new_game_team_0 + "]", 0 );
                    // A bought team updates both the new-game and season team-select widgets: the
                    // lock goes away, the team icon is shown at full color and ok is enabled.
                    // team_selected_ok is then set to true.
                    main_panel_select_team_0_lock.enabled = false;
                    main_panel_select_team_0.color = new Color ( 1f, 1f, 1f, 1f );
                    main_panel_select_team_ok.enabled = true;
                    main_panel_select_team_ok.text = "ok";
                    main_season_select_team.color = new Color ( 1f, 1f, 1f, 1f );
                    main_season_select_team_lock.enabled = false;
                    main_season_select_ok.enabled = true;
                    main_season_select_ok.text = "ok";
                    team_selected_ok = true;
                }
            }
            // -1 is passed as the reason because the close branch does not read r.
            SetMainUnlockPanel ( ACTION_CLOSE, -1 );
        }
        else if ( m == REAL_CASH ) {
            if ( main_unlock_panel_reason == MAIN_UNLOCK_PANEL_VENUE ) {
                // For real cash this method only starts the purchase, with an id such as "venue_2"
                // or "team_3"; it unlocks nothing itself.
                BuyProductID( "venue_" + get_venue );
            }
            else {
                BuyProductID( "team_" + new_game_team_0 );
            }
            SetMainUnlockPanel ( ACTION_CLOSE, -1 );
        }
    }
}
