/*
 * Routes each single touch during a match to one of four things: tutorial paging, the no-ads
 * unlock panel, the end-of-round menus, or live skater controls. The branch is picked by state
 * flags checked in a fixed order: tutorial_on, then ad_unlock_panel_opened, then round_over, then
 * round_started. Every hit test compares the touch position with fractions of Screen.width and
 * Screen.height, so buttons scale with the screen, and y is measured up from the bottom edge.
 * Purchasing runs through Unity IAP: InitializePurchasing registers the catalogue with this object
 * as listener, OnInitialized stores the controller that IsInitialized and BuyProductID need, and
 * ProcessPurchase applies finished purchases to fields, PlayerPrefs and UI, including closing the
 * panel the touch code opened.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Linq;

using UnityEngine.Purchasing;

public partial class game : MonoBehaviour, IStoreListener
{// handle touch for just game play 
    /// <summary>
    /// Handles one Touch per call, so a touch is seen once per phase (Began, Moved, Ended and so
    /// on), and many branches act only on Began or Ended. The earlier branches return or fall
    /// through without reaching the live controls, so a tutorial, open panel or finished round
    /// swallows every touch.
    /// </summary>
    private void DoTouchPlay(Touch tch)
    {
        // Tutorial mode pages text only on a press that both began and ended while tutorial_on was
        // set. A release whose Began was not seen here leaves tutorial_touch false and is ignored.
        if (tutorial_on)
        {
            if (tch.phase.Equals(TouchPhase.Began))
            {
                // The flag is cleared on release below, so the next Ended needs its own fresh
                // Began.
                tutorial_touch = true;
            }
            if (tch.phase.Equals(TouchPhase.Ended))
            {
                if (tutorial_touch)
                {
                    tutorial_touch = false;
                    // The NEXT button is the right 17% of the screen between 50% and 72% of its
                    // height. On 1920x1080 that is x above 1593.6 and y between 540 and 777.6. A
                    // tap there ends the whole tutorial at once instead of paging.
                    if (tch.position.x > Screen.width * 0.83f)
                    {// NEXT
                        if (tch.position.y > Screen.height * 0.50f)
                        {
                            if (tch.position.y < Screen.height * 0.72f)
                            {
                                // Restores normal game speed before leaving tutorial mode, then
                                // hides all six tutorial images and records in PlayerPrefs that
                                // the tutorial has been seen, so the flag persists across
                                // sessions.
                                Time.timeScale = 1f;
                                tutorial_on = false;
                                tutorial_bg.enabled = false;
                                tutorial_text.enabled = false;

                                tutorial_end.enabled = false;
                                for (int i = 0; i < 6; i++)
                                {
                                    tutorial_img[i].enabled = false;
                                }
                                PlayerPrefs.SetInt("tutorial_shown", 1);
                                tutorial_show = false;
                                // Set to 1000 when the tutorial ends and to 100 when it starts, in
                                // both the NEXT and final-step paths; the same pair of values
                                // appears in the live-play branch.
                                land_mine_random_hold = 1000;

                                tutorial_item.enabled = false;
                                tutorial_end.enabled = false;
                                round_started = false;
                                ResetTeams();
                                HideEndOfJamAndResetLevel();
                                wait_for_start = 2;
                                return;
                            }
                        }
                    }
                    // Any other tutorial tap clears steering and advances one line within the
                    // current tutorial step.
                    skater[0][0].steering = 0;
                    tutorial_string_step++;
                    // After the last line of tutorial_string[tutorial_step], the step is marked as
                    // shown and tutorial mode closes. Example: a step with 3 lines closes when
                    // tutorial_string_step reaches 3.
                    if (tutorial_string_step > tutorial_string[tutorial_step].Length - 1)
                    {// on to next part
                        Time.timeScale = 1f;
                        tutorial_on = false;
                        tutorial_bg.enabled = false;
                        tutorial_text.enabled = false;
                        tutorial_shown[tutorial_step] = true;
                        // The final step ends the tutorial and restarts the round with the same
                        // sequence the NEXT button uses.
                        if (tutorial_step == TUTORIAL_FINAL)
                        {// stop tutorial and start round
                            PlayerPrefs.SetInt("tutorial_shown", 1);
                            tutorial_show = false;
                            land_mine_random_hold = 1000;

                            tutorial_item.enabled = false;
                            tutorial_end.enabled = false;
                            round_started = false;
                            ResetTeams();
                            HideEndOfJamAndResetLevel();
                            wait_for_start = 2;
                        }
                        else
                        {
                            // For a non-final step, hides that step's image and counts how many
                            // steps are marked shown. The count runs over tutorial_string.Length
                            // entries but is compared with exactly 6.
                            tutorial_img[tutorial_step].enabled = false;
                            int tut_shown_completed = 0;
                            for (int i = 0; i < tutorial_string.Length; i++)
                            {
                                if (tutorial_shown[i])
                                {
                                    tut_shown_completed++;
                                }
                            }
                            // When six steps are marked shown, the final tutorial step is queued.
                            // Until then the tutorial stays closed and play continues.
                            if (tut_shown_completed == 6)
                            {// show the end of the tutorial for another timejump
                                Do_Tutorial(TUTORIAL_FINAL);
                            }
                        }
                    }
                    else
                    {
                        // A mid-step tap just shows the next line of the same step.
                        tutorial_text.text = tutorial_string[tutorial_step][tutorial_string_step];
                    }
                }
            }
        }
        else if (ad_unlock_panel_opened)
        {
            // While the no-ads panel is open, only releases count, and this branch always returns,
            // so no game control reacts underneath the panel.
            if (tch.phase.Equals(TouchPhase.Ended))
            {
                // The buy button spans x from 65% to 77% and y from 35% to 50%. On 1920x1080 that
                // is x from 1248 to 1478.4 and y from 378 to 540. The purchase runs
                // asynchronously, and ProcessPurchase or the failure path in BuyProductID closes
                // the panel.
                if (tch.position.x > Screen.width * 0.65f)
                {
                    if (tch.position.x < Screen.width * 0.77f)
                    {
                        if (tch.position.y > Screen.height * 0.35f)
                        {
                            if (tch.position.y < Screen.height * 0.5f)
                            {
                                BuyProductID("ads");
                                touch_slower = true;
                                return;
                            }
                        }
                    }
                }
                // The back button is the bottom-left corner, x below 25% and y below 10% of the
                // screen. It hides the panel and returns to the end-of-jam background.
                if (tch.position.x < Screen.width * 0.25f)
                {
                    if (tch.position.y < Screen.height * 0.1f)
                    {
                        endofjam_noads_back.enabled = false;
                        ad_unlock_panel.SetActive(false);
                        ad_unlock_panel_opened = false;
                        endofjam_bg_go.SetActive(true);
                    }
                }
                // Every release on the panel sets touch_slower. The round_over branch only acts
                // while this flag is false, so the same tap cannot also hit the end-of-round
                // buttons.
                touch_slower = true;
            }
            return;
        }
        else if (round_over)
        {
            // End-of-round taps act only on release and only while touch_slower is false.
            if (!touch_slower)
            {
                if (tch.phase.Equals(TouchPhase.Ended))
                {
                    // The bottom-right corner, x above 71% and y below 10%, opens the no-ads panel
                    // with the shared menu animation. The panel's current x scale is the animation
                    // target, and the end-of-jam background is hidden while the panel is open.
                    if (tch.position.x > Screen.width * 0.71f)
                    {
                        if (tch.position.y < Screen.height * 0.10f)
                        {
                            ad_unlock_panel_opened = true;
                            ad_unlock_panel.SetActive(true);
                            menu_object_type = MENU_OBJECT_UNLOCK_NOADS;
                            menu_object_animate_play_sound = true;
                            menu_object_target = ad_unlock_panel.transform.localScale.x;
                            menu_object_open = true;
                            menu_object_animate = true;
                            menu_object = ad_unlock_panel;
                            endofjam_bg_go.SetActive(false);
                            return;
                        }
                    }
                    // When the whole match is over, any other release destroys the level, resets
                    // the match and switches to state 2. There is no button region check in this
                    // case.
                    if (match_over)
                    {
                        DestroyLevel();
                        match_over = false;
                        ResetMatch();
                        ChangeState(2);
                    }
                    else
                    {
                        // Otherwise only the button at x 18% to 37% and y 19% to 31% acts: it
                        // flags the locker-room path and switches to state 0.
                        if (tch.position.x > Screen.width * 0.18f)
                        {
                            if (tch.position.x < Screen.width * 0.37f)
                            {
                                if (tch.position.y > Screen.height * 0.19f)
                                {
                                    if (tch.position.y < Screen.height * 0.31f)
                                    {
                                        in_locker_room_to_sub = true;// restart year
                                        ChangeState(0);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (!round_started)
        {
            // Before a round starts, only a release on the NEXT region matters. It opens the
            // tutorial if it is not already showing.
            if (tch.phase.Equals(TouchPhase.Ended))
            {
                if (tch.position.x > Screen.width * 0.50f)
                {
                    if (tch.position.x > Screen.width * 0.83f)
                    {// NEXT

                        if (tch.position.y > Screen.height * 0.50f)
                        {
                            if (tch.position.y < Screen.height * 0.72f)
                            {
                                if (!tutorial_show)
                                {
                                    tutorial_show = true;
                                    land_mine_random_hold = 100;

                                    tutorial_item.enabled = true;
                                    tutorial_end.enabled = true;

                                    tutorial_do_show.enabled = false;

                                    // Starting the tutorial shows all six step images and marks
                                    // every step unshown. The completion count in the tutorial
                                    // branch then needs all six steps again before the final step
                                    // appears.
                                    for (int i = 0; i < 6; i++)
                                    {
                                        tutorial_img[i].enabled = true;
                                        tutorial_shown[i] = false;
                                    }

                                    Do_Tutorial(TUTORIAL_STEER);// show 1st tutorial screen
                                }

                            }
                        }
                    }
                }
            }
        }
        else
        {
            // During play, any release anywhere sets me_thrust. This runs before the zone checks,
            // so it also applies to releases in the camera, NEXT and steering zones.
            if (tch.phase.Equals(TouchPhase.Ended))
            {
                if (!skater[0][0].me_thrust)
                {
                    skater[0][0].me_thrust = true;
                }
            }
            // The right half of the screen holds NEXT, the camera toggle and steering. The left
            // half holds the contact moves and the thrust strip.
            if (tch.position.x > Screen.width * 0.50f)
            {
                if (tch.position.x > Screen.width * 0.83f)
                {// NEXT

                    if (tch.position.y > Screen.height * 0.50f)
                    {
                        if (tch.position.y < Screen.height * 0.72f)
                        {
                            // During play, NEXT only ends a tutorial that tutorial_show says is
                            // running, and it uses the same restart sequence as the other exits.
                            if (tutorial_show && tch.phase.Equals(TouchPhase.Ended))
                            {// stop tutorial and start round
                                tutorial_show = false;
                                Time.timeScale = 1f;
                                tutorial_on = false;
                                tutorial_bg.enabled = false;
                                tutorial_text.enabled = false;
                                for (int i = 0; i < 6; i++)
                                {
                                    tutorial_img[i].enabled = false;
                                }
                                PlayerPrefs.SetInt("tutorial_shown", 1);
                                land_mine_random_hold = 1000;

                                tutorial_item.enabled = false;
                                tutorial_end.enabled = false;
                                round_started = false;
                                ResetTeams();
                                HideEndOfJamAndResetLevel();
                                wait_for_start = 2;
                            }
                            // Returns for every phase inside the NEXT region, so touches there
                            // never fall through to steering.
                            return;
                        }
                    }
                }
                // The band from 25% to 50% height on the right half switches the camera on release
                // and returns for all phases, so holding a finger there never steers.
                if (tch.position.y > Screen.height * 0.25f)
                {
                    if (tch.position.y < Screen.height * 0.5f)
                    {
                        if (tch.phase.Equals(TouchPhase.Ended))
                        {
                            SetCamera(-1, follow);
                        }
                        return;
                    }
                }
                // The remaining right-half area steers while the finger is down: x from 50% to 90%
                // steers left, the last 10% steers right. On 1920 pixels wide, x 1000 steers left
                // and x 1800 steers right. Releasing anywhere in the area sets steering back to 0.
                if (tch.position.x < Screen.width * 0.90f)
                {
                    if (tch.phase.Equals(TouchPhase.Ended))
                    {
                        skater[0][0].steering = 0;
                    }
                    else
                    {// left
                        skater[0][0].steering = -1;
                        ui_command.text = "steer left";
                        ui_command_bg.text = "steer left";
                    }
                }
                else
                {
                    if (tch.phase.Equals(TouchPhase.Ended))
                    {
                        skater[0][0].steering = 0;
                    }
                    else
                    {// right
                        skater[0][0].steering = 1;
                        ui_command.text = "steer right";
                        ui_command_bg.text = "steer right";
                    }
                }
            }
            else
            {
                // The left 30% of the screen is a grid of one-shot moves triggered on Began, split
                // at 15% width into left and right columns. Rows by height: below 15% hip, 15% to
                // 30% shoulder, 30% to 50% whip or grenade. Touches above 50% do nothing.
                if (tch.position.x < Screen.width * 0.30f)
                {
                    if (tch.phase.Equals(TouchPhase.Began))
                    {
                        if (tch.position.y < Screen.height * 0.15f)
                        {
                            if (tch.position.x < Screen.width * 0.15f)
                            {
                                skater[0][0].Throw_Left_Hip();
                                ui_command.text = "left hip";
                                ui_command_bg.text = "left hip";
                            }
                            else
                            {
                                skater[0][0].Throw_Right_Hip();
                                ui_command.text = "right hip";
                                ui_command_bg.text = "right hip";
                            }
                        }
                        else
                        {
                            if (tch.position.y < Screen.height * 0.30f)
                            {
                                if (tch.position.x < Screen.width * 0.15f)
                                {
                                    skater[0][0].Throw_Left_Shoulder();
                                    ui_command.text = "left shoulder";
                                    ui_command_bg.text = "left shoulder";
                                }
                                else
                                {
                                    skater[0][0].Throw_Right_Shoulder();
                                    ui_command.text = "right shoulder";
                                    ui_command_bg.text = "right shoulder";
                                }
                            }
                            else
                            {
                                // A held grenade takes priority over the whip. The grenade is only
                                // flagged here, with thrower index 0 for the local skater, and the
                                // whip fires only while whip_used is false.
                                if (tch.position.y < Screen.height * 0.50)
                                {// whip
                                    if (skater[0][0].has_grenade)
                                    {
                                        ui_command.text = "grenade";
                                        ui_command_bg.text = "grenade";
                                        do_grenade = true;
                                        throw_grenade = true;
                                        grenade_thrown_by = 0;
                                    }
                                    else
                                    {
                                        if (!whip_used)
                                        {
                                            ui_command.text = "whip";
                                            ui_command_bg.text = "whip";
                                            whip_used = true;
                                            ui_bonus.enabled = false;
                                            skater[0][0].Do_Whip();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Any non-Began phase in the left strip clears the command label, so the
                        // label clears when the finger moves or lifts.
                        ui_command.text = string.Empty;
                        ui_command_bg.text = string.Empty;
                    }
                }
                else
                {
                    // The strip from 30% to 50% width controls thrust. A touch exactly at 30%
                    // falls in neither this strip nor the left grid.
                    if (tch.position.x > Screen.width * 0.30f)
                    {// stop
                        ui_command.text = "stop";
                        ui_command_bg.text = "stop";
                        if (tch.phase.Equals(TouchPhase.Ended))
                        {
                            // On release, plays a random thrust clip at fixed pitch 1 and volume
                            // 0.5, then calls Thrust. Random.Range with int arguments excludes the
                            // upper bound, so any clip index from 0 to Length-1 can be chosen.
                            skater[0][0].audios_thrust.pitch = 1;
                            skater[0][0].audios_thrust.volume = 0.5f;
                            skater[0][0].audios_thrust.PlayOneShot(skater[0][0].audio_thrust[UnityEngine.Random.Range(0, skater[0][0].audio_thrust.Length)]);
                            skater[0][0].me_thrust = true;
                            skater[0][0].do_straightaway_thrust = false;
                            skater[0][0].Thrust();
                            // Sets the animator speed to the rigidbody's current speed, then fires
                            // the thrust trigger for the side in thrust_next_side.
                            skater[0][0].a.speed = skater[0][0].rb.velocity.magnitude;
                            skater[0][0].a.SetTrigger(skater[0][0].thrust_string[skater[0][0].thrust_next_side]);
                            // Alternates the thrust animation side 0, 1, 0, 1 on successive
                            // releases by wrapping any value above 1 back to 0.
                            skater[0][0].thrust_next_side++;
                            if (skater[0][0].thrust_next_side > 1)
                            {
                                skater[0][0].thrust_next_side = 0;
                            }
                        }
                        else
                        {
                            // Pressing in this strip clears me_thrust for as long as the finger
                            // stays down. The release sets it again here and in the check at the
                            // top of the play branch.
                            if (tch.phase.Equals(TouchPhase.Began))
                            {
                                skater[0][0].me_thrust = false;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the Unity IAP product catalogue once. The early return stops re-registration after
    /// OnInitialized has stored the controller. Each product uses the same identifier on the Apple
    /// and Google stores.
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        // The standard purchasing module supplies the platform store that the builder configures.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // "atm" is the only consumable, so it can be bought again. ProcessPurchase adds money for
        // each purchase of it.
        builder.AddProduct("atm", ProductType.Consumable, new IDs
            {
                { "atm", AppleAppStore.Name },
                { "atm", GooglePlay.Name },

            });
        // Everything else is non-consumable: "ads", team_0 to team_10, special_1 to special_11,
        // and venue_1 to venue_3. ProcessPurchase relies on the "prefix_number" shape of these
        // names to find an array index.
        builder.AddProduct("ads", ProductType.NonConsumable, new IDs
            {
                { "ads", AppleAppStore.Name },
                { "ads", GooglePlay.Name },

            });
        // TEAMS
        builder.AddProduct("team_0", ProductType.NonConsumable, new IDs
            {
                { "team_0", AppleAppStore.Name },
                { "team_0", GooglePlay.Name },

            });
        builder.AddProduct("team_1", ProductType.NonConsumable, new IDs
            {
                { "team_1", AppleAppStore.Name },
                { "team_1", GooglePlay.Name },

            });
        builder.AddProduct("team_2", ProductType.NonConsumable, new IDs
            {
                { "team_2", AppleAppStore.Name },
                { "team_2", GooglePlay.Name },

            });
        builder.AddProduct("team_3", ProductType.NonConsumable, new IDs
            {
                { "team_3", AppleAppStore.Name },
                { "team_3", GooglePlay.Name },

            });
        builder.AddProduct("team_4", ProductType.NonConsumable, new IDs
            {
                { "team_4", AppleAppStore.Name },
                { "team_4", GooglePlay.Name },

            });
        builder.AddProduct("team_5", ProductType.NonConsumable, new IDs
            {
                { "team_5", AppleAppStore.Name },
                { "team_5", GooglePlay.Name },

            });
        builder.AddProduct("team_6", ProductType.NonConsumable, new IDs
            {
                { "team_6", AppleAppStore.Name },
                { "team_6", GooglePlay.Name },

            });
        builder.AddProduct("team_7", ProductType.NonConsumable, new IDs
            {
                { "team_7", AppleAppStore.Name },
                { "team_7", GooglePlay.Name },

            });
        builder.AddProduct("team_8", ProductType.NonConsumable, new IDs
            {
                { "team_8", AppleAppStore.Name },
                { "team_8", GooglePlay.Name },

            });
        builder.AddProduct("team_9", ProductType.NonConsumable, new IDs
            {
                { "team_9", AppleAppStore.Name },
                { "team_9", GooglePlay.Name },

            });
        builder.AddProduct("team_10", ProductType.NonConsumable, new IDs
            {
                { "team_10", AppleAppStore.Name },
                { "team_10", GooglePlay.Name },

            });
        // player specials
        builder.AddProduct("special_1", ProductType.NonConsumable, new IDs
            {
                { "special_1", AppleAppStore.Name },
                { "special_1", GooglePlay.Name },

            });
        builder.AddProduct("special_2", ProductType.NonConsumable, new IDs
            {
                { "special_2", AppleAppStore.Name },
                { "special_2", GooglePlay.Name },

            });
        builder.AddProduct("special_3", ProductType.NonConsumable, new IDs
            {
                { "special_3", AppleAppStore.Name },
                { "special_3", GooglePlay.Name },

            });
        builder.AddProduct("special_4", ProductType.NonConsumable, new IDs
            {
                { "special_4", AppleAppStore.Name },
                { "special_4", GooglePlay.Name },

            });
        builder.AddProduct("special_5", ProductType.NonConsumable, new IDs
            {
                { "special_5", AppleAppStore.Name },
                { "special_5", GooglePlay.Name },

            });
        builder.AddProduct("special_6", ProductType.NonConsumable, new IDs
            {
                { "special_6", AppleAppStore.Name },
                { "special_6", GooglePlay.Name },

            });
        builder.AddProduct("special_7", ProductType.NonConsumable, new IDs
            {
                { "special_7", AppleAppStore.Name },
                { "special_7", GooglePlay.Name },

            });
        builder.AddProduct("special_8", ProductType.NonConsumable, new IDs
            {
                { "special_8", AppleAppStore.Name },
                { "special_8", GooglePlay.Name },

            });
        builder.AddProduct("special_9", ProductType.NonConsumable, new IDs
            {
                { "special_9", AppleAppStore.Name },
                { "special_9", GooglePlay.Name },

            });
        builder.AddProduct("special_10", ProductType.NonConsumable, new IDs
            {
                { "special_10", AppleAppStore.Name },
                { "special_10", GooglePlay.Name },

            });
        builder.AddProduct("special_11", ProductType.NonConsumable, new IDs
            {
                { "special_11", AppleAppStore.Name },
                { "special_11", GooglePlay.Name },

            });
        // venues
        builder.AddProduct("venue_1", ProductType.NonConsumable, new IDs
            {
                { "venue_1", AppleAppStore.Name },
                { "venue_1", GooglePlay.Name },

            });
        builder.AddProduct("venue_2", ProductType.NonConsumable, new IDs
            {
                { "venue_2", AppleAppStore.Name },
                { "venue_2", GooglePlay.Name },

            });
        builder.AddProduct("venue_3", ProductType.NonConsumable, new IDs
            {
                { "venue_3", AppleAppStore.Name },
                { "venue_3", GooglePlay.Name },

            });
        // Initialization is asynchronous: the result arrives later through OnInitialized or
        // OnInitializeFailed on this object, and purchases attempted before then take the
        // not-initialized path.
        UnityPurchasing.Initialize(this, builder);
    }
    /// <summary>
    /// True only after OnInitialized has stored both references; nothing else in this file assigns
    /// them.
    /// </summary>
    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    /// <summary>
    /// Starts a store purchase by product id. On the not-initialized and exception paths it puts
    /// the UI back into a usable state for that product type, because ProcessPurchase will not run
    /// to do it.
    /// </summary>
    void BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productId);
                // A product that is missing or not purchasable only logs, and the UI is left as it
                // is.
                if (product != null && product.availableToPurchase)
                {    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");

                }
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not Initialized. ");
                // The fallback UI depends on the id. "atm" reopens the hire panel. "ads" closes
                // the no-ads panel and shows the end-of-jam background. Any id containing "team"
                // enables the team-select ok controls and sets team_selected_ok. Special and venue
                // ids get no UI change.
                if (productId.Equals("atm"))
                {
                    part_panel_go.SetActive(true);
                    p_hire.text = "hire";
                }
                else
                {
                    if (productId.Equals("ads"))
                    {
                        ui_noads.enabled = false;
                        ad_unlock_panel_opened = false;
                        ad_unlock_panel.SetActive(false);
                        endofjam_bg_go.SetActive(true);
                    }
                    else
                    {
                        if (productId.Contains("team"))
                        {
                            main_panel_select_team_0_lock.enabled = false;
                            main_panel_select_team_ok.enabled = true;
                            main_panel_select_team_ok.text = "ok";
                            main_season_select_team_lock.enabled = false;
                            main_season_select_ok.enabled = true;
                            team_selected_ok = true;
                        }
                    }
                }
            }

        }
        catch
        {
            // Runs the same id-based UI fallback as the not-initialized path for any exception
            // thrown while starting the purchase.
            Debug.Log("BuyProductID: FAIL. Exception during purchase. ");
            if (productId.Equals("atm"))
            {
                part_panel_go.SetActive(true);
                p_hire.text = "hire";
            }
            else
            {
                if (productId.Equals("ads"))
                {
                    ui_noads.enabled = false;
                    ad_unlock_panel_opened = false;
                    ad_unlock_panel.SetActive(false);
                    endofjam_bg_go.SetActive(true);
                }
                else
                {
                    if (productId.Contains("team"))
                    {
                        main_panel_select_team_0_lock.enabled = false;
                        main_panel_select_team_ok.enabled = true;
                        main_panel_select_team_ok.text = "ok";
                        main_season_select_team_lock.enabled = false;
                        main_season_select_ok.enabled = true;
                        team_selected_ok = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Requires initialization. On every platform it then stores "restored" = 1 in PlayerPrefs and
    /// hides the restore control, and only the logged message differs between the two branches.
    /// </summary>
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            PlayerPrefs.SetInt("restored", 1);
            locker_room_restore.enabled = false;
            Debug.Log("RestorePurchases started ...");
        }
        else
        {
            PlayerPrefs.SetInt("restored", 1);
            locker_room_restore.enabled = false;
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    // --- IStoreListener
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// Empty, so the store references stay null: IsInitialized stays false, BuyProductID takes its
    /// fallback path, and RestorePurchases returns early.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {

    }

    /// <summary>
    /// Called by Unity IAP for each completed purchase. It picks the effect by product id: exact
    /// matches for "atm" and "ads", then substring checks for team, special and venue, in that
    /// order.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Each "atm" purchase adds 50000 to add_money_amount with an increment of 1000 and sets
        // add_money. Because it adds rather than assigns, two purchases handled before the amount
        // is used add up to 100000.
        if (string.Equals(args.purchasedProduct.definition.id, "atm", StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: " + args + "", args.purchasedProduct.definition.id));
            add_money = true;
            add_money_amount += 50000;
            add_money_increment = 1000;
            part_panel_go.SetActive(true);
            p_hire.text = "hire";
        }
        else if (string.Equals(args.purchasedProduct.definition.id, "ads", StringComparison.Ordinal))
        {
            // Turns ads off in memory and writes 12 to the "show_ads" PlayerPrefs key. It then
            // closes the no-ads panel and returns to the end-of-jam screen.
            show_ads = false;
            PlayerPrefs.SetInt("show_ads", 12);
            ui_noads.enabled = false;
            ad_unlock_panel_opened = false;
            ad_unlock_panel.SetActive(false);
            endofjam_bg_go.SetActive(true);
            endofjam_noads_back.enabled = false;

            // Moves the HUD elements onto their pre-ad anchor objects. Each background label is
            // offset 1% of screen width right and 1% of height down from its text anchor. On
            // 1920x1080 that is +19.2 on x and -10.8 on y, for a drop-shadow look.
            ui_bomb_cam.transform.position = ui_bomb_cam_pre_ad_position.transform.position;
            ui_command.transform.position = ui_command_pre_ad_position.transform.position;
            ui_command_bg.transform.position = new Vector3(ui_command_pre_ad_position.transform.position.x + (Screen.width * 0.01f), ui_command_pre_ad_position.transform.position.y - (Screen.height * 0.01f), 0);
            hj_player_img.transform.position = hj_player_img_pre_ad_position.transform.position;
            hj_player_name.transform.position = hj_player_name_pre_ad_position.transform.position;
            hj_player_name_bg.transform.position = new Vector3(hj_player_name_pre_ad_position.transform.position.x + (Screen.width * 0.01f), hj_player_name_pre_ad_position.transform.position.y - (Screen.height * 0.01f), 0);
        }
        else
        {
            if (args.purchasedProduct.definition.id.ToString().Contains("team"))
            {// split the name
                // Splits the id on "_" and parses the second part. For "team_7", words is
                // ["team","7"] and teamNo is 7, which unlocks team_locked[7] and writes
                // PlayerPrefs key "team_locked[7]" = 0 so the unlock survives restarts.
                string[] words = args.purchasedProduct.definition.id.ToString().Split("_".ToCharArray());
                int teamNo = Convert.ToInt32(words[1]);
                PlayerPrefs.SetInt("team_locked[" + words[1] + "]", 0);
                team_locked[teamNo] = 0;
                // Refreshes both team selectors, main panel and season, to full colour with the
                // lock hidden and ok enabled.
                main_panel_select_team_0.color = new Color(1, 1, 1, 1f);
                main_panel_select_team_0_lock.enabled = false;
                main_panel_select_team_ok.enabled = true;
                main_panel_select_team_ok.text = "ok" ;
                
                main_season_select_team.color = new Color(1, 1, 1, 1f);
                main_season_select_team_lock.enabled = false;
                main_season_select_ok.enabled = true;
                main_season_select_ok.text = "ok";
                team_selected_ok = true;
            }
            else
            {
                if (args.purchasedProduct.definition.id.ToString().Contains("special"))
                {// split the name
                    // Uses the same split as teams. For "special_3", index 3 is unlocked in
                    // special_locked, in PlayerPrefs as "special_locked[3]", and its lock icon in
                    // p_lock is hidden.
                    string[] words = args.purchasedProduct.definition.id.ToString().Split("_".ToCharArray());
                    int specialNo = Convert.ToInt32(words[1]);
                    PlayerPrefs.SetInt("special_locked[" + words[1] + "]", 0);
                    special_locked[specialNo] = 0;
                    p_lock[specialNo].enabled = false;
                }
                else
                {
                    if (args.purchasedProduct.definition.id.ToString().Contains("venue") )
                    {// split the name
                        // Uses the same split again. For "venue_2", index 2 is cleared in
                        // venue_locked, in PlayerPrefs as "venue_locked[2]", and in the venue_lock
                        // icon array.
                        string[] words = args.purchasedProduct.definition.id.ToString().Split("_".ToCharArray());
                        int venueNo = Convert.ToInt32(words[1]);
                        PlayerPrefs.SetInt("venue_locked[" + words[1] + "]", 0);
                        venue_locked[venueNo] = 0;
                        venue_lock[venueNo].enabled = false;
                    }
                }
            }
        }
        // Returns Complete for every product, including ids matching no branch. Under Unity IAP
        // this tells the store the purchase needs no further delivery.
        return PurchaseProcessingResult.Complete;
    }
}
