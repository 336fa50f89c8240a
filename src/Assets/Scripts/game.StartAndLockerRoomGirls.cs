/*
 * Builds and refreshes the five locker-room skaters, sets up the main game object at startup, and
 * tears down scrolling menu items. Locker-room slots take their skater index from the PlayerPrefs
 * keys "player_current[team][slot]" and their looks from RDLibrary tables. CreateLockerRoomGirls
 * must run before UpdateLockerRoomGirls or UpdateLockerRoomGirl, because those reuse its
 * GameObjects, colliders and selector circle. Start loads prefabs, audio and UI references, reads
 * saved progress and unlock state, and then hands control to ChangeState(2).
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;  // IAP
using GoogleMobileAds.Api;      // GOOGLE ADS

public partial class game: MonoBehaviour, IStoreListener {
    
	// GOOGLE ADS
	private void RequestInterstitial()
    {
        // Each call makes a new InterstitialAd and starts loading it, replacing whatever
        // interstitial and request the fields held before.
        string adUnitId="ca-app-pub-0000000000000000/0000000000";
        interstitial = new InterstitialAd(adUnitId);
        request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// f==1 copies each slot's winded value from skater[0][t], so that case needs the skater arrays
    /// already filled. Any other value leaves winded as skatr sets it.
    /// </summary>
    private void CreateLockerRoomGirls(int f)
    {
        // LOCKER ROOM GIRLS
        for (int t=0; t<5; t++)
        {
            // If no saved value exists, slot t shows skater t, so a fresh save shows skaters 0 to
            // 4.
            locker_room_skater_current[t]=(PlayerPrefs.GetInt("player_current["+team_index[0]+"]["+t+"]",t));
            locker_room_girl[t]=new GameObject();
            locker_room_girl[t].transform.position=new Vector3(locker_room_girl_vector[t].x,locker_room_girl_vector[t].y,locker_room_girl_vector[t].z);
            // The 90 degree yaw matches the rotation given to the selector circle below.
            locker_room_girl[t].transform.rotation=Quaternion.Euler(new Vector3(0,90,0));
            locker_room_girl[t].isStatic=true;
            locker_room_girl[t].name="lrg"+t;
            locker_room_girl_skatr[t]=locker_room_girl[t].AddComponent<skatr>();
            // The Rigidbody is made kinematic further down, so these skaters only pose and physics
            // does not move them.
            locker_room_girl_skatr[t].rb=locker_room_girl[t].AddComponent<Rigidbody>();
            locker_room_girl_skatr[t].sc=locker_room_girl[t].AddComponent<SphereCollider>();
            // SetScale takes the team and the skater's roster index, and its result also becomes
            // the mass below.
            locker_room_girl_skatr[t].skr_scale=SetScale(team_index[0],locker_room_skater_current[t]);
            locker_room_girl_skatr[t].start_vector=locker_room_girl_vector[t];
            locker_room_girl_skatr[t].skater_number=t;
            locker_room_girl_skatr[t].skater_index=locker_room_skater_current[t];
            locker_room_girl_skatr[t].team=0;
            locker_room_girl_skatr[t].team_index=team_index[0];
            locker_room_girl_skatr[t].hair_style=RDLibrary.player_hair_style[team_index[0]][locker_room_skater_current[t]];
            locker_room_girl_skatr[t].hair_color=RDLibrary.player_hair_color[team_index[0]][locker_room_skater_current[t]];
            locker_room_girl_skatr[t].jersey_color=team_jersey[0];
            locker_room_girl_skatr[t].jersey_style=RDLibrary.player_jersey_style[team_index[0]];
            locker_room_girl_skatr[t].skin_color=RDLibrary.player_skin[team_index[0]][locker_room_skater_current[t]];
            locker_room_girl_skatr[t].leg_style=RDLibrary.player_leg_wear[team_index[0]][locker_room_skater_current[t]];
            locker_room_girl_skatr[t].leg_sock_color=RDLibrary.player_sock_type[team_index[0]][locker_room_skater_current[t]];
            // mass is given the same vector as skr_scale. UpdateLockerRoomGirl shows how size is
            // then derived from it.
            locker_room_girl_skatr[t].mass=locker_room_girl_skatr[t].skr_scale;
            locker_room_girl_mass_bonus[t]=0;
            locker_room_girl_skatr[t].is_locker_room_girl=true;
            locker_room_girl_skatr[t].rb.isKinematic=true;
            if (f==1) locker_room_girl_skatr[t].winded=skater[0][t].winded;
            // BuildBody runs before the collider is sized, so the radius on the next lines uses
            // the size the skatr holds once its body is built.
            locker_room_girl_skatr[t].BuildBody();
            locker_room_girl_skatr[t].sc.name="[0]["+t+"]";
            // The radius is 8% of size. For example, a size of 2.8 gives a radius of 0.224.
            locker_room_girl_skatr[t].sc.radius=locker_room_girl_skatr[t].size*.08f;
            locker_room_girl_skatr[t].skr_y_down=locker_room_girl_skatr[t].sc.radius;
            // The object's height is set to the collider radius. The SphereCollider is centred on
            // the object, so its lowest point lands at y=0.
            locker_room_girl[t].transform.position=new Vector3(locker_room_girl[t].transform.position.x,locker_room_girl_skatr[t].sc.radius,locker_room_girl[t].transform.position.z);
        } 
        // LOCKER ROOM SELECTION ROUND
        locker_room_selector_round=Instantiate(Resources.Load("circle"), new Vector3(locker_room_girl_vector[0].x,0,locker_room_girl_vector[0].z), Quaternion.Euler(new Vector3(0,90,0))) as GameObject;
        locker_room_selector_round.name="locker_room_selector_round";
        // The texture comes from the team of the slot at locker_room_girl_selected, so that index
        // has to be 0 to 4 when this runs.
        locker_room_selector_round.GetComponentInChildren<MeshRenderer>().material.mainTexture=Resources.Load(RDLibrary.team_texture_string[locker_room_girl_skatr[locker_room_girl_selected].team_index][0]) as Texture;
    }
    
    /// <summary>
    /// t is a team index. Each of the five existing skaters is reloaded in place for that team and
    /// redrawn, and no objects are created.
    /// </summary>
    private void UpdateLockerRoomGirls( int t )
    {
        for (int i=0; i<5; i++)
        {
            // The key uses team t rather than team_index[0], so the lineup shown can be any team.
            locker_room_skater_current[i]=(PlayerPrefs.GetInt("player_current["+t+"]["+i+"]",i));
            locker_room_girl_skatr[i].skr_scale=SetScale(t,locker_room_skater_current[i]);
            // The new scale is put straight onto the skr transform, because DrawSkater is called
            // only at the end.
            locker_room_girl_skatr[i].skr.transform.localScale=locker_room_girl_skatr[i].skr_scale;
            locker_room_girl_skatr[i].mass=locker_room_girl_skatr[i].skr_scale;
            // Size is 1.3 plus half of each mass component. For mass (1,1,1) that gives
            // 1.3+0.5+0.5+0.5=2.8, so the radius is 0.224 and the skater sits 0.224 above the
            // floor.
            locker_room_girl_skatr[i].size=1.3f+(locker_room_girl_skatr[i].mass.x/2)+(locker_room_girl_skatr[i].mass.y/2)+(locker_room_girl_skatr[i].mass.z/2);
            locker_room_girl_skatr[i].sc.radius=locker_room_girl_skatr[i].size*.08f;
            locker_room_girl_skatr[i].skr_y_down=locker_room_girl_skatr[i].sc.radius;
            // The height is recomputed because a new scale changes the radius, and the collider
            // has to stay resting on y=0.
            locker_room_girl_skatr[i].transform.position=new Vector3(locker_room_girl_skatr[i].transform.position.x,locker_room_girl_skatr[i].sc.radius,locker_room_girl_skatr[i].transform.position.z);
            locker_room_girl_skatr[i].team_index=t;
            locker_room_girl_skatr[i].skater_index=locker_room_skater_current[i];
            locker_room_girl_skatr[i].jersey_index=0;
            locker_room_girl_skatr[i].hair_style=RDLibrary.player_hair_style[t][locker_room_skater_current[i]];
            locker_room_girl_skatr[i].hair_color=RDLibrary.player_hair_color[t][locker_room_skater_current[i]];
            // The jersey colour comes from team_jersey[0] whatever team t is.
            locker_room_girl_skatr[i].jersey_color=team_jersey[0];
            locker_room_girl_skatr[i].jersey_style=RDLibrary.player_jersey_style[t];
            locker_room_girl_skatr[i].skin_color=RDLibrary.player_skin[t][locker_room_skater_current[i]];
            locker_room_girl_skatr[i].leg_style=RDLibrary.player_leg_wear[t][locker_room_skater_current[i]];
            locker_room_girl_skatr[i].leg_sock_color=RDLibrary.player_sock_type[t][locker_room_skater_current[i]];
            // DrawSkater runs after every field is set, so it sees the full new appearance.
            locker_room_girl_skatr[i].DrawSkater();
        }
        // The selector circle is retextured to team t, so it matches the refreshed lineup.
        locker_room_selector_round.GetComponentInChildren<MeshRenderer>().material.mainTexture=Resources.Load(RDLibrary.team_texture_string[t][0]) as Texture;
    }
    
    /// <summary>
    /// Does the same as UpdateLockerRoomGirls for slot x alone. x must be 0 to 4, and t must be a
    /// valid team index in the RDLibrary tables.
    /// </summary>
    private void UpdateLockerRoomGirl( int t, int x )
    {
        // The fallback is x, so with no saved choice slot x shows skater x of team t.
        locker_room_skater_current[x]=(PlayerPrefs.GetInt("player_current["+t+"]["+x+"]",x));
        locker_room_girl_skatr[x].skr_scale=SetScale(t,locker_room_skater_current[x]);
        locker_room_girl_skatr[x].skr.transform.localScale=locker_room_girl_skatr[x].skr_scale;
        locker_room_girl_skatr[x].mass=locker_room_girl_skatr[x].skr_scale;
        // The size formula is the same as in the team-wide refresh: 1.3 plus half of each mass
        // component.
        locker_room_girl_skatr[x].size=1.3f+(locker_room_girl_skatr[x].mass.x/2)+(locker_room_girl_skatr[x].mass.y/2)
            +(locker_room_girl_skatr[x].mass.z/2);
        locker_room_girl_skatr[x].sc.radius=locker_room_girl_skatr[x].size*.08f;
        locker_room_girl_skatr[x].skr_y_down=locker_room_girl_skatr[x].sc.radius;
        // The object is lifted so the resized collider's bottom rests at y=0.
        locker_room_girl_skatr[x].transform.position=new Vector3(locker_room_girl_skatr[x].transform.position.x,
            locker_room_girl_skatr[x].sc.radius,locker_room_girl_skatr[x].transform.position.z);
        locker_room_girl_skatr[x].team_index=t;
        locker_room_girl_skatr[x].skater_index=locker_room_skater_current[x];
        locker_room_girl_skatr[x].jersey_index=0;
        locker_room_girl_skatr[x].hair_style=RDLibrary.player_hair_style[t][locker_room_skater_current[x]];
        locker_room_girl_skatr[x].hair_color=RDLibrary.player_hair_color[t][locker_room_skater_current[x]];
        locker_room_girl_skatr[x].jersey_color=team_jersey[0];
        locker_room_girl_skatr[x].jersey_style=RDLibrary.player_jersey_style[t];
        locker_room_girl_skatr[x].skin_color=RDLibrary.player_skin[t][locker_room_skater_current[x]];
        locker_room_girl_skatr[x].leg_style=RDLibrary.player_leg_wear[t][locker_room_skater_current[x]];
        locker_room_girl_skatr[x].leg_sock_color=RDLibrary.player_sock_type[t][locker_room_skater_current[x]];
        // Redrawing happens last so the new scale and appearance appear together.
        locker_room_girl_skatr[x].DrawSkater();
    }
    
    /// <summary>
    /// Tears down the five locker-room skaters and the selector circle. Unity's Destroy takes
    /// effect at the end of the frame, not right away.
    /// </summary>
    private void DestroyLockerRoomGirls()
    {
        for (int t=0; t<5; t++) 
        {
            // Each slot has its own try block. An exception in one slot, such as an unset entry,
            // is swallowed and the loop moves on to the next slot.
            try 
            {
                // DestroyBody runs before the component and its GameObject are destroyed.
                locker_room_girl_skatr[t].DestroyBody();
                Destroy(locker_room_girl_skatr[t]);
                Destroy(locker_room_girl[t]);
                Destroy(locker_room_selector_round);
            } 
            catch 
            {
                // DO NOTHING 
            }
        }
    }
    
    /// <summary>
    /// Resets both jerseys, loads the team icons for the end-of-jam score display, reloads the five
    /// current skater indices for team_index[0], and then picks locker_room_skater_next.
    /// </summary>
    private void SetLockerRoomTeam()
    {
		team_jersey[0]=0;
		team_jersey[1]=0;
        //UPDATE SCORE CANVAS REFERENCES
        endofjam_team_icon[0].texture=Resources.Load(RDLibrary.team_icon[team_index[0]]) as Texture;
        endofjam_team_icon[1].texture=Resources.Load(RDLibrary.team_icon[team_index[1]]) as Texture;
        for (int x=0; x<5; x++) 
        {
            // The fallback is x, so an unsaved slot x holds skater x.
            locker_room_skater_current[x]=PlayerPrefs.GetInt("player_current["+team_index[0]+"]["+x+"]",x);
        }
        // PREVENT LOCKER ROOM GIRL DUPLICATION
        bool done=false;
        // The loop looks for the lowest roster index, starting at 0, that none of the five slots
        // uses. For example, with slots {0,1,2,3,4} it checks 0 to 4, finds each taken, and stops
        // at 5.
        bool conflict=false;
        locker_room_skater_next=0;
        while (!done) 
        {
            conflict=false;
            for (int i=0; i<5; i++) 
            {
                // The scan does not break early, so conflict ends up true if any slot matches the
                // candidate.
                if (locker_room_skater_current[i]==locker_room_skater_next) conflict=true;
            }
            if (conflict) 
            {
                locker_room_skater_next++;
                // Past the last index of this team's player_img array, the candidate wraps back to
                // 0.
                if (locker_room_skater_next>(RDLibrary.player_img[team_index[0]].Length-1)) locker_room_skater_next=0;
            }
            else 
            {
                done=true;
            }
        }
    }
    
	// START
    void Start()
    {
		// GOOGLE ADS
        string adUnitId="ca-app-pub-0000000000000000~0000000000";
        // MobileAds.Initialize runs before RequestInterstitial, so the first ad load happens after
        // initialization has been called.
        print("initialize google");
        GoogleMobileAds.Api.MobileAds.Initialize(adUnitId);
        RequestInterstitial();
		print("initialized google");
		// GRAPHICS 
        QualitySettings.SetQualityLevel(6,true);
        // The stored quality preference comes from qualityLevel, not from the level passed to
        // SetQualityLevel above, and the label on the next line uses the same qualityLevel.
        PlayerPrefs.SetInt("quality",qualityLevel);
        ui_quality.text=quality_name[qualityLevel];
		// LOAD GAME SETTINGS 
        LoadSettings();
		// SCREEN SIZE 
        SCREEN_WIDTH=Screen.width;
        SCREEN_HEIGHT=Screen.height;
        // Screen multipliers are measured against an 800x600 layout. A 1600x1200 screen gives 2
        // and 2.
        screen_w_mult=(SCREEN_WIDTH/800.0f);
        screen_h_mult=(SCREEN_HEIGHT/600.0f);
        // The timer is split into minutes and seconds. For 125, the minutes truncate to 2 in the
        // next line and seconds come out as 125-120=5.
        f_min=timer/60;
        f_sec=timer-((int)f_min*60);
        // ARRAYS 
        balls[0]=new GameObject[5];
        balls[1]=new GameObject[5];
        skater[0]=new skatr[5];
        skater[1]=new skatr[5];
		// CAMERA 
        camera=this.gameObject;
        
        cam=camera.GetComponentInChildren<Camera>(); 
        
		// The found camera is reparented directly under this object's transform.
		cam.transform.SetParent(this.transform); // TOP LEVEL 
		// GAME ITEM PREFABS 
        //WHIP
        whip_go=Instantiate(Resources.Load("whip"),new Vector3(0,0,0),Quaternion.Euler(new Vector3(0,180,0))) as GameObject;
        whip_go.name="wip";
        whip_go.transform.localScale=new Vector3(.7f,.7f,.7f);
        whip_go.SetActive(false);
        
        whip_rb=whip_go.AddComponent<Rigidbody>();
        // Continuous dynamic collision detection keeps the thrown items from passing through thin
        // colliders at high speed.
        whip_rb.collisionDetectionMode=CollisionDetectionMode.ContinuousDynamic;
        whip_bc=whip_go.AddComponent<BoxCollider>();
        MeshRenderer item_mr=whip_go.GetComponentInChildren<MeshRenderer>();
        item_mr.material.mainTexture=Resources.Load("Texture/ad_colors") as Texture;
        whip_bc.center=new Vector3(0,0,0);
        // The whip's box collider is a thin flat slab, 0.9 by 0.006 by 0.9 in local units.
        whip_bc.size=new Vector3(.9f,.006f,.9f);
        // GRENADE 
        grenade_go=Instantiate(Resources.Load("grenade"),new Vector3(0,0,0),Quaternion.Euler(new Vector3(0,180,0))) as GameObject;
        grenade_go.transform.localScale=new Vector3(2,2,2);
        grenade_go.SetActive(false);
        grenade_rb=grenade_go.AddComponent<Rigidbody>();
        // A very small mass lets the grenade be knocked around easily.
        grenade_rb.mass=.01f;
        grenade_rb.collisionDetectionMode=CollisionDetectionMode.ContinuousDynamic;
        grenade_bc=grenade_go.AddComponent<BoxCollider>();
        item_mr=grenade_go.GetComponentInChildren<MeshRenderer>();
        item_mr.material.mainTexture=Resources.Load("Texture/pink_tutu") as Texture;
        grenade_bc.center=new Vector3(0,.1f,0);
        grenade_bc.size=new Vector3(.2f,.17f,.2f);
		// MINE 
        land_mine_go=Instantiate(Resources.Load("land_mine"),new Vector3(0,0,0),Quaternion.Euler(new Vector3(0,180,0))) as GameObject;
        land_mine_go.transform.localScale=new Vector3(2,2,2);
        land_mine_go.SetActive(false);
        land_mine_rb=land_mine_go.AddComponent<Rigidbody>();
        // A large mass means collisions barely move the mine.
        land_mine_rb.mass=1000;
        land_mine_rb.collisionDetectionMode=CollisionDetectionMode.ContinuousDynamic;
        land_mine_bc=land_mine_go.AddComponent<BoxCollider>();
        land_mine_mr=land_mine_go.GetComponentInChildren<MeshRenderer>();
        land_mine_bc.center=new Vector3(0,.014f,0);
        land_mine_bc.size=new Vector3(.26f,.036f,.26f);
        // Index 0 is the unarmed texture and index 1 the armed one. The mine starts with index 0.
        land_mine_texture[0]=Resources.Load("Texture/land_mine") as Texture;
        land_mine_texture[1]=Resources.Load("Texture/land_mine_armed") as Texture;
        land_mine_mr.material.mainTexture=land_mine_texture[0];
		// *** AUDIO ***
        audio=GetComponent<AudioSource>();
        pop=Resources.Load("Audio/pop") as AudioClip;
        drop=Resources.Load("Audio/drop") as AudioClip;
        whistle=Resources.Load("Audio/whistle") as AudioClip;
        down[0]=Resources.Load("Audio/down_0") as AudioClip;
        down[1]=Resources.Load("Audio/down_1") as AudioClip;
        down[2]=Resources.Load("Audio/down_2") as AudioClip;
        down[3]=Resources.Load("Audio/down_3") as AudioClip;
        cheering=Resources.Load("Audio/cheering") as AudioClip;
        sad_crowd=Resources.Load("Audio/sad_crowd") as AudioClip;
        explosion=Resources.Load("Audio/explosion") as AudioClip;
        tinnitus=Resources.Load("Audio/tinnitus") as AudioClip;
        countlife=Resources.Load("Audio/countlife") as AudioClip;
        removelife=Resources.Load("Audio/removelife") as AudioClip;
        match_win=Resources.Load("Audio/levelup") as AudioClip;
        click=Resources.Load("Audio/click") as AudioClip;
        menu_open=Resources.Load("Audio/menu_open") as AudioClip;
        star_explosion_audio=Resources.Load("Audio/ball-fairway-hit") as AudioClip;
        celebration=Resources.Load("Audio/celebration") as AudioClip;
        baseball_bat_hit=Resources.Load("Audio/bat_hit") as AudioClip;
        chain_hit=Resources.Load("Audio/chain_hit") as AudioClip;
		// *** UI OBJECTS ***
        ui_play_go=GameObject.Find("UI_play");
        ui_endofjam_go=GameObject.Find("endofjam");
        ui_main_go=GameObject.Find("UI_main");
        ui_locker_room_go=GameObject.Find("UI_locker");
        wind_rt=wind.GetComponent<RectTransform>();
        health_rt=health.GetComponent<RectTransform>();
        win_icon_rt[0]=win_icon[0].GetComponent<RectTransform>();
        win_icon_rt[1]=win_icon[1].GetComponent<RectTransform>();
        locker_room_player_go=GameObject.Find("player");
		// *** LOCKER ROOM *** 
        part_panel_go=new GameObject();
        part_panel_go.name="parts";
        part_panel_go.transform.parent=UI_locker_room.transform;
        part_panel=part_panel_go.AddComponent<RawImage>();
        part_panel_rt=part_panel.GetComponentInChildren<RectTransform>();
        part_panel_rt.anchorMin=new Vector2(1,1);
        part_panel_rt.anchorMax=new Vector2(1,1);
        part_panel_rt.pivot=new Vector2(1,1);
        // The offset and size scale with the screen. For a 1000x800 screen the panel is 250 by 720
        // pixels, offset (-3,-2.5).
        part_panel_rt.anchoredPosition=new Vector2(Screen.width*-.003f,Screen.width*-.0025f);
        part_panel_rt.sizeDelta=new Vector2(Screen.width*.25f,Screen.height*.9f);
        part_panel.texture=Resources.Load("Texture/200x320") as Texture;
		// *** END OF JAM PANEL *** 
        endofjam_bg_go=GameObject.Find("endofjam_bg");
		// *** MAIN UI PANELS ***
        locker_room_unlock_panel=GameObject.Find("locker_room_unlock_panel");
        main_unlock_panel=GameObject.Find("main_unlock_panel");
        main_unlock_panel_rt=main_unlock_panel.GetComponent<RectTransform>();
        // The unlock panel and the sub-panels below are found while still active and only then
        // deactivated, because GameObject.Find cannot find inactive objects.
        main_unlock_panel.SetActive(false);
        main_back.enabled=false;
        main_panel_go=GameObject.Find("main_panel");
        continue_panel_go=GameObject.Find("continue_panel");
        main_panel_select_team_go=GameObject.Find("select_team_panel");
        main_panel_select_venue_go=GameObject.Find("select_venue_panel");
        main_season_panel_go=GameObject.Find("season_panel");
        main_season_select_panel_go=GameObject.Find("team_select_panel");
        main_schedule_panel_go=GameObject.Find("schedule_panel");
        main_standings_panel_go=GameObject.Find("standings_panel");
        main_playoff_panel_go=GameObject.Find("playoff_panel");
        main_panel_select_team_go.SetActive(false);
        main_panel_select_venue_go.SetActive(false);
        main_season_panel_go.SetActive(false);
        main_season_select_panel_go.SetActive(false);
        main_schedule_panel_go.SetActive(false);
        main_standings_panel_go.SetActive(false);
        main_playoff_panel_go.SetActive(false);
        ad_unlock_panel=GameObject.Find("ad_unlock_panel");
        ad_unlock_panel.SetActive(false);
        locker_room_unlock_panel.SetActive(false);
        locker_room_cam_go=GameObject.Find("locker_room_camera");
        locker_room_camera=locker_room_cam_go.GetComponentInChildren<Camera>();
        main_light_go=GameObject.Find("Directional Light");
        main_light=main_light_go.GetComponent<Light>();
        venue_index=0;
		// *** LOAD SETTINGS *** 
        LoadSettings();
        LoadSeason();
        LoadGame();
        // If a saved game exists, the continue panel replaces the season button.
        if (show_main_continue) 
        {
            continue_panel_go.SetActive(true);
            main_panel_season.enabled=false;
        } 
        else 
        {
            continue_panel_go.SetActive(false);
            main_panel_season.enabled=true;
        }
        CreatePartPanels();
        ui_bonus.SetNativeSize();
        bomb_cam_go=GameObject.Find("bomb_cam");
        bomb_cam=bomb_cam_go.GetComponentInChildren<Camera>();
        bomb_cam.enabled=false;
        ui_bomb_cam.enabled=false;
        // These store the Transform references of the overlay elements before any ad layout shift
        // is applied below.
        ui_bomb_cam_pre_ad_position=ui_bomb_cam.transform;
        ui_command_pre_ad_position=ui_command.transform;
        hj_player_img_pre_ad_position=hj_player_img.transform;
        hj_player_name_pre_ad_position=hj_player_name.transform;
        ui_screen_crack_rt=ui_screen_crack.GetComponent<RectTransform>();
        ui_bonus_texture[0]=Resources.Load("Texture/whip") as Texture;
        ui_bonus_texture[1]=Resources.Load("Texture/grenade") as Texture;
        stars[0]=stars_0;
        stars[1]=stars_1;
        stars[2]=stars_2;
        stars[3]=stars_3;
        print("stars "+stars[0].Length);
        // Each stars row needs at least 10 images, because the inner loop always visits j=0 to 9.
        // A star shows only when won[i][j] is saved as 1.
        for (int i=0; i<stars.Length; i++) 
        {
            for (int j=0; j<10; j++) 
            {
                if (PlayerPrefs.GetInt("won["+i+"]["+j+"]",0)==1) 
                {
                    stars[i][j].enabled=true;
                }
                else 
                {
                    stars[i][j].enabled=false;
                }
            }
        }
		// *** UNLOCKING AND STORE PRODUCT NANAGEMENT *** 
        PlayerPrefs.SetInt("venue_locked[0]",0);
        PlayerPrefs.SetInt("special_locked[0]",0);
        PlayerPrefs.SetInt("team_locked[0]",0);
        team_locked[0]=0;
        for (int i=1; i<RDLibrary.team_name.Length; i++) 
        {
            team_locked[i]=PlayerPrefs.GetInt("team_locked["+i+"]",1);
            // The value read from PlayerPrefs is replaced by 0 straight away, so every team ends
            // up unlocked, matching the specials and venues below.
            team_locked[i]=0;
        }
        for (int i=0; i<RDLibrary.special_name.Length; i++) 
        {
            special_locked[i]=PlayerPrefs.GetInt("special_locked["+i+"]",1);
            special_locked[i]=0; // UNLOCK ALL
        }
		// VENUES 
        for (int i=0; i<RDLibrary.venue_name.Length; i++) 
        {
            venue_locked[i]=PlayerPrefs.GetInt("venue_locked["+i+"]",1);
            venue_locked[i]=0; // UNLOCK ALL 
        }
		// SHOW UNLOCK IMAGES 
        for (int i=0; i<4; i++) 
        {
            if (venue_locked[i]==1)  venue_lock[i].enabled=true;  else venue_lock[i].enabled=false;
        }
        next_unlocked=PlayerPrefs.GetInt("next_unlocked",0);
        // Money is stored under the key "license" and defaults to 20000 on a fresh install. The
        // same text goes to the locker room, play and main displays.
        money=PlayerPrefs.GetInt("license",20000);
        locker_room_money.text="$"+money;
        play_money.text="$"+money;
        main_money.text="$"+money;
        // IAP 
        if (m_StoreController==null) InitializePurchasing();
        // ADS
        if (PlayerPrefs.GetInt("show_ads",1)==12)
        {
            show_ads=false;
            ui_noads.enabled=false;
        } 
        // While ads are shown, the bomb camera, command and jammer overlays are moved to fixed
        // screen fractions. For a 1000x800 screen the command text sits at (700,600).
        if (show_ads) 
        {
            ui_bomb_cam.transform.position=new Vector3(Screen.width*.01f,Screen.height*.7f,0); 
            ui_command.transform.position=new Vector3(Screen.width*.7f,Screen.height*.75f,0);
            ui_command_bg.transform.position=new Vector3(Screen.width*.7075f,Screen.height*.7475f,0);
            hj_player_img.transform.position=new Vector3(Screen.width*.24f,Screen.height*.68f,0);
            hj_player_name.transform.position=new Vector3(Screen.width*.24f,Screen.height*.75f,0);
            hj_player_name_bg.transform.position=new Vector3(Screen.width*.2425f,Screen.height*.7475f,0);
        }
        //TUTORIAL
        if (PlayerPrefs.GetInt("tutorial_shown",0)==1) 
        {
            tutorial_show=false;
            tutorial_item.enabled=false;
            tutorial_end.enabled=false;
            for (int i=0; i<6; i++) 
            {
                tutorial_img[i].enabled=false;
            }
        }
        else
        {
            tutorial_show=true;
            land_mine_random_hold=100;
            tutorial_item.enabled=true;
            tutorial_end.enabled=true;
            for (int i=0; i<6; i++) 
            {
                tutorial_img[i].enabled=true;
            }
            tutorial_do_show.enabled=false;
        }
        // Every team's first five players are marked as hired in PlayerPrefs on every start.
        for (int t=0; t<RDLibrary.team_name.Length; t++) 
        {
            for (int i=0; i<5; i++) 
            {
                PlayerPrefs.SetInt("player_hired["+t+"]["+i+"]",1);
            }
        }
        venue[0]=GameObject.Find("venue_0");
        venue[1]=GameObject.Find("venue_1");
        venue[2]=GameObject.Find("venue_2");
        venue[3]=GameObject.Find("venue_3");
        l_room=GameObject.Find("locker_room");
        // All four venues start hidden. ChangeState(2) then chooses what is shown.
        for (int i=0; i<4; i++) venue[i].SetActive(false);
        ChangeState(2);
    }
    
    /// <summary>
    /// Only does anything once scroller_built is set. It destroys each background, icon and lock
    /// GameObject, component and RectTransform. The loop runs to main_bgs.Length, so the other six
    /// arrays must be at least that long.
    /// </summary>
    private void DestroyScroller()
    {
        if (scroller_built) 
        {
            for (int i=0; i<main_bgs.Length; i++) 
            {
                Destroy(main_bgs_go[i]);
                Destroy(main_bgs[i]);
                Destroy(main_bgs_rt[i]);
                Destroy(main_icons_go[i]);
                Destroy(main_icons[i]);
                Destroy(main_icons_rt[i]);
                Destroy(main_locks_go[i]);
                Destroy(main_locks[i]);
                Destroy(main_locks_rt[i]);
            }
        }
    }
}
