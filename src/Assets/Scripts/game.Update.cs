/*
 * Runs the per-frame and fixed-step logic for three screens chosen by `state`: 0 is the locker
 * room, 1 is play, 2 is the main screen. Update reads touch and key input, runs the current
 * screen's frame handler, then drives the popup menu's overshooting scale animation. FixedUpdate
 * runs the screen's fixed-step handler and then moves any queued money gain or loss into `money` a
 * bit at a time, saving the total to PlayerPrefs "license" once it is done. The main screen lays
 * out a scrolling card row, picks up unlocks and stars flagged in PlayerPrefs, and animates star
 * bursts. The locker room either follows a scripted camera move or lets the camera drift within
 * per-state bounds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
public partial class game : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Input is handled before the state dispatch, so the screen handlers see this frame's touches
    /// and keys.
    /// </summary>
    private void Update()
    {
        DoTouchScreen();
        DoKeyStroke();
    
        switch(state)
        {
         case 0:
          UpdateLockerRoom();
          break;
         case 1:
          UpdatePlay();
          break;
         case 2:
          UpdateMain();
          break;
        }

        // The popup scale overshoots and then settles. Opening starts from 0.4, grows ×1.19 per
        // frame past target+0.1, then shrinks ×0.98 down to the target. With target 1 that is
        // 0.4→1.136 in six frames, then about seven frames back to 1.
        if(menu_object_animate)
        {
         if(menu_object_animate_start)
         {
          // Cleared so this setup runs once per animation. Finishing sets it true again, ready for
          // the next open or close.
          menu_object_animate_start=false;
          menu_object_grow=true;
          if(menu_object_open)
          {
           // The scale is reset to zero, but growth starts from 0.4 because repeated multiplying
           // from zero would never grow.
           menu_object.transform.localScale = new Vector3(0f,0f,0f);
           menu_object_animate_current=0.4f;
          }
 
          if(menu_object_animate_play_sound)
          {
           audio.PlayOneShot(menu_open);
          }
         }

         if(menu_object_open)
         {
          if(menu_object_animate_current<(menu_object_target+0.1f) && menu_object_grow)
          {
           menu_object_animate_current*=1.19f;
           if(menu_object_animate_current>(menu_object_target+0.1f))
           {
            menu_object_grow=false;
           } 
          }
          else if(menu_object_animate_current>menu_object_target)
          {
           menu_object_animate_current*=0.98f;
           if(menu_object_animate_current<menu_object_target)
           {
            // Snaps to the exact target, stops the animation and re-arms the start flag.
            menu_object_animate_current=menu_object_target;
            menu_object_animate=false;
            menu_object_animate_start=true;
            // These three panel types need nothing more when fully open. The no-ads unlock shows
            // its back image, and the end-of-jam panel shows the no-ads button only when ads are
            // on.
            if(menu_object_type==MENU_OBJECT_LOCKER_ROOM_UNLOCK || menu_object_type==MENU_OBJECT_MAIN_UNLOCK || menu_object_type==MENU_OBJECT_PART_PANEL)
            {
            }
            else if(menu_object_type==MENU_OBJECT_UNLOCK_NOADS)
            {
             endofjam_noads_back.enabled=true;
            }
            else if(menu_object_type==MENU_OBJECT_ENDOFJAM)
            {
             if(show_ads)
             {
              ui_noads.enabled=true;
             }
            }
           } 
          }
         }
         else
         {
          // Closing also begins with a growth phase, since grow is set at start. It grows to a
          // fixed 1.1 whatever the target, then shrinks quickly at ×0.81 per frame.
          if(menu_object_animate_current<(1.1) && menu_object_grow)
          {
           menu_object_animate_current*=1.19f;
           if(menu_object_animate_current>1.1)
           {
            menu_object_grow=false;
           }
          }
          else if(menu_object_animate_current>menu_object_target)
          {
           menu_object_animate_current*=0.81f;
           if(menu_object_animate_current<menu_object_target)
           {
            menu_object_animate_current=menu_object_target;
            menu_object_animate=false;
            menu_object_animate_start=true;
            if(menu_object_type==MENU_OBJECT_LOCKER_ROOM_UNLOCK || menu_object_type==MENU_OBJECT_MAIN_UNLOCK || menu_object_type==MENU_OBJECT_PART_PANEL)
            {
            }
            else if(menu_object_type==MENU_OBJECT_UNLOCK_NOADS)
            {
             endofjam_noads_back.enabled=true;
            }
            else if(menu_object_type==MENU_OBJECT_ENDOFJAM)
            {
             // Once the end-of-jam panel has fully closed, it is hidden, the no-ads button goes
             // away and the view switches to the perspective camera.
             ui_endofjam_go.SetActive(false);
             ui_noads.enabled=false;
             SetCamera(CAMERA_PERSP,false);
            }
           }
          }
         }
         // The scale is applied evenly on all three axes every frame while animating.
         menu_object.transform.localScale = new Vector3(menu_object_animate_current,menu_object_animate_current,menu_object_animate_current);
        }
    }

    private void UpdatePlay()
    {
     // Frames are counted until about one second of deltaTime has built up. On that frame `fps`
     // holds the count for the window and both counters restart.
     if(time_count>=1)
     {
      // Quality adapts only at quality level 6. Each second under 20 fps adds to slow_count and
      // any other second subtracts, with no floor. A net count above 60 drops quality by one
      // level, down to 0 at lowest, and saves it as "quality_last".
      if(qualityLevel==6)
      {
       if(fps<20)
       {
        slow_count+=1;
       }
       else
       {
        slow_count-=1;
       }
       if(slow_count>60)
       {
        if(quality_last>0)
        {
         quality_last-=1;
         ui_command.text="quality adjust :(";
         ui_command_bg.text="quality adjust :(";
         PlayerPrefs.SetInt("quality_last",quality_last);
         QualitySettings.SetQualityLevel(quality_last, true);
        }
        slow_count=0;
       }

       if(fps>50)
       {
        fast_count+=1;
       }
       else
       {
        fast_count-=1;
       }
       // This mirrors the slow check: a net 61 seconds above 50 fps raises quality one level, up
       // to 5.
       if(fast_count>60)
       {
        if(quality_last<5)
        {
         quality_last+=1;
         ui_command.text="quality adjust :)";
         ui_command_bg.text="quality adjust :)";
         PlayerPrefs.SetInt("quality_last",quality_last);
         QualitySettings.SetQualityLevel(quality_last, true);
        }
        fast_count=0;
       }
      }

      // The tutorial uses the same command label, so the fps readout is held back while it runs.
      if(!tutorial_on)
      {
       ui_command.text="fps: "+fps;
       ui_command_bg.text="fps: "+fps;
      }
      fps=0;
      time_count=0;
     }
     else
     {
      fps+=1;
      time_count+=Time.deltaTime;
     }
     if(round_over)
     {
     }
     else
     { 
      if(run)
      {
       // When the clock runs out, every skater on both teams has thrust and steering cleared and
       // is marked round-over. The jam is then finished and the whistle plays.
       if(timer<=0)
       {
        if(!round_over)
        {
         round_over=true;
         for(int ta=0; ta<2; ta++)
         {     
          for(int tb=0; tb<skaters; tb++)
          {
           skater[ta][tb].me_thrust=false;
           skater[ta][tb].round_over=true;
           skater[ta][tb].steer=0;
           skater[ta][tb].thrust=false;
           skater[ta][tb].straightaway_thrust=false;
          }
         }
         FinishJam();
         audio.PlayOneShot(whistle);
        }
       }
       else if(round_started && !tutorial_show)
       {
        // f_sec counts down the seconds within the current minute. It refills to 60 while minutes
        // remain, and `timer` holds the total time left. Both run at time_speed times real time
        // and pause while a tutorial is on screen.
        if(f_sec<=0)
        {
         if(min>0)
         {
          min-=1;
          f_sec=60;
         }
        }
        f_sec-=Time.deltaTime*time_speed;
        // Truncated for display, so 59.7 seconds shows as 59.
        sec=(int)f_sec;
        timer-=Time.deltaTime*time_speed;
       }

       if(tutorial_show)
       {
        // The steer tutorial fires on its own after tutorial_auto_steer_timer unscaled seconds of
        // the round, unless it has already been shown.
        if(round_started && !tutorial_shown[TUTORIAL_STEER])
        {
         tutorial_auto_steer_timer-=Time.deltaTime;
         if(tutorial_auto_steer_timer<0)
         {
          Do_Tutorial(TUTORIAL_STEER);
         }
        }
       }

       // Seconds under 10 are zero-padded: min 2, sec 5 gives "2:05".
       if(sec<10)
       {
        time.text = min+":0"+sec;
        time_bg.text=min+":0"+sec;
       }
       else
       {
        time.text = min+":"+sec;
        time_bg.text=min+":"+sec;
       }
       // The wind bar width is 1 - winded for skater[0][0], and the health bar is the player's
       // stamina/max_stamina, with negative stamina shown as empty. Any exception is swallowed and
       // the bars keep their last scale.
       try
       {
        wind_rt.localScale = new Vector3((1-skater[0][0].winded), 1, 0);
        if(skater[my_team][my_number].stamina>=0)
        {
         health_rt.localScale = new Vector3(((skater[my_team][my_number].stamina)/(skater[my_team][my_number].max_stamina)), 1, 0); 
        }
        else
        {
         health_rt.localScale = new Vector3(0/(skater[my_team][my_number].max_stamina), 1, 0);
        }
       }
       catch
       {
       }
      }   
     }   
    }
   void UpdateLockerRoom()
   {
   }
   void UpdateMain()
   {
   }

 void FixedUpdate()
 {
  double_touch_fix=false;
  switch (state)
  {
   case 0:
     FixedUpdateLockerRoom();
     break;
   case 1:
     FixedUpdatePlay();
     break;
   case 2:
     FixedUpdateMain();
     break;
  }
  // Each fixed step moves one increment from the pending amount into money, and a final partial
  // step adds whatever is left. With 250 pending and an increment of 100, the steps add 100, 100
  // and then 50. The sound plays each step, and the total is saved only after the last one.
  if(add_money)
  {
   if(add_money_amount>(add_money_increment-1))
   {
    money+=add_money_increment;
    add_money_amount-=add_money_increment;
   }
   else
   {
    if(add_money_amount>0)
    {   
     money+=add_money_amount;
     add_money_amount=0;
     add_money=false;
    }
    else
    {
     add_money=false;
    }
   }
   audio.PlayOneShot(countlife);
   // For a win, the end-of-jam label counts down the pending amount and reads "nice" when it is
   // finished.
   if(add_money_reason==RDLibrary.MONEY_ADD_FROM_WIN)
   {
    endofjam_jam.text="$"+add_money_amount;
   }
   locker_room_money.text="$"+money;
   play_money.text="$"+money;
   main_money.text="$"+money;
   if(!add_money)
   {
    PlayerPrefs.SetInt("license",money);
    if(add_money_reason==RDLibrary.MONEY_ADD_FROM_WIN)
    {
     endofjam_jam.text="nice";
    }
   }
  }

  // Money removal mirrors the add logic. Hiring a player counts p_cost down to "hired". Buying a
  // special hides that special's lock icon, and buying a team changes no extra UI.
  if(remove_money)
  {
   if(remove_money_amount>(remove_money_increment-1))
   {
    money-=remove_money_increment;
    remove_money_amount-=remove_money_increment;
   }
   else
   {
    if(remove_money_amount>0)
    {   
     money-=remove_money_amount;
     remove_money_amount=0;
     remove_money=false;
    }
    else
    {
     remove_money=false;
    }
   }
   audio.PlayOneShot(removelife);
   if(remove_money_reason==RDLibrary.MONEY_REMOVE_FROM_BUY_PLAYER)
   {
    p_cost.text="$"+remove_money_amount;
   }
   else if(remove_money_reason==RDLibrary.MONEY_REMOVE_FROM_BUY_SPECIAL)
   {
    p_lock[p_unlock_type].enabled=false;
   }
   else if(remove_money_reason==RDLibrary.MONEY_REMOVE_FROM_BUY_TEAM)
   {
   }
   locker_room_money.text="$"+money;
   play_money.text="$"+money;
   main_money.text="$"+money;
   if(!remove_money)
   {
    PlayerPrefs.SetInt("license",money);
    if(remove_money_reason==RDLibrary.MONEY_REMOVE_FROM_BUY_PLAYER)
    {
     p_cost.text="hired";
    }
   }
  }
 }
 void FixedUpdateMain()
 {
  // Any exception from the scroller is ignored, so the unlock and star checks below still run.
  try
  {
   UpdateScroller();
  }
  catch
  {
  }
  // This is a one-shot check for an unlock flagged through PlayerPrefs "item_unlocked". It opens
  // the unlock panel with only the real-cash button showing, then unlocks entry next_reveal of the
  // unlock order tables. That entry is a team, special or venue, cleared both in memory and under
  // keys such as "team_locked[3]".
  if(check_for_unlocked)
  {
   check_for_unlocked=false;
   if(PlayerPrefs.GetInt("item_unlocked",0)==1)
   {
    unlocked_from_play=true;
    PlayerPrefs.DeleteKey("item_unlocked");
    main_unlock_panel_open=true;
    main_unlock_panel.SetActive(true);
    main_game_cash.enabled=false;
    main_game_cash_amount.enabled=false;
    main_game_cash_button.enabled=false;
    main_game_cash_button_text.enabled=false;
    main_real_cash.enabled=false;
    main_real_cash_amount.enabled=false;
    main_real_cash_button.enabled=true;
    main_real_cash_button_text.enabled=true;

    // The index is read from PlayerPrefs, but the value saved back is the next_unlocked field plus
    // one. That field must therefore hold the same count when this runs.
    int next_reveal=PlayerPrefs.GetInt("next_unlocked",0);
    if(unlock_order_type[next_reveal]==UNLOCK_TEAM)
    {    
     team_locked[unlock_order_number[next_reveal]]=0;
     PlayerPrefs.SetInt("team_locked["+unlock_order_number[next_reveal]+"]", 0);
     main_unlock_item_text.text=RDLibrary.team_name[unlock_order_number[next_reveal]]+" unlocked";
     main_unlock_item.texture=Resources.Load(RDLibrary.team_icon[unlock_order_number[next_reveal]]) as Texture;
    }
    else if(unlock_order_type[next_reveal]==UNLOCK_SPECIAL)
    {
     special_locked[unlock_order_number[next_reveal]]=0;
     PlayerPrefs.SetInt("special_locked["+unlock_order_number[next_reveal]+"]", 0);
     main_unlock_item_text.text=RDLibrary.special_name[unlock_order_number[next_reveal]]+" unlocked";
     main_unlock_item.texture=Resources.Load(RDLibrary.special_texture[unlock_order_number[next_reveal]]) as Texture;
     p_lock[unlock_order_number[next_reveal]].enabled=false;
    }
    else if(unlock_order_type[next_reveal]==UNLOCK_VENUE)
    {
     venue_locked[unlock_order_number[next_reveal]]=0;
     PlayerPrefs.SetInt("venue_locked["+unlock_order_number[next_reveal]+"]", 0);
     main_unlock_item_text.text=RDLibrary.venue_name[unlock_order_number[next_reveal]]+" unlocked";
     main_unlock_item.texture=Resources.Load(RDLibrary.venue_texture[unlock_order_number[next_reveal]]) as Texture;
     venue_lock[unlock_order_number[next_reveal]].enabled=false; 
    }
    ++next_unlocked;
    PlayerPrefs.SetInt("next_unlocked",next_unlocked);
   }
  }

  // Stars are awarded only while the unlock panel is closed. The "add_star" key is deleted even
  // when the team is 10 or more, in which case no star is lit.
  if(!main_unlock_panel_open)
  {
   if(check_for_add_star)
   {
    if(PlayerPrefs.GetInt("add_star",0)==1)
    {
     PlayerPrefs.DeleteKey("add_star");
     int venue=PlayerPrefs.GetInt("add_star_venue",0);
     int team=PlayerPrefs.GetInt("add_star_team",0);
     if(team<10)
     {
      stars[venue][team].enabled=true;
      SetStarExplosion(stars[venue][team].transform.position);
     }
    }
   }
  }
  // During a celebration, a burst fires every 3 seconds at a random integer point with x from 0 to
  // 799 and y from 0 to 499. The celebration sound repeats every 3.952 seconds.
  if(run_stars)
  {
   run_stars_timer-=Time.deltaTime;
   if(run_stars_timer<0)
   {
    SetStarExplosion(new Vector3(Random.Range(0,800), Random.Range(0,500), 0));
    run_stars_timer=3;
   }
   celebration_timer-=Time.deltaTime;
   if(celebration_timer<=0)
   {
    audio.PlayOneShot(celebration);
    celebration_timer=3.952f;
   }
  }
  if(run_star_explosion)
  {
   // The explosion sound plays only on the first step after SetStarExplosion. Clearing the flag
   // also stops the add_star check above until the next burst.
   if(check_for_add_star)
   {
    audio.PlayOneShot(star_explosion_audio);
   }
   check_for_add_star=false;
   destroyed_stars=0;
   // Each step, every star loses 0.2 of y velocity to gravity, moves and spins. A star is
   // destroyed once below y -400.
   for(int cs=0; cs<star_explosion.Length; cs++)
   {
    try
    {
     star_explosion_pos[cs] = star_explosion_go[cs].transform.position;
     star_explosion_vel[cs].y-= 0.2f;

     star_explosion_pos[cs].x +=star_explosion_vel[cs].x;
     star_explosion_pos[cs].y +=star_explosion_vel[cs].y;
     star_explosion_go[cs].transform.position = star_explosion_pos[cs];

     star_explosion_go[cs].transform.Rotate(star_explosion_rot[cs]);
     if(star_explosion_go[cs].transform.position.y<-400)
     {
      GameObject.Destroy(star_explosion_go[cs]);
     }
    }
    catch
    {
     // Touching a destroyed star throws, so the catch counts the dead stars. Unity destroys at end
     // of frame, so a star counts from the following pass. Once all 50 fail in one pass, the burst
     // stops.
     destroyed_stars+=1;
    }
   }     
   if(destroyed_stars==50)
   {
    run_star_explosion=false;
   }
  }
 }
 /// <summary>
 /// Any previous burst is destroyed and 50 gold-star RawImages are created at v, parented to
 /// UI_main at half scale. Integer Random.Range gives x velocity from -2.51 to 7.48, y velocity
 /// from 0.05 to 14.99, and a per-step spin of 0 to 44 degrees on each axis.
 /// </summary>
 private void SetStarExplosion(Vector3 v)
 {
  check_for_add_star=true;
  destroyed_stars=0;
  run_star_explosion=true;
  if(star_explosion_go!=null)
  {
   for(int cs=0; cs<star_explosion_go.Length; cs++)
   {
    GameObject.Destroy(star_explosion_go[cs]);
   }
  }
  star_explosion_go = new GameObject[50];
  star_explosion = new RawImage[50];
  star_explosion_pos = new Vector3[50];
  star_explosion_vel = new Vector3[50];
  star_explosion_rot = new Vector3[50];
  for(int cs=0; cs<star_explosion_go.Length; cs++)
  {
   star_explosion_go[cs] = new GameObject();
   star_explosion_go[cs].transform.position = v;
   star_explosion_go[cs].transform.localScale = new Vector3(0.5f,0.5f,0.5f);
   star_explosion_go[cs].transform.parent=UI_main.transform;
   star_explosion[cs]=star_explosion_go[cs].AddComponent<RawImage>();
   star_explosion[cs].texture = Resources.Load("Texture/gold_star") as Texture;

   star_explosion_vel[cs]=new Vector3((((Random.Range(0,1000)))/100f)-2.51f,((Random.Range(5,1500))/100f),0);
   star_explosion_rot[cs]=new Vector3(Random.Range(0,45),Random.Range(0,45),Random.Range(0,45));
  }
 }
 /// <summary>
 /// The card row is updated only while no money removal is running.
 /// </summary>
 private void UpdateScroller()
 {
  if(!remove_money)
  {
   on_screen_info.text="-"+scroller;
   for(int mainbg=0; mainbg<main_bgs.Length; ++mainbg)
   {
    // Cards grow toward the centre: factor = 1 + (400w - |x|)/(400w). That gives 2 at x=0, 1.5 at
    // x=200 with w=1, 1 at ±400w and less beyond. The size uses the position from before this
    // step's move.
    size_factor=1+(((400*screen_w_mult)-Mathf.Abs(main_bgs_rt[mainbg].anchoredPosition.x))/(400*screen_w_mult));
    main_bgs_rt[mainbg].sizeDelta = new Vector2(((100*screen_w_mult)*scroller_mult)*size_factor,((100*screen_h_mult)*scroller_mult)*size_factor);
    main_bgs_rt[mainbg].anchoredPosition = new Vector2((main_icon_loc_x*(mainbg))+scroller,main_bgs_rt[mainbg].anchoredPosition.y);
  
    // The last slot of main_icon_arranged is the widest card from the previous ranking. When that
    // card changes, its team becomes selected for the active scroller, the flick resets, and
    // auto-scrolling stops if more than 20 has been scrolled.
    if((main_icon_arranged[main_icon_arranged.Length-1]!=last_scroller_team_forward))
    {
     last_scroller_team_forward=main_icon_arranged[main_icon_arranged.Length-1];
     if(scroller_type==SCROLLER_TYPE_LOCKER_ROOM)
     {
      locker_room_team=main_icon_arranged[main_icon_arranged.Length-1];
      locker_room_unlocked.enabled=true;
      locker_room_unlocked.text=RDLibrary.team_name[locker_room_team];
      UpdateLockerRoomGirls(main_icon_arranged[main_icon_arranged.Length-1]);
     }
     else if(scroller_type==SCROLLER_TYPE_MAIN)
     {
      main_screen_team=main_icon_arranged[main_icon_arranged.Length-1];
     }
     scroller_flick=0;
     if(scrolled_amount>20)
     {
      do_scroll=false;
      scrolled_amount=0;
     } 
    }

    // Icon and lock share one size, placed above the background's y by a quarter of the height
    // difference plus a fixed offset.
    Vector2 size = new Vector2((55*screen_w_mult)*scroller_mult*size_factor,(55*screen_h_mult)*scroller_mult*size_factor);
    main_icons_rt[mainbg].sizeDelta = size; 

    main_icons_rt[mainbg].anchoredPosition = new Vector2((main_icon_loc_x*(mainbg))+scroller,scroller_icon_offset+((main_bgs_rt[mainbg].anchoredPosition.y+((main_bgs_rt[mainbg].sizeDelta.y-main_icons_rt[mainbg].sizeDelta.y)/4))));

    main_locks_rt[mainbg].sizeDelta = size; 

    main_locks_rt[mainbg].anchoredPosition = new Vector2((main_icon_loc_x*(mainbg))+scroller,scroller_icon_offset+((main_bgs_rt[mainbg].anchoredPosition.y+((main_bgs_rt[mainbg].sizeDelta.y-main_icons_rt[mainbg].sizeDelta.y)/4))));
   }

   // Each card's rank is the number of strictly narrower cards. Widths 80, 120 and 100 give ranks
   // 0, 2, 1, so main_icon_arranged becomes [0,2,1] and card 1 is the centred one.
   for(int mainbg=0; mainbg<main_bgs.Length; ++mainbg)
   {
    pos_check=0;
    for(int mainbg2=0; mainbg2<main_bgs.Length; ++mainbg2)
    {
     if(main_bgs_rt[mainbg].sizeDelta.x>main_bgs_rt[mainbg2].sizeDelta.x)
     {
      pos_check+=1;
     }
    }
    main_icon_arranged[pos_check]=mainbg;
   }

   // Cards are re-stacked from narrowest to widest, so larger cards draw on top.
   for(int mainbg=0; mainbg<main_bgs.Length; ++mainbg)
   {
    main_bgs[main_icon_arranged[mainbg]].transform.SetAsLastSibling();
    main_icons[main_icon_arranged[mainbg]].transform.SetAsLastSibling();
    main_locks[main_icon_arranged[mainbg]].transform.SetAsLastSibling();
   }
  }
 }
 void FixedUpdateLockerRoom()
 {
  // A scripted camera move takes priority. The idle drift runs only outside mod mode.
  if(run_camera_move)
  {
   MoveLockerRoomPartEditCamera(locker_room_camera_target_position,locker_room_camera_target_size);
  }
  else
  {
   if(!mod_mode)
   {
    UpdateNaturalCamera();
   }
  }
 }
 /// <summary>
 /// Each axis has a remaining offset, "total", that shrinks by a fixed amount = total/30 per step
 /// while the camera moves by -amount. When |total| drops below 0.01, a new random total is chosen.
 /// It is negated if the move would leave natural_camera_position ± delta for the current state. A
 /// new x of 0.015 gives 0.0005 per step for about 10 steps before the next pick.
 /// </summary>
 private void UpdateNaturalCamera()
 {
   locker_room_cam_dynamic_pos=locker_room_camera.transform.position;
   if(locker_room_cam_dynamic_total.x<(0.01f) && locker_room_cam_dynamic_total.x>(-0.01f))
   {
    locker_room_cam_dynamic_total.x=((float)Random.Range(0,51) / 1000)-0.025f;
    if((locker_room_cam_dynamic_total.x<(0) && (locker_room_camera.transform.position.x-locker_room_cam_dynamic_total.x)>(RDLibrary.natural_camera_position[natural_camera_state].x)+RDLibrary.natural_camera_delta_x[natural_camera_state]) || (locker_room_cam_dynamic_total.x>(0) && (locker_room_camera.transform.position.x-locker_room_cam_dynamic_total.x)<(RDLibrary.natural_camera_position[natural_camera_state].x)-RDLibrary.natural_camera_delta_x[natural_camera_state]))
    {
     locker_room_cam_dynamic_total.x*=-1;
    }
    locker_room_cam_dynamic_amt.x=locker_room_cam_dynamic_total.x/30;
   }
   else
   {
    locker_room_cam_dynamic_total.x-=locker_room_cam_dynamic_amt.x;
   }
   if(locker_room_cam_dynamic_total.y<(0.01f) && locker_room_cam_dynamic_total.y>(-0.01f))
   {
    locker_room_cam_dynamic_total.y=((float)Random.Range(0,11) / 1000)-0.005f;
    if((locker_room_cam_dynamic_total.y<(0) && (locker_room_camera.transform.position.y-locker_room_cam_dynamic_total.y)>(RDLibrary.natural_camera_position[natural_camera_state].y)+RDLibrary.natural_camera_delta_y[natural_camera_state]) || (locker_room_cam_dynamic_total.y>(0) && (locker_room_camera.transform.position.y-locker_room_cam_dynamic_total.y)<(RDLibrary.natural_camera_position[natural_camera_state].y)-RDLibrary.natural_camera_delta_y[natural_camera_state]))
    {
     locker_room_cam_dynamic_total.y*=-1;
    }
    locker_room_cam_dynamic_amt.y=locker_room_cam_dynamic_total.y/30;
   }
   else
   {
    locker_room_cam_dynamic_total.y-=locker_room_cam_dynamic_amt.y;
   }
   if(locker_room_cam_dynamic_total.z<(0.01f) && locker_room_cam_dynamic_total.z>(-0.01f))
   {
    // Z has no bounds check, only a new random drift of up to ±0.025.
    locker_room_cam_dynamic_total.z=((float)Random.Range(0,51) / 1000)-0.025f;
    locker_room_cam_dynamic_amt.z=locker_room_cam_dynamic_total.z/30;
   }
   else
   {
    locker_room_cam_dynamic_total.z-=locker_room_cam_dynamic_amt.z;
   }
   locker_room_cam_dynamic_pos.x-= locker_room_cam_dynamic_amt.x;
   locker_room_cam_dynamic_pos.y-= locker_room_cam_dynamic_amt.y;
   locker_room_cam_dynamic_pos.z-= locker_room_cam_dynamic_amt.z;

   locker_room_cam_dynamic_rot.x=locker_room_camera.transform.rotation.eulerAngles.x;
   locker_room_cam_dynamic_rot.y=locker_room_camera.transform.rotation.eulerAngles.y;
   locker_room_cam_dynamic_rot.z=locker_room_camera.transform.rotation.eulerAngles.z;

   // Yaw drift picks an integer from -3 to 3 degrees and applies total/120 per step. The remaining
   // total also decays ×0.99, so it reaches the re-pick band sooner while the step size stays
   // fixed. The yaw is bounds-checked the same way as x and y.
   if(locker_room_cam_dynamic_rotation_total<(0.01f) && locker_room_cam_dynamic_rotation_total>(-0.01f))
   {
    locker_room_cam_dynamic_rotation_total=Random.Range(0,7)-3;
    if((locker_room_cam_dynamic_rotation_total<(0) && (locker_room_cam_dynamic_rot.y-locker_room_cam_dynamic_rotation_total)>(RDLibrary.natural_camera_rotation[natural_camera_state].y)+RDLibrary.natural_camera_delta_angle[natural_camera_state]) || (locker_room_cam_dynamic_rotation_total>(0) && (locker_room_cam_dynamic_rot.y-locker_room_cam_dynamic_rotation_total)<(RDLibrary.natural_camera_rotation[natural_camera_state].y)-RDLibrary.natural_camera_delta_angle[natural_camera_state]))
    {
     locker_room_cam_dynamic_rotation_total*=-1;
    }
    locker_room_cam_dynamic_rotation_amount=locker_room_cam_dynamic_rotation_total/120;
   }
   else
   {
    locker_room_cam_dynamic_rotation_total-=locker_room_cam_dynamic_rotation_amount;
    locker_room_cam_dynamic_rotation_total*=0.99f;
   }
   locker_room_cam_dynamic_rot.y-=locker_room_cam_dynamic_rotation_amount;

   // Position and rotation are written straight back. Only the yaw was changed before the rotation
   // is rebuilt from Euler angles.
   locker_room_camera.transform.position=locker_room_cam_dynamic_pos;
   locker_room_camera.transform.rotation=Quaternion.Euler(locker_room_cam_dynamic_rot);
 }
}
