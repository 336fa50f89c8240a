/*
 * Advances the match by one step, driven entirely by fields shared across the partial class rather
 * than by return values. A wait_for_start countdown starts each round. While round_over is set,
 * each side's jam score is tallied into running totals a point at a time, then the match result is
 * settled or a countdown to the next jam runs, with the camera orbiting the track. While run is
 * set and a round is live, it spawns and resolves three pickups (whip, grenade, land mine), keeps
 * skaters on the track by rewriting their velocities, and hands off to offense, collision and
 * scoring routines. Timers at the end handle grenade flight and blast, camera shake, queued kill
 * points, the hj panel and a sliding screen-crack overlay, and Do_Jammer drives team 1's first
 * skater.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;

public partial class game : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// round_over is tested before run, so pickups, skater control and the play camera freeze
    /// during the end-of-jam tally, while the hj, grenade and screen-crack timers at the end run in
    /// either state.
    /// </summary>
    private void FixedUpdatePlay()
    {
        // wait_for_start counts down in seconds, and resetting it to 0 after StartRound stops the
        // block re-entering; the countdown branch below sets it to 2, so StartRound follows about
        // 2 s later.
        if (wait_for_start > 0f)
        {
            wait_for_start -= Time.deltaTime;

            if (wait_for_start <= 0f)
            {
                StartRound();

                wait_for_start = 0f;
            }
        }

        if (round_over)
        {
            // do_endofjam_count marks the tally as still running; it stays true until both jam
            // scores are drained and the jam or match header has been shown.
            if (do_endofjam_count)
            {
                // The wait paces the tally at 0.1 s per point, with a 1.5 s hold after the last
                // away point, so a 3–2 jam moves five points in about half a second before the
                // pause.
                if (do_endofjam_count_wait > 0)
                {
                    do_endofjam_count_wait -= Time.deltaTime;
                }
                else
                {
                    // Home points move first, one per tick, from the jam score into home_score;
                    // away points only start moving once score[0] reaches 0.
                    if (score[0] > 0)
                    {
                        score[0]--;
                        home_score++;

                        // Each total is written to three text fields, the end-of-jam panel, the
                        // total display and its background copy, which must stay in step.
                        endofjam_score[0].text = "" + home_score;
                        ui_total[0].text = "" + home_score;
                        ui_total_bg[0].text = "" + home_score;

                        do_endofjam_count_wait = 0.1f;

                        // drop is played for home points and pop for away points, here and in the
                        // kill-count tally.
                        audio.PlayOneShot(drop);
                    }
                    else if (score[1] > 0)
                    {
                        score[1]--;
                        away_score++;
                        endofjam_score[1].text = "" + away_score;
                        ui_total[1].text = "" + away_score;
                        ui_total_bg[1].text = "" + away_score;

                        do_endofjam_count_wait = 0.1f;

                        audio.PlayOneShot(pop);

                        // The longer wait after the last away point holds the final totals on
                        // screen before the result branch runs.
                        if (score[1] == 0)
                        {
                            do_endofjam_count_wait = 1.5f;
                        }
                    }
                    else if (match_over)
                    {
                        if (home_score > away_score)
                        {
                            winning_team = 0;
                            // The prize is 100 per home point, so a 7–4 win is worth 700.
                            prize = home_score * 100;

                            show_main_continue = false;
                            continue_panel_go.SetActive(false);

                            main_panel_new.enabled = true;

                            // Clearing the saved jam and season_match keys, together with hiding
                            // the continue panel, leaves no resume state in PlayerPrefs for a
                            // finished match.
                            PlayerPrefs.DeleteKey("jam");
                            PlayerPrefs.DeleteKey("season_match");

                            if (season_match)
                            {
                                // SetSeason receives 1 on a home win and 0 on an away win.
                                SetSeason(1);
                            }
                        }
                        else if (away_score > home_score)
                        {
                            winning_team = 1;
                            show_main_continue = false;
                            continue_panel_go.SetActive(false);

                            main_panel_new.enabled = true;

                            PlayerPrefs.DeleteKey("jam");
                            PlayerPrefs.DeleteKey("season_match");
                            
                            if (season_match)
                            {
                                SetSeason(0);
                            }
                        }
                        else // ot
                        {
                            // A tie reopens the match: -1 skips the result block below, clearing
                            // match_over and do_endofjam_count sends the next steps to the jam
                            // countdown branch, and jam is stepped back by one.
                            winning_team = -1;
                            match_over = false;
                            jam--;
                            endofjam_jam.text = "ot";
                            do_endofjam_count = false;

                            audio.PlayOneShot(drop);
                        }

                        // Runs once per decided match, because it clears do_endofjam_count and the
                        // tally branch is not entered again.
                        if (winning_team != -1)
                        {
                            win_icon[winning_team].enabled = true;

                            if (winning_team == 0)
                            {
                                // An unlock is flagged only while next_unlocked is still inside
                                // unlock_order_type; check_for_unlocked and the item_unlocked key
                                // record it for code that reads them.
                                if (next_unlocked < unlock_order_type.Length)
                                {
                                    PlayerPrefs.SetInt("item_unlocked", 1);
                                    check_for_unlocked = true;
                                }

                                // The key is built from venue and opponent team, so beating team 5
                                // at venue 2 stores won[2][5] = 1, and the add_star keys hold the
                                // same pair.
                                PlayerPrefs.SetInt("won[" + venue_index + "][" + team_index[1] + "]", 1);
                                PlayerPrefs.SetInt("add_star", 1);
                                PlayerPrefs.SetInt("add_star_venue", venue_index);
                                PlayerPrefs.SetInt("add_star_team", team_index[1]);
                                check_for_add_star = true;

                                // The star image is only touched for opponent indexes below 10,
                                // and any exception thrown while indexing stars or enabling it is
                                // swallowed so the rest of the win handling still runs.
                                if (team_index[1] < 10)
                                {
                                    try
                                    {
                                        print("star eror" + venue_index + " - " + team_index[1]);
                                        stars[venue_index][team_index[1]].enabled = true;
                                    }
                                    catch
                                    {
                                    }
                                }

                                endofjam_jam_title.text = "win!";
                                endofjam_jam.text = "$" + prize;

                                // The prize is queued rather than paid directly: it is added to
                                // add_money_amount, and add_money, the reason and an increment of
                                // 100 are set for the code that reads these flags.
                                add_money_reason = RDLibrary.MONEY_ADD_FROM_WIN;
                                add_money_increment = 100;
                                add_money_amount += prize;
                                add_money = true;

                                audio.PlayOneShot(cheering);
                            }
                            else
                            {
                                endofjam_jam.text = "lose";
                                audio.PlayOneShot(sad_crowd);
                            }

                            // With do_endofjam_count off and match_over still true, the round_over
                            // branch goes idle, because the countdown below requires !match_over,
                            // so the match stays on the done screen.
                            do_endofjam_count = false;
                            touch_slower = false;
                            endofjam_go.text = "done";
                            endofjam_back.text = "done";
                        }
                    }
                    else
                    {
                        // Between jams the header shows progress such as 2/3, and the title
                        // switches to final jam once jam equals total_jams.
                        if (jam == total_jams)
                        {
                            endofjam_jam_title.text = "final jam";
                        }

                        endofjam_jam.text = "" + jam + "/" + total_jams;
                        do_endofjam_count = false;

                        audio.PlayOneShot(drop);
                    }
                }
            }
            else
            {
                touch_slower = false;

                // The countdown pauses while ad_unlock_panel_opened is true and never runs once
                // match_over is set.
                if (!match_over && !ad_unlock_panel_opened)
                {
                    jam_start_timer -= Time.deltaTime;
                    // The cast truncates toward zero, so 4.7 shows as 4 and the last second before
                    // the timer goes negative shows 0.
                    endofjam_go.text = "" + (int)jam_start_timer;

                    if (jam_start_timer < 0f)
                    {
                        // Teams and the level are reset before wait_for_start is armed, so
                        // StartRound runs on a fresh field about 2 s later.
                        ResetTeams();
                        HideEndOfJamAndResetLevel();

                        // go_show_interstitial counts jams 0, 1, 2 and is set back to 0 only when
                        // show_ads is on and it has reached 2; with ads off it keeps rising.
                        if (show_ads && go_show_interstitial == 2)
                        {
                            go_show_interstitial = 0;
                        }
                        else
                        {
                            go_show_interstitial++;
                        }
                        
                        wait_for_start = 2f;
                    }
                }
            }

            if (round_over)
            {
                // The camera orbits 0.2 degrees per step, 8 units from a point offset by the venue
                // radius on both axes and 9 units up, always facing the origin; at 90 degrees x
                // equals the radius and z equals the radius plus 8.
                start_camera_angle += 0.2f;

                rad = Mathf.Deg2Rad * start_camera_angle;

                start_camera_pos.x = Mathf.Cos(rad) * 8f + RDLibrary.venue_min_radius[venue_index];
                start_camera_pos.z = Mathf.Sin(rad) * 8f + RDLibrary.venue_min_radius[venue_index];

                cam.transform.position = new Vector3(start_camera_pos.x, 9f, start_camera_pos.z);
                cam.transform.LookAt(new Vector3(0f, 0f, 0f));
            }
        }
        else if (run)
        {
            // Pickups, skater control, scoring and the follow camera below all wait until a round
            // has started and stop as soon as it is over.
            if (!round_over && round_started)
            {
                if (!whip_on_board && whip_used)
                {
                    // The whip can appear only when it is off the board and whip_used is set, with
                    // a 1-in-100 chance per step since the integer Range excludes 100.
                    if (UnityEngine.Random.Range(0, 100) == 0)
                    {
                        whip_on_board = true;

                        float x, z;

                        // c picks one of four bonus_vector entries, and the signs of its x and z
                        // choose which end and side of the track the spawn lands on, pulled 0 to
                        // 1.99 units inward from the venue edge; with an edge of 10, a negative x
                        // and a roll of 150, x is -8.5 before bonus_vector[c].x is added.
                        int c = UnityEngine.Random.Range(0, 4);

                        if (bonus_vector[c].x < 0f)
                        {
                            x = -RDLibrary.venue_straightaway_edge[venue_index] + (UnityEngine.Random.Range(0, 200) / 100f * 1f);
                        }
                        else
                        {
                            x = RDLibrary.venue_straightaway_edge[venue_index] + (UnityEngine.Random.Range(0, 200) / 100f * -1f);
                        }

                        if (bonus_vector[c].z < 0f)
                        {
                            z = -RDLibrary.venue_min_radius[venue_index] + (UnityEngine.Random.Range(0, 200) / 100f * 1f);
                        }
                        else
                        {
                            z = RDLibrary.venue_min_radius[venue_index] + (UnityEngine.Random.Range(0, 200) / 100f * -1f);
                        }

                        whip_go.transform.position = new Vector3(bonus_vector[c].x + x, bonus_vector[c].y, z + bonus_vector[c].z);
                        whip_go.transform.rotation = Quaternion.Euler(new Vector3(10f, 10f, 10f));
                        whip_go.SetActive(true);
                        whip_reset_timer = 10f;
                    }
                }
                else
                {
                    // This branch also runs while whip_used is false after a pickup, so the timer
                    // keeps counting and, once below 0, sets whip_used again, which lets the spawn
                    // check above place a new whip.
                    whip_reset_timer -= Time.deltaTime;

                    if (whip_reset_timer < 0f)
                    {
                        whip_used = true;
                        whip_on_board = false;
                    }

                    // Only the player skater, team 0 slot 0, can collect the whip, and only while
                    // not down and while tutorial_on is clear.
                    if (skater[0][0].ball_col.hit_whip && !skater[0][0].is_down && !tutorial_on)
                    {
                        if (tutorial_show)
                        {
                            Do_Tutorial(TUTORIAL_WHIP);
                        }

                        // The collision flag is cleared by hand so a pickup is handled once per
                        // contact.
                        skater[0][0].ball_col.hit_whip = false;

                        whip_go.SetActive(false);
                        whip_on_board = false;
                        whip_used = false;

                        // dir and angle take the current velocity heading in degrees, but the push
                        // itself is a force of 100 along dir_position_angle, so at 90 degrees it
                        // is 100 along +z.
                        skater[0][0].dir = skater[0][0].rb.velocity;
                        skater[0][0].angle = Mathf.Atan2(skater[0][0].dir.z, skater[0][0].dir.x) * Mathf.Rad2Deg;

                        rad = Mathf.Deg2Rad * skater[0][0].dir_position_angle;

                        skater[0][0].force_direction.x = Mathf.Cos(rad) * 100f;
                        skater[0][0].force_direction.z = Mathf.Sin(rad) * 100f;

                        skater[0][0].rb.AddForce(skater[0][0].force_direction.x, 0f, skater[0][0].force_direction.z);

                        ui_bonus.enabled = true;
                        ui_bonus.texture = ui_bonus_texture[0];

                        // A skater already holding a grenade also drops a fresh one on the board
                        // at its ball, 2 units up, when it takes the whip.
                        if(skater[0][0].has_grenade)
                        {
                            grenade_used = true;
                            grenade_on_board = true;
                            grenade_go.transform.position = new Vector3(balls[0][0].transform.position.x, 2f, balls[0][0].transform.position.z);
                            grenade_go.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                            grenade_go.SetActive(true);
                        }
                    }
                }

                if (!grenade_on_board && grenade_used)
                {
                    // Same spawn rule as the whip but with 1-in-grenade_randomizer odds per step,
                    // and every step while tutorial_show is set.
                    if (UnityEngine.Random.Range(0, grenade_randomizer) == 0 || tutorial_show)
                    {
                        grenade_on_board = true;
                        grenade_used = true;

                        float x, z;
                        int c = UnityEngine.Random.Range(0, 4);

                        if (bonus_vector[c].x < 0f)
                        {
                            x = -RDLibrary.venue_straightaway_edge[venue_index] + (UnityEngine.Random.Range(0, 200) / 100f * 1f);
                        }
                        else
                        {
                            x = RDLibrary.venue_straightaway_edge[venue_index] + (UnityEngine.Random.Range(0, 200) / 100f * -1f);
                        }

                        if (bonus_vector[c].z < 0f)
                        {
                            z = -RDLibrary.venue_min_radius[venue_index] + (UnityEngine.Random.Range(0, 200) / 100f * 1f);
                        }
                        else
                        {
                            z = RDLibrary.venue_min_radius[venue_index] + (UnityEngine.Random.Range(0, 200) / 100f * -1f);
                        }

                        grenade_go.transform.position = new Vector3(bonus_vector[c].x + x, bonus_vector[c].y, z + bonus_vector[c].z);
                        grenade_go.transform.rotation = Quaternion.Euler(new Vector3(10f, 10f, 10f));
                        grenade_go.SetActive(true);

                        grenade_reset_timer = 10f;
                    }
                }
                else if (grenade_used && !tutorial_on)
                {
                    if (skater[0][0].ball_col.hit_grenade && !skater[0][0].is_down)
                    {
                        // The reset timer is pushed to 100 on pickup, and the grenade's fuse is
                        // the separate grenade_timer of 3 s.
                        grenade_reset_timer = 100f;

                        if (tutorial_show)
                        {
                            Do_Tutorial(TUTORIAL_GRENADE);
                        }

                        skater[0][0].ball_col.hit_grenade = false;

                        skater[0][0].has_grenade = true;
                        grenade_thrown_by = 0;
                        ui_bonus.enabled = true;
                        ui_bonus.texture = ui_bonus_texture[1];
                        grenade_go.SetActive(false);
                        grenade_on_board = false;
                        grenade_used = false;
                        grenade_timer = 3f;

                        // While whip_used is false, picking up the grenade also drops the whip at
                        // the player's ball, 2 units up, instead of waiting for a random spawn.
                        if (!whip_used)
                        {
                            whip_on_board = true;

                            whip_go.transform.position = new Vector3(balls[0][0].transform.position.x, 2f, balls[0][0].transform.position.z);
                            whip_go.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                            whip_go.SetActive(true);
                        }
                    }

                    // Team 1's first skater can take the grenade too, and Do_Jammer, called later
                    // in this step's skater loop, throws it at once because it checks has_grenade.
                    if (skater[1][0].ball_col.hit_grenade && !skater[1][0].is_down)
                    {
                        grenade_reset_timer = 100f;
                        skater[1][0].ball_col.hit_grenade = false;

                        skater[1][0].has_grenade = true;
                        grenade_thrown_by = 1;
                        grenade_go.SetActive(false);
                        grenade_on_board = false;
                        grenade_used = false;
                        grenade_timer = 3f;
                    }

                    // An unclaimed grenade is hidden when the 10 s reset timer set at spawn runs
                    // out, and grenade_used stays true so the spawn check can place a new one.
                    if (grenade_used)
                    {
                        grenade_reset_timer -= Time.deltaTime;

                        if (grenade_reset_timer < 0)
                        {
                            grenade_on_board = false;
                            grenade_go.SetActive(false);
                        }
                    }
                }

                // Unlike the other pickups, a new land mine can spawn whenever none is on board,
                // at 1-in-land_mine_random_hold odds per step, and it always starts unarmed with
                // the first texture.
                if (!land_mine_on_board)
                {
                    if (UnityEngine.Random.Range(0, land_mine_random_hold) == 0)
                    {
                        land_mine_on_board = true;
                        land_mine_armed = false;

                        float x, z;
                        int c = UnityEngine.Random.Range(0, 4);

                        if (bonus_vector[c].x < 0f)
                        {
                            x = -RDLibrary.venue_straightaway_edge[venue_index] + (UnityEngine.Random.Range(0, 200) / 100f * 1f);
                        }
                        else
                        {
                            x = RDLibrary.venue_straightaway_edge[venue_index] + (UnityEngine.Random.Range(0, 200) / 100f * -1f);
                        }

                        if (bonus_vector[c].z < 0f)
                        {
                            z = -RDLibrary.venue_min_radius[venue_index] + (UnityEngine.Random.Range(0, 200) / 100f * 1f);
                        }
                        else
                        {
                            z = RDLibrary.venue_min_radius[venue_index] + (UnityEngine.Random.Range(0, 200) / 100f * -1f);
                        }

                        land_mine_mr.material.mainTexture = land_mine_texture[0];
                        land_mine_go.transform.position = new Vector3(bonus_vector[c].x + x, bonus_vector[c].y, z + bonus_vector[c].z);
                        land_mine_go.transform.rotation = Quaternion.Euler(new Vector3(10f, 10f, 10f));
                        land_mine_go.SetActive(true);

                        land_mine_reset_timer = 10f;
                    }
                }

                // All per-skater work is skipped unless skaters is above 1, and the loop covers
                // both teams with the same count of skaters.
                if (skaters > 1)
                {
                    for (int t = 0; t < 2; t++)
                    {
                        for (int x = 0; x < skaters; x++)
                        {
                            // The mine timer is decremented once per skater per step by a tenth of
                            // deltaTime, so with 5 skaters per team the 10 s timer lasts about 10
                            // s, while with 3 per team it lasts about 16.7 s.
                            if (land_mine_on_board && !land_mine_armed)
                            {
                                land_mine_reset_timer -= (Time.deltaTime / 10);

                                if (land_mine_reset_timer < 0)
                                {
                                    land_mine_on_board = false;
                                    land_mine_go.SetActive(false);
                                }

                                // The first touch of an unarmed mine, by any skater on either
                                // team, arms it and swaps its texture; the next touch of an armed
                                // mine by any skater sets it off.
                                if (skater[t][x].ball_col.hit_land_mine && !tutorial_on)
                                {
                                    if (tutorial_show && t == 0 && x == 0)
                                    {
                                        Do_Tutorial(TUTORIAL_LANDMINE);
                                    }

                                    skater[t][x].ball_col.hit_land_mine = false;
                                    land_mine_armed = true;
                                    land_mine_mr.material.mainTexture = land_mine_texture[1];
                                }
                            }
                            else if (land_mine_armed && skater[t][x].ball_col.hit_land_mine)
                            {
                                skater[t][x].ball_col.hit_land_mine = false;
                                land_mine_armed = false;
                                land_mine_on_board = false;

                                // Do_Explosion gets the touching skater's other_team and the
                                // mine's position, and clearing both flags lets a new mine spawn.
                                Do_Explosion(skater[t][x].other_team, land_mine_go.transform.position);
                                land_mine_go.SetActive(false);
                            }

                            // A ball outside the venue's reset box on x or z, or below its reset
                            // height, is returned to the track at its skater's scoring_angle, 0.5
                            // beyond venue_min_radius, with velocity zeroed and a small outward
                            // push; with a radius of 6 at angle 0, holder.x is 6.5 and the push is
                            // 0.65 along x.
                            if (Mathf.Abs(balls[t][x].transform.position.x) > RDLibrary.venue_reset_distance[venue_index] ||
                                Mathf.Abs(balls[t][x].transform.position.z) > RDLibrary.venue_reset_distance[venue_index] ||
                                balls[t][x].transform.position.y < RDLibrary.venue_reset_y[venue_index])
                            {
                                balls[t][x].transform.position = new Vector3(0f, 0.1f, 0f);

                                rad = Mathf.Deg2Rad * skater[t][x].scoring_angle;
                                skater[t][x].holder.x = Mathf.Cos(rad) * (RDLibrary.venue_min_radius[venue_index] + 0.5f);
                                skater[t][x].holder.z = Mathf.Sin(rad) * (RDLibrary.venue_min_radius[venue_index] + 0.5f);

                                skater[t][x].rb.velocity = new Vector3(0f, 0f, 0f);

                                skater[t][x].rb.AddForce(new Vector3(skater[t][x].holder.x * .1f, 0f, skater[t][x].holder.z * .1f));

                                balls[t][x].transform.position = new Vector3(skater[t][x].radius_vector.x + skater[t][x].holder.x, 1.89f, skater[t][x].holder.z);

                                // Matching position_angle_last to the new scoring angle and
                                // zeroing position_delta keeps the jump from showing up as a large
                                // delta in the progress update below.
                                skater[t][x].position_angle_last = skater[t][x].scoring_angle = skater[t][x].SetPositionAngle();
                                skater[t][x].position_delta = 0f;
                            }

                            if (t == 1 && x == 0)
                            {
                                Do_Jammer(t, x);
                            }

                            if (t == 0 && x == 0)
                            {
                                if (skater[t][x].me_thrust)
                                {
                                    // With me_thrust set, the player skater is pushed only while
                                    // below the venue minimum speed on the track, or below 3 when
                                    // off it.
                                    if ((skater[t][x].ball_col.on_track && skater[t][x].rb.velocity.magnitude < RDLibrary.venue_min_speed[venue_index]) ||
                                        ((!skater[t][x].ball_col.on_track) && skater[t][x].rb.velocity.magnitude < 3f))
                                    {
                                        skater[t][x].Thrust();
                                    }
                                }

                                if (skater[t][x].winded < 0.6f)
                                {
                                    // A winded value under 0.6 shows the sub needed prompt with a
                                    // 1-in-500 chance each step.
                                    if (UnityEngine.Random.Range(0, 500) == 0)
                                    {
                                        ui_command.text = "sub needed";
                                        ui_command_bg.text = "sub needed";
                                    }
                                }
                            }

                            // The start-of-jam thrust runs inside the loop: the timer drops by
                            // deltaTime/(2*skaters) per skater, about deltaTime per step overall,
                            // and jam_started_thrust_next is shared, so each skater triggered in
                            // turn gets the opposite leg from the one before.
                            if (jam_started_thrust_timer > 0)
                            {
                                jam_started_thrust_timer -= Time.deltaTime / (2 * skaters);
                                jam_started_thrust_speed -= Time.deltaTime;

                                if (jam_started_thrust_speed <= 0)
                                {
                                    skater[t][x].a.ResetTrigger("pose_1");

                                    jam_started_thrust_speed = 0.01f;

                                    skater[t][x].a.speed = 4f;

                                    if (jam_started_thrust_next == 0)
                                    {
                                        skater[t][x].a.SetTrigger("thrust_l");
                                        jam_started_thrust_next = 1;
                                    }
                                    else
                                    {
                                        skater[t][x].a.SetTrigger("thrust_r");
                                        jam_started_thrust_next = 0;
                                    }
                                }
                            }

                            // Non-jammer auto skaters on a curve, on track, not steering and with
                            // position_angle ahead of dir_position_angle add to steer, scaled by
                            // speed and mass.z; at speed 5 and mass.z 1 steer_amt is multiplied by
                            // 5 × 0.42 = 2.1.
                            if (skater[t][x].auto && !skater[t][x].is_jammer)
                            {
                                if ((!skater[t][x].on_straightaway && skater[t][x].steering == 0) && (skater[t][x].ball_col.on_track))
                                {
                                    if ((skater[t][x].position_angle - skater[t][x].dir_position_angle) > 0f)
                                    {
                                        skater[t][x].steer += skater[t][x].steer_amt * (skater[t][x].rb.velocity.magnitude*(0.3f+skater[t][x].mass.z*0.12f));
                                    }
                                }

                                // Unless pace is set, auto_thrust follows the scoring-angle gap to
                                // skater[1][2]: more than 25 degrees behind, or more than 90
                                // ahead, adds 0.05, a gap under 80 subtracts 0.01, and 80 to 90
                                // leaves it alone.
                                if (!skater[t][x].pace)
                                {
                                    if (skater[t][x].scoring_angle < skater[1][2].scoring_angle - 25f)
                                    {
                                        // This skips a behind reading that is really a
                                        // wrap-around, so a skater at 10 against a reference at
                                        // 300 gives 300 - 10 - 10 = 280 and gets no boost.
                                        if (skater[1][2].scoring_angle - 10f - skater[t][x].scoring_angle > 270f)
                                        {
                                        }
                                        else
                                        {
                                            skater[t][x].auto_thrust += 0.05f;
                                        }
                                    }
                                    else if (skater[t][x].scoring_angle - skater[1][2].scoring_angle > 90f)
                                    {
                                        skater[t][x].auto_thrust += 0.05f;
                                    }
                                    else if (skater[t][x].scoring_angle - skater[1][2].scoring_angle + 10f < 90f)
                                    {
                                        skater[t][x].auto_thrust -= 0.01f;
                                    }
                                }
                            }

                            if (skater[t][x].auto)
                            {
                                // Distance is measured from the ball to a point at radius_vector.x
                                // on the x axis, using absolute coordinates so both ends of the
                                // track mirror; a ball at (12, y, 3) with radius_vector.x 8 is
                                // sqrt(16 + 9) = 5 away.
                                if (Math.Sqrt(Math.Pow(Math.Abs(balls[t][x].transform.position.x) - Math.Abs(skater[t][x].radius_vector.x), 2) +
                                    Math.Pow(Math.Abs(balls[t][x].transform.position.z), 2)) > RDLibrary.venue_max_radius[venue_index])
                                {
                                    // venue_min_skater_fix_rate is added after the
                                    // degree-to-radian conversion, so it acts in radians, and each
                                    // rewrite keeps vertical velocity while trimming speed to 97%.
                                    rad = Mathf.Deg2Rad * skater[t][x].position_angle + RDLibrary.venue_min_skater_fix_rate[venue_index];

                                    skater[t][x].auto_steer -= 1.2f;

                                    float speed = skater[t][x].rb.velocity.magnitude*0.97f;

                                    jammer_fix.x = Mathf.Cos(rad) * speed;
                                    jammer_fix.z = Mathf.Sin(rad) * speed;
                                    jammer_fix.y = skater[t][x].rb.velocity.y;

                                    skater[t][x].rb.velocity = jammer_fix;
                                }
                                else if (Math.Sqrt(Math.Pow(Math.Abs(balls[t][x].transform.position.x) - Math.Abs(skater[t][x].radius_vector.x), 2) +
                                    Math.Pow(Math.Abs(balls[t][x].transform.position.z), 2)) > RDLibrary.venue_min_radius[venue_index] &&
                                    Math.Abs(skater[t][x].dir_position_angle - skater[t][x].position_angle) > RDLibrary.venue_max_skater_fix_rate[venue_index])
                                {
                                    rad = Mathf.Deg2Rad * skater[t][x].position_angle;

                                    skater[t][x].auto_steer += 1.2f;

                                    float speed = skater[t][x].rb.velocity.magnitude * 0.97f;

                                    jammer_fix.x = Mathf.Cos(rad) * speed;
                                    jammer_fix.z = Mathf.Sin(rad) * speed;
                                    jammer_fix.y = skater[t][x].rb.velocity.y;

                                    skater[t][x].rb.velocity = jammer_fix;
                                }
                            }
                            else
                            {
                                // Skaters not under auto control get the same two corrections with
                                // steer added to the angle, the outer one only when steering is 0
                                // and on track.
                                if ((skater[t][x].steering == 0) && (skater[t][x].ball_col.on_track) &&
                                    Math.Sqrt(Math.Pow(Math.Abs(balls[t][x].transform.position.x) - Math.Abs(skater[t][x].radius_vector.x), 2) +
                                    Math.Pow(Math.Abs(balls[t][x].transform.position.z), 2)) > RDLibrary.venue_max_radius[venue_index])
                                {
                                    rad = Mathf.Deg2Rad * skater[t][x].position_angle + RDLibrary.venue_min_skater_fix_rate[venue_index] + skater[t][x].steer;

                                    skater[t][x].auto_steer -= 1.2f;

                                    float speed = skater[t][x].rb.velocity.magnitude * 0.97f;

                                    jammer_fix.x = Mathf.Cos(rad) * speed;
                                    jammer_fix.z = Mathf.Sin(rad) * speed;
                                    jammer_fix.y = skater[t][x].rb.velocity.y;

                                    skater[t][x].rb.velocity = jammer_fix;
                                }
                                else if (Math.Sqrt(Math.Pow(Math.Abs(balls[t][x].transform.position.x) - Math.Abs(skater[t][x].radius_vector.x), 2) +
                                    Math.Pow(Math.Abs(balls[t][x].transform.position.z), 2)) > RDLibrary.venue_min_radius[venue_index] &&
                                    Math.Abs(skater[t][x].dir_position_angle - skater[t][x].position_angle) > RDLibrary.venue_max_skater_fix_rate[venue_index])
                                {
                                    rad = Mathf.Deg2Rad * skater[t][x].position_angle + skater[t][x].steer;

                                    skater[t][x].auto_steer += 1.2f;

                                    float speed = skater[t][x].rb.velocity.magnitude * 0.97f;

                                    jammer_fix.x = Mathf.Cos(rad) * speed;
                                    jammer_fix.z = Mathf.Sin(rad) * speed;
                                    jammer_fix.y = skater[t][x].rb.velocity.y;

                                    skater[t][x].rb.velocity = jammer_fix;
                                }
                                else
                                {
                                    // Otherwise they are re-aimed along dir_position_angle plus
                                    // steer on every step, so their speed is trimmed by 3% each
                                    // step here.
                                    rad = Mathf.Deg2Rad * skater[t][x].dir_position_angle + skater[t][x].steer;

                                    float speed = skater[t][x].rb.velocity.magnitude * 0.97f;

                                    skater[t][x].auto_steer += 1.2f;

                                    jammer_fix.x = Mathf.Cos(rad) * speed;
                                    jammer_fix.z = Mathf.Sin(rad) * speed;
                                    jammer_fix.y = skater[t][x].rb.velocity.y;

                                    skater[t][x].rb.velocity = jammer_fix;
                                }
                            }

                            // position_delta is the forward change in scoring_angle since
                            // position_angle_last; a drop of more than 30 degrees is read as
                            // crossing 360 to 0, so 350 to 5 gives 15, and a smaller drop keeps
                            // the previous delta.
                            if (skater[t][x].position_angle_last <= skater[t][x].scoring_angle)
                            {
                                skater[t][x].position_delta = skater[t][x].scoring_angle - skater[t][x].position_angle_last;
                            }
                            else if (skater[t][x].position_angle_last - skater[t][x].scoring_angle > 30f)
                            {
                                skater[t][x].position_delta = (skater[t][x].scoring_angle + 360f) - skater[t][x].position_angle_last;
                            }

                            // Do_Offense runs for every skater except the one at
                            // my_team/my_number, and for that one too while tutorial_show is set.
                            if (t == my_team && x == my_number && !tutorial_show)
                            {
                            }
                            else
                            {
                                Do_Offense(t, x);
                            }

                            if (collisions_started)
                            {
                                Do_Collision(t, x);
                            }

                            // When a skater's skr_hj link breaks, its partner's skr_hj_pulled is
                            // cleared, and if either side is the player skater the hj panel is
                            // hidden 2 s later through disable_hj_timer.
                            if (skater[t][x].skr_hj_did_break)
                            {
                                skater[skater[t][x].skr_hj_other_t][skater[t][x].skr_hj_other_x].skr_hj_pulled = false;

                                if ((t == 0 && x == 0) || (skater[t][x].skr_hj_other_t == 0 && skater[t][x].skr_hj_other_x == 0))
                                {
                                    disable_hj_timer = 2f;
                                }

                                skater[t][x].skr_hj_did_break = false;
                            }

                        }
                    }

                    // Scoring runs once per step after every skater has been moved, and pack_angle
                    // is taken from skater[1][2] after the loop.
                    Do_Scoring_New();

                    the_ref.pack_angle = skater[1][2].scoring_angle;
                }

                // zoom is 0.12 times the horizontal distance between the player's ball and
                // balls[1][2], so 10 units apart gives 1.2, lifting this object to 10 - (2.1 -
                // 1.2) = 9.1 and setting orthographicSize to 2 + 0.72 = 2.72.
                zoom = 0.12f * Mathf.Sqrt(Mathf.Pow(balls[0][0].transform.position.x - balls[1][2].transform.position.x, 2) +
                                        Mathf.Pow(balls[0][0].transform.position.z - balls[1][2].transform.position.z, 2));

                transform.position = new Vector3(5.23f + balls[0][0].transform.position.x, 10f - (2.1f - zoom), 3.92f + balls[0][0].transform.position.z);
                cam.orthographicSize = 2f - (0.6f * -zoom);
            }

            // Each step adds a random offset to the position and multiplies camera_shake by 0.98,
            // so from 10 it falls below 0.1 after about 228 steps, which also turns off both bomb
            // camera views.
            if (camera_shake > 0)
            {
                camera_shake_pos = transform.position;

                camera_shake_pos.x += UnityEngine.Random.Range(0f, camera_shake + 1f) / 100f - camera_shake / 2f;
                camera_shake_pos.y += UnityEngine.Random.Range(0f, camera_shake + 1f) / 100f - camera_shake / 2f;

                transform.position = camera_shake_pos;

                camera_shake *= 0.98f;

                if (camera_shake < 0.1f)
                {
                    camera_shake = 0;
                    bomb_cam.enabled = false;
                    ui_bomb_cam.enabled = false;
                }
            }

            // A negative kill_count_timer releases queued kill points one per 0.1 s, home first,
            // adding each to the jam score; with none left it rests at 0, which neither branch
            // acts on.
            if(kill_count_timer < 0)
            {
                if (kill_count[0] > 0)
                {
                    score[0]++;
                    ui_score[0].text = "" + score[0];
                    ui_score_bg[0].text = "" + score[0];
                    audio.PlayOneShot(drop);
                    kill_count[0]--;
                    kill_count_timer = 0.1f;
                }
                else if (kill_count[1] > 0)
                {
                    score[1]++;
                    ui_score[1].text = "" + score[1];
                    ui_score_bg[1].text = "" + score[1];
                    audio.PlayOneShot(pop);
                    kill_count[1]--;
                    kill_count_timer = 0.1f;
                }
                else
                {
                    kill_count_timer = 0f;
                }
            }
            else if(kill_count_timer > 0f)
            {
                // A positive timer counts down until it goes negative, and the release branch then
                // takes over on the next step.
                kill_count_timer -= Time.deltaTime;

                if(kill_count_timer == 0)
                {
                    kill_count_timer = -0.1f;
                }
            }
        }

        // The hj panel hide runs in every game state, so a break just before a round ends still
        // clears the panel.
        if (disable_hj_timer > 0f)
        {
            disable_hj_timer -= Time.deltaTime;

            if(disable_hj_timer <= 0f)
            {
                hj_player_img.enabled = false;
                hj_player_name.enabled = false;
                hj_player_name_bg.enabled = false;
            }
        }
        
        if (do_grenade)
        {
            // throw_grenade is one-shot: the grenade is placed 1 unit above the thrower, nudged
            // along its dir_position_angle, and given an impulse of 0.05 in that direction with
            // 0.1 upward.
            if (throw_grenade)
            {
                throw_grenade = false;

                skater[grenade_thrown_by][0].has_grenade = false;
                ui_bonus.enabled = false;

                grenade_go.SetActive(true);
                rad = Mathf.Deg2Rad * skater[grenade_thrown_by][0].dir_position_angle;
                grenade_throw_dir.x = Mathf.Cos(rad) * 0.05f;
                grenade_throw_dir.z = Mathf.Sin(rad) * 0.05f;
                grenade_go.transform.position = new Vector3(skater[grenade_thrown_by][0].skr.transform.position.x +
                                                        (grenade_throw_dir.x * 0.1f), skater[grenade_thrown_by][0].skr.transform.position.y + 1f,
                                                                                        skater[grenade_thrown_by][0].skr.transform.position.z + (grenade_throw_dir.z * 0.1f));

                grenade_rb.AddForce(new Vector3(grenade_throw_dir.x, 0.1f, grenade_throw_dir.z), ForceMode.Impulse);

                if (!round_over)
                {
                    bomb_cam.enabled = true;
                    ui_bomb_cam.enabled = true;
                }
            }

            // The bomb camera sits 3 units above the grenade height over the origin and narrows as
            // the grenade moves away: 55 - 2 × (|x| + |z|), so at (5, y, 3) the field of view is
            // 39.
            bomb_cam_go.transform.position = new Vector3(0f, grenade_go.transform.position.y + 3f, 0f);
            bomb_cam_go.transform.LookAt(grenade_go.transform.position);
            bomb_cam.fieldOfView = 55f - (Math.Abs(grenade_go.transform.position.x) + Math.Abs(grenade_go.transform.position.z)) * 2f;

            // grenade_timer is set to 3 at pickup and only counts here while do_grenade is set, so
            // the blast comes 3 s after the throw, credited to grenade_thrown_by.
            grenade_timer -= Time.deltaTime;

            if (grenade_timer <= 0f)
            {
                grenade_go.SetActive(false);
                Do_Explosion(grenade_thrown_by, grenade_go.transform.position);
                grenade_used = true;
                do_grenade = false;
            }
        }

        if (screen_cracked)
        {
            // The crack overlay holds for screen_crack_timer seconds, then slides left 50 units
            // per step; from 0 it takes 17 steps to pass -800, after which it is hidden and the
            // timer reset to 2.5.
            if (screen_crack_timer < 0)
            {
                screen_crack_pos.x -= 50f;
            }
            else
            {
                screen_crack_timer -= Time.deltaTime;
            }

            ui_screen_crack_rt.anchoredPosition = screen_crack_pos;


            if (screen_crack_pos.x < -800f)
            {
                screen_crack_timer = 2.5f;
                screen_crack_pos.x = 0f;
                screen_cracked = false;

                ui_screen_crack.enabled = false;

                ui_screen_crack_rt.anchoredPosition = new Vector2(0f, 0f);
                screen_crack_pos.x = 0f;
            }
        }
    }

    /// <summary>
    /// Called each step from the skater loop for team 1's first skater only, so grenade_thrown_by
    /// is always 1 here.
    /// </summary>
    private void Do_Jammer(int t, int x)
    {
        skater[t][x].thrust = true;

        // thrust is set on every call, but Thrust() and the 0.1 rise in thrust_timer happen only
        // below venue_min_speed on track or 75% of it off track, so a minimum of 4 gives 3 off
        // track.
        if ((skater[t][x].ball_col.on_track && skater[t][x].rb.velocity.magnitude < RDLibrary.venue_min_speed[venue_index]) ||
            (!skater[t][x].ball_col.on_track && skater[t][x].rb.velocity.magnitude < RDLibrary.venue_min_speed[venue_index] * 0.75f))
        {
            skater[t][x].thrust_timer += 0.1f;

            skater[t][x].Thrust();
        }

        // A held grenade is thrown at once, and the flags set here are read by the grenade block
        // later in the same FixedUpdatePlay call.
        if (skater[t][x].has_grenade)
        {
            skater[t][x].has_grenade = false;
            do_grenade = true;
            throw_grenade = true;
            grenade_thrown_by = 1;
        }
    }
}
