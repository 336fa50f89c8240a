/*
 * Holds the state of the game component: UI references for each screen, season and unlock tables,
 * locker room, level, jam timing and bonus item fields, plus the constructor that sizes their
 * arrays and sets their starting values. Public fields are the ones a scene loader fills. The
 * player's Scene.FillPublicFields, for example, puts a blank element only into the null slots of
 * public arrays that already exist, so the sizes set here decide how many UI elements get made.
 * Several tables set here run in parallel and line up with the int constants declared below, such
 * as the tutorial indices and the unlock kinds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using GoogleMobileAds.Api;

// The fields and constants of `game` that no other part declares, and the constructor
// that gives the members their first values (a new game: main menu, home team 0, no jam running;
// a member it leaves out starts at 0, false or null).
// Public UI elements are filled by the scene; everything else is found, created or computed by the code.
public partial class game : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Runs when the component is created, so in the player's Scene.Load it runs inside
	/// root.AddComponent&lt;game&gt;() and before FillPublicFields. A public array left null here
	/// would be skipped by that fill, while a single public UI field left null gets a blank object.
	/// </summary>
	public game()
	{
		//Members declared in game.PlayRules.cs
		team_index = new int[] { 0, 1 };
		down = new AudioClip[4];
		ui_team = new RawImage[2];
		ui_score = new Text[2];
		ui_score_bg = new Text[2];
		// Only the outer arrays of balls and skater are made, with two slots as team_index has two
		// entries; their inner arrays stay null until other code assigns them, so reading
		// balls[t][i] before then throws a NullReferenceException.
		balls = new GameObject[2][];
		skater = new skatr[2][];
		add_money_increment = 20;
		remove_money_increment = 20;
		score = new int[2];
		// Two rows of five flags; the row length 5 equals the starting value of skaters set under
		// Match and jam.
		scored = new bool[][] { new bool[5], new bool[5] };
		TUTORIAL_POINT = 1;
		TUTORIAL_OFFENSE = 2;
		tutorial_shown = new bool[7];
		// Row k holds the messages for tutorial index k: row 0 (TUTORIAL_STEER) is the steering
		// help, row 4 (TUTORIAL_GRENADE) has three lines, and row 6 (TUTORIAL_FINAL) has a single
		// line, so it has no index 1.
		tutorial_string = new string[][]
		{
			new string[] { "touch and hold the right half of the screen to steer", "hold right of center to steer left, the far right edge to steer right" },
			new string[] { "nice, you scored a point!", "pass a skater of the other team to score a point" },
			new string[] { "skaters in your way get hit", "tap the bottom left buttons to throw a hip or a shoulder" },
			new string[] { "you picked up a whip", "tap the left button above the shoulder buttons to whip ahead" },
			new string[] { "you picked up a grenade", "tap the left button above the shoulder buttons to throw it", "stay clear of the blast" },
			new string[] { "you armed a land mine", "the next skater to touch it sets it off" },
			new string[] { "you're ready to jam!" }
		};
		kill_count = new int[2];

		//Play UI
		win_icon = new RawImage[2];
		// win_icon_rt is private, so unlike the public win_icon the scene fill leaves its two
		// slots null; the same holds for ui_bonus_texture below.
		win_icon_rt = new RectTransform[2];
		ui_total = new Text[2];
		ui_total_bg = new Text[2];
		ui_bonus_texture = new Texture[2];
		tutorial_img = new RawImage[6];

		//End of jam
		endofjam_score = new Text[2];
		endofjam_team_icon = new RawImage[2];

		//Main menu
		new_game_team_1 = 1;
		// With new_game_team_0 left at 0 and new_game_team_1 set to 1 just above, the new-game
		// choice starts as two different teams, and team_selected_ok starts true.
		team_selected_ok = true;
		venue_lock = new RawImage[4];
		stars_0 = new RawImage[10];
		stars_1 = new RawImage[10];
		stars_2 = new RawImage[10];
		stars_3 = new RawImage[10];
		// Only the outer array of four rows is made and its rows stay null here; stars_0 to
		// stars_3 are four public arrays of ten images, the same count as these rows.
		stars = new RawImage[4][];
		// Seven names for quality indices 0 to 6: qualityLevel 6 is the index of "auto", and
		// quality_last 5 is the index of "ultra".
		quality_name = new string[] { "very low", "low", "medium", "high", "very high", "ultra", "auto" };
		qualityLevel = 6;
		quality_last = 5;
		menu_object_animate_start = true;

		//Season
		schedule_team = new RawImage[8];
		schedule_team_name = new Text[8];
		schedule_team_result = new Text[8];
		standings_team = new RawImage[8];
		standings_result = new Text[8];
		playoff_round_0 = new RawImage[4];
		playoff_round_1 = new RawImage[2];
		season_team_indeces = new int[8];
		season_schedule_teams = new int[8];
		season_standings_won = new int[8];
		season_standings_lost = new int[8];
		season_standings_wlpct = new float[8];
		season_standings_team = new int[8];
		season_pairings = new int[][] { new int[2], new int[2], new int[2] };
		playoff_round_0_teams = new int[4];
		playoff_round_1_teams = new int[2];
		standing_holder = new List<int>();

		//Unlocking
		team_locked = new int[11];
		special_locked = new int[11];
		venue_locked = new int[4];
		// unlock_order_type and unlock_order_number are parallel tables of 23 entries that line up
		// by index. Entry 0 is (UNLOCK_TEAM, 1), entry 4 is (UNLOCK_VENUE, 1), entry 11 is
		// (UNLOCK_VENUE, 2) and entry 18 is (UNLOCK_VENUE, 3). Teams and specials run 1 to 10 and
		// venues 1 to 3, which fits team_locked and special_locked (11 slots each) and
		// venue_locked (4 slots). Adding or removing an entry in one table needs the matching
		// change in the other.
		unlock_order_type = new int[] { UNLOCK_TEAM, UNLOCK_SPECIAL, UNLOCK_TEAM, UNLOCK_SPECIAL, UNLOCK_VENUE, UNLOCK_TEAM, UNLOCK_SPECIAL, UNLOCK_TEAM, UNLOCK_SPECIAL, UNLOCK_TEAM, UNLOCK_SPECIAL, UNLOCK_VENUE,
			UNLOCK_TEAM, UNLOCK_SPECIAL, UNLOCK_TEAM, UNLOCK_SPECIAL, UNLOCK_TEAM, UNLOCK_SPECIAL, UNLOCK_VENUE, UNLOCK_TEAM, UNLOCK_SPECIAL, UNLOCK_TEAM, UNLOCK_SPECIAL };
		unlock_order_number = new int[] { 1, 1, 2, 2, 1, 3, 3, 4, 4, 5, 5, 2,
			6, 6, 7, 7, 8, 8, 3, 9, 9, 10, 10 };
		show_ads = true;

		//Locker room
		locker_room_girl = new GameObject[5];
		locker_room_girl_skatr = new skatr[5];
		locker_room_skater_current = new int[5];
		locker_room_girl_mass_bonus = new int[5];
		// Five positions one unit apart along x, from -2 to 2, the same count as the other locker
		// room arrays of five.
		locker_room_girl_vector = new Vector3[] { new Vector3(-2f, 0f, 0f), new Vector3(-1f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), new Vector3(2f, 0f, 0f) };
		// Starts at 1, the value of CAMERA_PERSP.
		natural_camera_state = 1;
		team_jersey = new int[2];

		//Level
		venue = new GameObject[4];

		//Match and jam
		total_jams = 5;
		// jam starts at 1, not 0, with total_jams set to 5 just above.
		jam = 1;
		skaters = 5;
		timer = JAM_LENGTH;
		// min is assigned JAM_LENGTH / 60 without a cast, so JAM_LENGTH is of an integer type and
		// the division truncates. A length of 150 would give min 2, and the remaining 30 seconds
		// would not be counted in min.
		min = JAM_LENGTH / 60;
		time_speed = 1f;
		round_over = true;
		jam_start_timer = 5f;
		zoom = 1f;
		screen_crack_timer = 2.5f;

		//Bonus items
		bonus_vector = new Vector3[] { new Vector3(-0.1f, 0.5f, -2.1f), new Vector3(0.1f, 0.5f, -2.1f), new Vector3(-0.1f, 0.5f, 2.1f), new Vector3(0.1f, 0.5f, 2.1f) };
		whip_used = true;
		grenade_used = true;
		grenade_randomizer = 600;
		land_mine_random_hold = 1000;
		land_mine_texture = new Texture[2];
		tutorial_auto_steer_timer = 3f;
	}

	//Constants
	private const int TUTORIAL_STEER = 0;
	/// <summary>
	/// Tutorial indices, together with TUTORIAL_POINT (1) and TUTORIAL_OFFENSE (2) set in the
	/// constructor; the seven values 0 to 6 match the seven rows of tutorial_string and the seven
	/// flags of tutorial_shown.
	/// </summary>
	private const int TUTORIAL_WHIP = 3;
	private const int TUTORIAL_GRENADE = 4;
	private const int TUTORIAL_LANDMINE = 5;
	private const int TUTORIAL_FINAL = 6;
	private const int CAMERA_PERSP = 1;
	/// <summary>
	/// Values for main_mode, one for each main menu screen: the plain menu, team choice, venue
	/// choice, season team choice, season, and playoff.
	/// </summary>
	private const int MAIN_MODE_MENU = 0;
	private const int MAIN_MODE_TEAM = 1;
	private const int MAIN_MODE_VENUE = 2;
	private const int MAIN_MODE_SEASON_TEAM_SELECT = 3;
	private const int MAIN_MODE_SEASON = 4;
	private const int MAIN_MODE_PLAYOFF = 5;
	private const int MENU_OBJECT_LOCKER_ROOM_UNLOCK = 0;
	private const int MENU_OBJECT_MAIN_UNLOCK = 1;
	private const int MENU_OBJECT_PART_PANEL = 2;
	private const int MENU_OBJECT_UNLOCK_NOADS = 3;
	private const int MENU_OBJECT_ENDOFJAM = 4;
	/// <summary>
	/// Kinds of unlock; UNLOCK_TEAM, UNLOCK_SPECIAL and UNLOCK_VENUE are the values stored in
	/// unlock_order_type.
	/// </summary>
	private const int UNLOCK_TEAM = 0;
	private const int UNLOCK_SPECIAL = 1;
	private const int UNLOCK_VENUE = 2;
	private const int UNLOCK_ATM = 3;
	private const int ACTION_CLOSE = 0;
	private const int ACTION_OPEN = 1;
	private const int GAME_CASH = 0;
	private const int REAL_CASH = 1;
	private const int MAIN_UNLOCK_PANEL_TEAM = 0;
	private const int MAIN_UNLOCK_PANEL_VENUE = 1;
	private const int LOCKER_ROOM_TEAM_SELECTED_TRUE = 1;
	private const int SCROLLER_TYPE_MAIN = 0;
	private const int SCROLLER_TYPE_LOCKER_ROOM = 1;

	//Screen
	private int SCREEN_WIDTH;
	private int SCREEN_HEIGHT;
	private float screen_w_mult;
	private float screen_h_mult;

	//Audio
	private AudioClip whistle;
	private AudioClip cheering;
	private AudioClip sad_crowd;
	private AudioClip countlife;
	private AudioClip removelife;
	private AudioClip match_win;
	private AudioClip click;
	private AudioClip menu_open;
	private AudioClip star_explosion_audio;
	private AudioClip celebration;

	//UI objects found in the scene
	private GameObject ui_play_go;
	private GameObject ui_endofjam_go;
	private GameObject ui_main_go;
	private GameObject ui_locker_room_go;
	public GameObject UI_main;
	public GameObject UI_locker_room;

	//Play UI
	public Text time;
	public Text time_bg;
	public RawImage wind;
	private RectTransform wind_rt;
	public RawImage health;
	private RectTransform health_rt;
	public RawImage ui_bonus;
	private Texture[] ui_bonus_texture;
	public RawImage ui_bomb_cam;
	public RawImage ui_noads;
	public Text play_money;
	public Text[] ui_total;
	public Text[] ui_total_bg;
	public RawImage[] win_icon;
	private RectTransform[] win_icon_rt;
	public RawImage ui_l;
	public RawImage ui_l_bg;
	public RawImage ui_r;
	public RawImage ui_r_bg;
	public RawImage ui_stop;
	public RawImage ui_stop_bg;
	public RawImage ui_arm;
	public RawImage ui_arm_bg;
	public RawImage ui_hip;
	public RawImage ui_hip_bg;
	private Transform ui_bomb_cam_pre_ad_position;
	private Transform ui_command_pre_ad_position;
	private Transform hj_player_img_pre_ad_position;
	private Transform hj_player_name_pre_ad_position;
	private Vector2 screen_crack_pos;
	private float screen_crack_timer;

	//Tutorial
	public RawImage[] tutorial_img;
	public RawImage tutorial_item;
	public RawImage tutorial_end;
	public RawImage tutorial_do_show;
	private bool tutorial_touch;
	private float tutorial_auto_steer_timer;

	//End of jam
	private GameObject endofjam_bg_go;
	public Text[] endofjam_score;
	public RawImage[] endofjam_team_icon;
	public Text endofjam_jam;
	public Text endofjam_jam_title;
	public Text endofjam_go;
	public Text endofjam_back;
	public RawImage endofjam_noads_back;
	public RawImage endofjam_unlock;
	public RawImage endofjam_unlock_bg;
	public RawImage endofjam_unlock_img;
	private bool do_endofjam_count;
	private float do_endofjam_count_wait;
	private GameObject ad_unlock_panel;
	private bool ad_unlock_panel_opened;

	//Menu object animation
	private GameObject menu_object;
	private int menu_object_type;
	private bool menu_object_animate;
	private bool menu_object_animate_start;
	private bool menu_object_animate_play_sound;
	private bool menu_object_grow;
	private bool menu_object_open;
	private float menu_object_target;
	private float menu_object_animate_current;

	//Main menu
	private int main_mode;
	private GameObject main_panel_go;
	private GameObject continue_panel_go;
	private GameObject main_panel_select_team_go;
	private GameObject main_panel_select_venue_go;
	private GameObject main_season_panel_go;
	private GameObject main_season_select_panel_go;
	private GameObject main_schedule_panel_go;
	private GameObject main_standings_panel_go;
	private GameObject main_playoff_panel_go;
	public Text main_money;
	public RawImage main_back;
	public Text main_panel_continue;
	public Text main_panel_new;
	public Text main_panel_season;
	public RawImage main_panel_select_team_0;
	public RawImage main_panel_select_team_0_lock;
	public RawImage main_panel_select_team_1;
	public Text main_panel_select_team_ok;
	public RawImage main_team_0_www;
	public RawImage main_team_1_www;
	public RawImage main_season_select_team;
	public RawImage main_season_select_team_lock;
	public Text main_season_select_ok;
	public RawImage continue_panel_team_0;
	public RawImage continue_panel_team_1;
	public RawImage continue_panel_venue;
	public Text continue_panel_venue_name;
	public Text continue_panel_jam;
	public Text continue_panel_home_score;
	public Text continue_panel_away_score;
	public Text ui_quality;
	public Text on_screen_info;
	public RawImage[] venue_lock;
	public RawImage[] stars_0;
	public RawImage[] stars_1;
	public RawImage[] stars_2;
	public RawImage[] stars_3;
	private RawImage[][] stars;
	private string[] quality_name;
	private int qualityLevel;
	private int quality_last;
	private int new_game_team_0;
	private int new_game_team_1;
	private int new_game_venue;
	private bool team_selected_ok;
	private int continue_team_0;
	private int continue_team_1;
	private int continue_venue;
	private bool show_main_continue;
	private bool double_touch_fix;
	private GameObject main_light_go;
	private Light main_light;

	//Main unlock panel
	private GameObject main_unlock_panel;
	private RectTransform main_unlock_panel_rt;
	private bool main_unlock_panel_open;
	private int main_unlock_panel_reason;
	public RawImage main_unlock_item;
	public Text main_unlock_item_text;
	public RawImage main_game_cash;
	public Text main_game_cash_amount;
	public RawImage main_game_cash_button;
	public Text main_game_cash_button_text;
	public RawImage main_real_cash;
	public Text main_real_cash_amount;
	public RawImage main_real_cash_button;
	public Text main_real_cash_button_text;
	private int get_venue;
	private bool unlocked_from_play;
	private bool check_for_unlocked;

	//Stars
	private bool check_for_add_star;
	private bool run_stars;
	private float run_stars_timer;
	private float celebration_timer;
	private bool run_star_explosion;
	private int destroyed_stars;
	private GameObject[] star_explosion_go;
	private RawImage[] star_explosion;
	private Vector3[] star_explosion_pos;
	private Vector3[] star_explosion_vel;
	private Vector3[] star_explosion_rot;

	//Season
	public RawImage[] schedule_team;
	public Text[] schedule_team_name;
	public Text[] schedule_team_result;
	public RawImage[] standings_team;
	public Text[] standings_result;
	public RawImage next_match_team_0;
	public RawImage next_match_team_1;
	public RawImage next_match_vs;
	public RawImage next_match_player;
	public RawImage next_match_cpu;
	public Text season_over_message;
	public Text season_over_playoff_message;
	public RawImage[] playoff_round_0;
	public RawImage[] playoff_round_1;
	public RawImage playoff_winner;
	private int season_team;
	private int[] season_team_indeces;
	private int[] season_schedule_teams;
	private int[] season_standings_won;
	private int[] season_standings_lost;
	private float[] season_standings_wlpct;
	private int[] season_standings_team;
	private int[][] season_pairings;
	private List<int> standing_holder;
	private int season_next_match;
	private bool season_match;
	private bool season_over;
	private bool season_won;
	private bool season_playoff;
	private bool show_continue_season;
	private int playoff_round;
	/// <summary>
	/// The playoff bracket shrinks from four teams to two to the single playoff_round_2_team,
	/// halving each round, as do the playoff_round_0 and playoff_round_1 images.
	/// </summary>
	private int[] playoff_round_0_teams;
	private int[] playoff_round_1_teams;
	private int playoff_round_2_team;
	private int playoff_opponent;

	//Unlocking and money
	private int[] team_locked;
	private int[] special_locked;
	private int[] venue_locked;
	private int[] unlock_order_type;
	private int[] unlock_order_number;
	private int next_unlocked;
	private int unlock_panel_open_reason;
	private int money;
	private int add_money_reason;
	private int remove_money_reason;
	private bool touch_buy;

	//Store and ads
	private IStoreController m_StoreController;
	private IExtensionProvider m_StoreExtensionProvider;
	private InterstitialAd interstitial;
	private AdRequest request;
	private bool show_ads;
	private int go_show_interstitial;

	//Locker room
	private GameObject l_room;
	private GameObject locker_room_cam_go;
	private Camera locker_room_camera;
	private GameObject locker_room_player_go;
	private GameObject locker_room_selector_round;
	private GameObject[] locker_room_girl;
	private skatr[] locker_room_girl_skatr;
	private int[] locker_room_skater_current;
	private int[] locker_room_girl_mass_bonus;
	private Vector3[] locker_room_girl_vector;
	private int locker_room_girl_selected;
	private int locker_room_girl_part_selected;
	private int locker_room_skater_next;
	private int locker_room_team;
	private int locker_room_team_select;
	private int touched_locker_room_girl;
	private bool in_locker_room_to_sub;
	private bool mod_mode;
	private bool did_a_rotation;
	private bool did_slide;
	private float tch_x_started;
	private float tch_x_current;
	private int part_column;
	private int[] team_jersey;
	private Ray ray;
	private RaycastHit ray_hit;
	private bool ray_touched;
	public RawImage face;
	public Text height;
	public Text weight;
	public Text locker_room_money;
	public RawImage locker_room_team_icon;
	public RawImage locker_room_opponent;
	public RawImage locker_room_modify;
	public RawImage locker_room_restore;
	public Text locker_room_unlocked;

	//Locker room camera
	private bool run_camera_move;
	private Vector3 locker_room_camera_target_position;
	private float locker_room_camera_target_size;
	private Vector3 move_amount;
	private int natural_camera_state;
	private Vector3 locker_room_cam_dynamic_pos;
	private Vector3 locker_room_cam_dynamic_rot;
	private Vector3 locker_room_cam_dynamic_total;
	private Vector3 locker_room_cam_dynamic_amt;
	private float locker_room_cam_dynamic_rotation_total;
	private float locker_room_cam_dynamic_rotation_amount;

	//Locker room unlock panel
	private GameObject locker_room_unlock_panel;
	private bool locker_room_unlock_panel_open;
	public RawImage locker_room_unlock_item;
	public Text locker_room_unlock_item_text;
	public RawImage locker_room_game_cash;
	public Text locker_room_game_cash_amount;
	public RawImage locker_room_game_cash_button;
	public Text locker_room_game_cash_button_text;
	public Text locker_room_real_cash_amount;

	//Part panel (built by CreatePartPanels)
	private GameObject part_panel_go;
	private RawImage part_panel;
	private RectTransform part_panel_rt;
	private RawImage[][] p_ic;
	private RawImage[] p_lock;
	private Text p_name;
	private Text p_height;
	private Text p_weight;
	private Text p_cost;
	private Text p_hire;
	private GameObject p_hire_go;
	private int p_unlock_type;

	//Scroller (no code builds it)
	private RawImage[] main_bgs;
	private GameObject[] main_bgs_go;
	private RectTransform[] main_bgs_rt;
	private RawImage[] main_icons;
	private GameObject[] main_icons_go;
	private RectTransform[] main_icons_rt;
	private RawImage[] main_locks;
	private GameObject[] main_locks_go;
	private RectTransform[] main_locks_rt;
	private int[] main_icon_arranged;
	private float main_icon_loc_x;
	private bool scroller_built;
	private int scroller_type;
	private float scroller;
	private float scroller_mult;
	private float scroller_icon_offset;
	private float scroller_flick;
	private float scrolled_amount;
	private float size_factor;
	private int pos_check;
	private int last_scroller_team_forward;
	private int main_screen_team;
	private bool scroller_down;
	private bool do_scroll;
	private bool scroll_dir;

	//Level
	private GameObject[] venue;
	private int venue_index;
	private int banked_track_texture;
	private bool go_build_level;
	private GameObject camera;
	private Camera cam;
	private GameObject bomb_cam_go;
	private Camera bomb_cam;
	private Vector3 camera_shake_pos;
	private float start_camera_angle;
	private Vector3 start_camera_pos;
	private bool follow;
	private float zoom;

	//Match and jam
	private int skaters;
	private int my_team;
	private int my_number;
	private int total_jams;
	private int jam;
	private int home_score;
	private int away_score;
	private int winning_team;
	private int prize;
	private bool match_over;
	private bool round_over;
	private bool round_started;
	private bool run;
	private bool collisions_started;
	private bool touch_slower;
	/// <summary>
	/// timer is a float while min and sec are ints; the constructor seeds timer and min from
	/// JAM_LENGTH but leaves sec at 0.
	/// </summary>
	private float timer;
	private float f_min;
	private float f_sec;
	private int min;
	private int sec;
	private float time_speed;
	private float jam_start_timer;
	private float wait_for_start;
	private float jam_started_thrust_timer;
	private float jam_started_thrust_speed;
	private int jam_started_thrust_next;
	private Vector3 jammer_fix;

	//Frame rate and quality
	private float time_count;
	private int fps;
	private int slow_count;
	private int fast_count;

	//Bonus items
	private Vector3[] bonus_vector;
	private GameObject whip_go;
	private Rigidbody whip_rb;
	private BoxCollider whip_bc;
	private bool whip_on_board;
	private bool whip_used;
	private float whip_reset_timer;
	private GameObject grenade_go;
	private Rigidbody grenade_rb;
	private BoxCollider grenade_bc;
	private bool grenade_on_board;
	private bool grenade_used;
	private int grenade_randomizer;
	private float grenade_reset_timer;
	private float grenade_timer;
	private int grenade_thrown_by;
	private Vector3 grenade_throw_dir;
	private bool do_grenade;
	private bool throw_grenade;
	private GameObject land_mine_go;
	private Rigidbody land_mine_rb;
	private BoxCollider land_mine_bc;
	private MeshRenderer land_mine_mr;
	private Texture[] land_mine_texture;
	private bool land_mine_on_board;
	private bool land_mine_armed;
	private int land_mine_random_hold;
	private float land_mine_reset_timer;
}
