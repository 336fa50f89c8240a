// RDLibrary: the game's data. Teams, players, venues, specials, the skaters' looks (textures,
// styles and the skater model's renderer/material indexes), body collider tables, the locker
// room's part rows and camera places, and the money reasons. Plain static data.
using UnityEngine;

/// <summary>
/// Static data read by index. Static field initialisers run in the order they are written, and
/// `ZoomMove` reads `part_y`, so `part_y` must stay above `locker_room_cam_zoom_move` or the
/// builder would meet a null array.
/// </summary>
public static class RDLibrary
{
	// ---- teams (11; team 0 is never locked) ----
	public static readonly string[] team_name = {
		"Rust Belt Rollers", "Harbor Hellcats", "Prairie Thunder", "Steel City Sirens", "Bayou Brawlers", "Mountain Mayhem",
		"Desert Vipers", "River Rats", "Northern Lights Derby", "Capital Crushers", "Coastal Chaos" };
	/// <summary>
	/// "Texture/team_0_icon" through "Texture/team_10_icon", one path per team in `team_name`
	/// order.
	/// </summary>
	public static readonly string[] team_icon = Numbered("Texture/team_", "_icon", 11);
	/// <summary>
	/// Indexed by team like `team_name`. Some entries hold the four-letter text "null", not a null
	/// reference.
	/// </summary>
	public static readonly string[] team_link = {
		"null", "http://www.harborhellcats.example", "http://www.prairiethunder.example", "null", "http://www.bayoubrawlers.example",
		"http://www.mountainmayhem.example", "null", "http://www.riverrats.example", "http://www.northernlightsderby.example", "null",
		"http://www.coastalchaos.example" };
	/// <summary>
	/// Team 0 costs 0, which matches its never being locked. The prices rise from 10000 for team 1
	/// to 30000 for team 10.
	/// </summary>
	public static readonly int[] team_game_cash_cost = { 0, 10000, 12000, 14000, 16000, 18000, 20000, 22000, 24000, 26000, 30000 };
	/// <summary>
	/// Prices kept as display text, one for each team.
	/// </summary>
	public static readonly string[] team_real_cash_cost = { "0.00", "0.99", "0.99", "0.99", "0.99", "1.99", "1.99", "1.99", "1.99", "2.99", "2.99" };
	// [team][4]: jersey prints and plain colours, indexed by jersey/helmet/pant/skate colour
	public static readonly string[][] team_texture_string = TeamTextures("_jersey_");
	/// <summary>
	/// Built by `TeamTextures`: for example, team 3, colour 2 gives "Texture/team_3_color_2".
	/// `PartIcon` uses these colour paths for helmet, jersey, undershirt, pants and sock colours,
	/// and uses the `_jersey_` set for skate colour.
	/// </summary>
	public static readonly string[][] team_texture_color_string = TeamTextures("_color_");
	/// <summary>
	/// The values select the row of the [uniform type] collider tables below, which have only rows
	/// 0 and 1.
	/// </summary>
	public static readonly int[] team_uniform_type = { 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0 };
	/// <summary>
	/// Indexed by team only, so every skater on a team gets the same style (`BuildSkater`). The
	/// values 0 to 3 are the `JERSEY_STYLE_*` constants.
	/// </summary>
	public static readonly int[] player_jersey_style = { 0, 1, 2, 3, 0, 1, 2, 3, 0, 1, 2 };

	// ---- players [team][7]: 0-4 start, 5 a cheap bench skater, 6 a star ----
	// height inches, weight pounds; cost in the locker room = (strength + stamina) * 120
	public static readonly string[][] player_img = PlayerImages();
	/// <summary>
	/// The player tables share the shape [team 0-10][skater 0-6]. `BuildSkater` reads them with
	/// `skater_index`, which for team 0 comes from PlayerPrefs, so a stored value outside 0-6 would
	/// index past a row.
	/// </summary>
	public static readonly string[][] player_name = {
		new string[] { "Bonnie Flynn", "Uma Lowe", "Rita Noble", "Nell James", "Kate Eaton", "Faye Stone", "Vera Irwin" },
		new string[] { "Lena Tate", "Rita Moss", "Iris Hale", "Tara Olsen", "Cora Owens", "Fern Flynn", "Jill Usher" },
		new string[] { "Nell Ellis", "Val Knox", "Ruth Mack", "Cass Carter", "Jill Drake", "Vera Rowe", "Rita Eaton" },
		new string[] { "Beth Dunn", "Lou Joyce", "Iris Stone", "Sage Flynn", "Edie Grant", "Nell Lane", "Dana Owens" },
		new string[] { "Jill Noble", "Faye Banks", "Uma James", "Lou Wade", "Cora Price", "Abby Lowe", "Edie Tate" },
		new string[] { "Sage Hart", "Tess Hart", "Edie Flynn", "Gwen Flynn", "Ruth Ford", "Abby Reed", "Elle Hale" },
		new string[] { "Bea Nash", "Nora Ames", "Bea Vance", "Beth Flynn", "Lou Todd", "Dot Moss", "Mia Ford" },
		new string[] { "Nell West", "Rita Todd", "Sage Pike", "Val Nash", "Alma James", "Beth Irwin", "Sue Boyd" },
		new string[] { "Bonnie Moss", "Sue Eaton", "Bonnie Knox", "Olive Gray", "Nell Cole", "Pearl Quinn", "Lou Ford" },
		new string[] { "Ruth Boyd", "Gwen Vance", "Mia Mack", "Fern West", "Pam Keller", "Sage Wade", "Gwen Pike" },
		new string[] { "Dot Vance", "Jill Price", "Fern Shaw", "Val Keller", "Greta Pike", "Bonnie Mack", "Opal Moss" },
	};
	public static readonly float[][] player_height = {
		new float[] { 63f, 71f, 64f, 72f, 65f, 73f, 61f },
		new float[] { 64f, 74f, 65f, 74f, 71f, 72f, 60f },
		new float[] { 71f, 60f, 62f, 63f, 73f, 70f, 60f },
		new float[] { 63f, 63f, 64f, 67f, 74f, 65f, 66f },
		new float[] { 71f, 66f, 69f, 67f, 65f, 62f, 71f },
		new float[] { 66f, 72f, 74f, 63f, 71f, 69f, 74f },
		new float[] { 67f, 66f, 72f, 74f, 64f, 70f, 72f },
		new float[] { 66f, 68f, 66f, 69f, 72f, 69f, 73f },
		new float[] { 73f, 64f, 74f, 72f, 60f, 70f, 67f },
		new float[] { 70f, 66f, 67f, 69f, 73f, 62f, 69f },
		new float[] { 64f, 65f, 74f, 71f, 65f, 70f, 69f },
	};
	public static readonly float[][] player_weight = {
		new float[] { 130f, 149f, 127f, 164f, 151f, 161f, 125f },
		new float[] { 159f, 161f, 161f, 149f, 160f, 164f, 141f },
		new float[] { 162f, 136f, 133f, 151f, 148f, 172f, 134f },
		new float[] { 125f, 136f, 148f, 161f, 155f, 160f, 132f },
		new float[] { 146f, 143f, 161f, 158f, 134f, 135f, 148f },
		new float[] { 163f, 165f, 163f, 149f, 173f, 169f, 154f },
		new float[] { 159f, 159f, 168f, 169f, 156f, 164f, 168f },
		new float[] { 162f, 169f, 160f, 156f, 158f, 157f, 161f },
		new float[] { 149f, 152f, 167f, 158f, 120f, 162f, 145f },
		new float[] { 159f, 161f, 152f, 154f, 169f, 132f, 155f },
		new float[] { 132f, 157f, 150f, 141f, 141f, 148f, 152f },
	};
	/// <summary>
	/// Column 6 is 160 for every team. With the star's stamina of 9, her locker room cost is (160 +
	/// 9) * 120 = 20280. Team 0's skater 0 costs (20 + 3) * 120 = 2760.
	/// </summary>
	public static readonly int[][] player_strength = {
		new int[] { 20, 33, 26, 29, 39, 26, 160 },
		new int[] { 25, 20, 38, 35, 30, 31, 160 },
		new int[] { 32, 39, 36, 26, 22, 35, 160 },
		new int[] { 28, 35, 37, 26, 26, 22, 160 },
		new int[] { 27, 29, 20, 32, 26, 20, 160 },
		new int[] { 39, 25, 24, 40, 40, 38, 160 },
		new int[] { 36, 31, 38, 37, 23, 38, 160 },
		new int[] { 21, 36, 25, 31, 38, 22, 160 },
		new int[] { 31, 31, 36, 26, 23, 35, 160 },
		new int[] { 29, 34, 29, 34, 20, 25, 160 },
		new int[] { 30, 32, 33, 23, 32, 25, 160 },
	};
	/// <summary>
	/// Column 6, the star, is 9 for every team. The other entries lie between 3 and 8.
	/// </summary>
	public static readonly int[][] player_stamina = {
		new int[] { 3, 8, 4, 6, 6, 4, 9 },
		new int[] { 8, 3, 4, 5, 4, 3, 9 },
		new int[] { 8, 3, 4, 4, 5, 8, 9 },
		new int[] { 4, 5, 8, 8, 4, 3, 9 },
		new int[] { 6, 4, 7, 5, 6, 8, 9 },
		new int[] { 4, 5, 8, 8, 5, 6, 9 },
		new int[] { 5, 8, 7, 8, 3, 4, 9 },
		new int[] { 4, 6, 6, 7, 3, 4, 9 },
		new int[] { 7, 8, 7, 4, 4, 6, 9 },
		new int[] { 7, 5, 4, 7, 5, 3, 9 },
		new int[] { 3, 5, 8, 6, 6, 3, 9 },
	};
	/// <summary>
	/// Fractions from .05 to .15.
	/// </summary>
	public static readonly float[][] player_endurance = {
		new float[] { .12f, .11f, .11f, .06f, .07f, .15f, .05f },
		new float[] { .06f, .09f, .06f, .09f, .06f, .15f, .11f },
		new float[] { .14f, .12f, .10f, .11f, .07f, .10f, .14f },
		new float[] { .07f, .07f, .13f, .05f, .11f, .12f, .07f },
		new float[] { .13f, .13f, .05f, .08f, .14f, .09f, .13f },
		new float[] { .13f, .14f, .06f, .05f, .13f, .07f, .14f },
		new float[] { .11f, .10f, .08f, .10f, .10f, .13f, .14f },
		new float[] { .15f, .13f, .13f, .09f, .15f, .11f, .14f },
		new float[] { .07f, .13f, .10f, .13f, .13f, .10f, .12f },
		new float[] { .07f, .05f, .08f, .09f, .15f, .12f, .05f },
		new float[] { .05f, .10f, .10f, .11f, .13f, .12f, .14f },
	};
	/// <summary>
	/// The values 0-3 are the `HAIR_STYLE_*` constants.
	/// </summary>
	public static readonly int[][] player_hair_style = {
		new int[] { 3, 0, 0, 0, 3, 1, 2 },
		new int[] { 1, 3, 2, 0, 0, 3, 0 },
		new int[] { 3, 0, 3, 1, 0, 3, 2 },
		new int[] { 0, 0, 1, 3, 0, 2, 2 },
		new int[] { 2, 2, 3, 3, 0, 2, 2 },
		new int[] { 1, 2, 2, 0, 1, 1, 0 },
		new int[] { 1, 3, 2, 3, 0, 0, 0 },
		new int[] { 3, 0, 0, 3, 1, 3, 0 },
		new int[] { 0, 1, 2, 1, 2, 1, 3 },
		new int[] { 3, 0, 2, 3, 3, 2, 3 },
		new int[] { 1, 2, 0, 1, 2, 0, 3 },
	};
	/// <summary>
	/// The values 0-7 index the 8 paths of `hair_string`.
	/// </summary>
	public static readonly int[][] player_hair_color = {
		new int[] { 2, 6, 0, 1, 2, 6, 3 },
		new int[] { 3, 7, 2, 0, 7, 1, 1 },
		new int[] { 7, 3, 7, 5, 7, 5, 4 },
		new int[] { 1, 7, 6, 5, 4, 6, 2 },
		new int[] { 2, 7, 1, 7, 4, 5, 3 },
		new int[] { 3, 3, 6, 3, 1, 2, 2 },
		new int[] { 5, 3, 4, 2, 3, 6, 1 },
		new int[] { 0, 7, 6, 4, 6, 4, 0 },
		new int[] { 5, 4, 4, 0, 1, 5, 4 },
		new int[] { 5, 4, 5, 5, 6, 0, 1 },
		new int[] { 1, 2, 6, 3, 4, 7, 3 },
	};
	/// <summary>
	/// The values 0-4 index the five-entry `skin_color`, `face` and `fishnet_skin_color` tables.
	/// </summary>
	public static readonly int[][] player_skin = {
		new int[] { 4, 3, 1, 1, 3, 3, 3 },
		new int[] { 3, 1, 3, 4, 4, 3, 0 },
		new int[] { 3, 0, 1, 1, 3, 0, 4 },
		new int[] { 3, 4, 1, 3, 4, 2, 3 },
		new int[] { 4, 1, 3, 1, 1, 1, 4 },
		new int[] { 4, 1, 0, 4, 3, 0, 3 },
		new int[] { 0, 4, 2, 3, 2, 4, 4 },
		new int[] { 0, 0, 3, 4, 3, 1, 4 },
		new int[] { 3, 1, 4, 0, 0, 2, 3 },
		new int[] { 4, 1, 2, 1, 1, 1, 4 },
		new int[] { 3, 3, 0, 1, 0, 0, 3 },
	};
	/// <summary>
	/// The values 0-6 are the `LEGS_STYLE_*` constants, which match the seven leg-style icons
	/// `PartIcon` allows.
	/// </summary>
	public static readonly int[][] player_leg_wear = {
		new int[] { 1, 1, 1, 4, 1, 4, 2 },
		new int[] { 4, 0, 2, 5, 2, 6, 0 },
		new int[] { 6, 3, 2, 1, 2, 6, 0 },
		new int[] { 0, 5, 0, 2, 6, 3, 1 },
		new int[] { 4, 3, 0, 2, 5, 4, 3 },
		new int[] { 1, 6, 3, 5, 0, 1, 0 },
		new int[] { 5, 1, 0, 1, 5, 3, 0 },
		new int[] { 2, 4, 3, 2, 0, 0, 3 },
		new int[] { 1, 1, 5, 0, 5, 3, 6 },
		new int[] { 0, 5, 0, 3, 5, 4, 4 },
		new int[] { 1, 3, 3, 5, 3, 2, 1 },
	};
	/// <summary>
	/// The values 0-3 index the four paths of `sock_string`. `BuildSkater` stores this value as
	/// `leg_sock_color`.
	/// </summary>
	public static readonly int[][] player_sock_type = {
		new int[] { 3, 0, 3, 1, 1, 0, 3 },
		new int[] { 0, 0, 1, 0, 0, 0, 0 },
		new int[] { 0, 3, 3, 1, 1, 0, 1 },
		new int[] { 2, 0, 3, 1, 2, 0, 3 },
		new int[] { 2, 0, 1, 3, 0, 3, 0 },
		new int[] { 1, 1, 3, 2, 0, 1, 0 },
		new int[] { 0, 0, 1, 1, 2, 1, 1 },
		new int[] { 2, 0, 2, 2, 2, 0, 3 },
		new int[] { 3, 3, 1, 2, 1, 1, 1 },
		new int[] { 3, 0, 2, 1, 2, 0, 2 },
		new int[] { 1, 0, 0, 3, 2, 0, 2 },
	};
	/// <summary>
	/// Most entries are 0. The others are 1 or 2.
	/// </summary>
	public static readonly int[][] player_weapon = {
		new int[] { 0, 0, 0, 0, 1, 0, 0 },
		new int[] { 0, 0, 0, 0, 0, 0, 0 },
		new int[] { 0, 0, 0, 1, 0, 0, 0 },
		new int[] { 0, 0, 0, 0, 0, 0, 2 },
		new int[] { 0, 0, 0, 0, 0, 0, 0 },
		new int[] { 0, 0, 2, 0, 0, 0, 0 },
		new int[] { 0, 0, 0, 0, 0, 0, 0 },
		new int[] { 0, 1, 0, 0, 0, 0, 0 },
		new int[] { 0, 0, 0, 0, 0, 2, 0 },
		new int[] { 0, 0, 0, 0, 0, 0, 0 },
		new int[] { 0, 0, 0, 0, 0, 0, 1 },
	};

	// ---- venues (4) ----
	public const int HELL = 3; // the venue whose building is the "rink"
	/// <summary>
	/// `HELL` (3) indexes the last entry.
	/// </summary>
	public static readonly string[] venue_name = { "Old Mill Banked Track", "Civic Center", "Riverside Arena", "Hell's Rink" };
	/// <summary>
	/// "Texture/venue_0" to "Texture/venue_3".
	/// </summary>
	public static readonly string[] venue_texture = Numbered("Texture/venue_", "", 4);
	/// <summary>
	/// Venue 0 is free, like team 0 and special 0.
	/// </summary>
	public static readonly int[] venue_game_cash_cost = { 0, 15000, 20000, 25000 };
	public static readonly string[] venue_real_cash_cost = { "0.00", "0.99", "1.99", "2.99" };
	/// <summary>
	/// Only venue 0 is banked. `ShowVenue` likewise swaps the track texture only for venue 0.
	/// </summary>
	public static readonly bool[] venue_banked = { true, false, false, false };
	/// <summary>
	/// Venue 0 has three textures, picked by `banked_track_texture` in `ShowVenue`. Every other
	/// venue has one.
	/// </summary>
	public static readonly string[][] venue_track_texture_string = {
		new string[] { "Texture/track_banked_0", "Texture/track_banked_1", "Texture/track_banked_2" },
		new string[] { "Texture/track_1" }, new string[] { "Texture/track_2" }, new string[] { "Texture/track_3" } };
	// track centred at the origin: straightaways along x from -2.8 to 2.8 (skatr.STRAIGHTAWAY_POS),
	// turns are half circles around (+-2.8, 0); lane distance is measured from that centre line
	public static readonly float[] venue_min_radius = { 2.2f, 2.2f, 2.2f, 2.2f };
	/// <summary>
	/// Skaters' lanes lie between 2.2 and 4.4 from the centre line. `BuildSkater` starts them at
	/// 2.6 or 3.2, and `BuildLevel` puts the referee inside at 1.8.
	/// </summary>
	public static readonly float[] venue_max_radius = { 4.4f, 4.4f, 4.4f, 4.4f };
	/// <summary>
	/// Equals the ±2.8 ends of the straightaways where the turns' half circles are centred.
	/// </summary>
	public static readonly float[] venue_straightaway_edge = { 2.8f, 2.8f, 2.8f, 2.8f };
	/// <summary>
	/// This table and the ones after it through `venue_start_vector_rotation_x` hold one value per
	/// venue, the same for all four.
	/// </summary>
	public static readonly float[] venue_min_speed = { 3f, 3f, 3f, 3f };
	public static readonly float[] venue_reset_distance = { 8f, 8f, 8f, 8f };
	public static readonly float[] venue_reset_y = { -2f, -2f, -2f, -2f };
	public static readonly float[] venue_min_skater_fix_rate = { 0.15f, 0.15f, 0.15f, 0.15f }; // radians added to a heading
	public static readonly float[] venue_max_skater_fix_rate = { 12f, 12f, 12f, 12f };        // degrees
	public static readonly float[] venue_steer_rate = { 0.5f, 0.5f, 0.5f, 0.5f };
	public static readonly float[] venue_start_zoom = { 3f, 3f, 3f, 3f };
	public static readonly float[] venue_camera_y_stop = { 0.5f, 0.5f, 0.5f, 0.5f };
	public static readonly float[] venue_start_vector_rotation_x = { 0f, 0f, 0f, 0f };

	// ---- specials (11, one for each of the skater's special parts; special 0 is never locked) ----
	public static readonly string[] special_name = {
		"pink tutu", "cat ears", "devil horns", "cape", "tiara", "mohawk", "eye patch", "wings", "tail", "halo", "bow" };
	/// <summary>
	/// "Texture/special_0" to "Texture/special_10", one per special.
	/// </summary>
	public static readonly string[] special_texture = Numbered("Texture/special_", "", 11);
	/// <summary>
	/// Special 0 costs 0, which matches its never being locked.
	/// </summary>
	public static readonly int[] special_game_cash_cost = { 0, 2000, 2000, 3000, 3000, 4000, 4000, 5000, 5000, 6000, 7000 };
	/// <summary>
	/// Display text prices, one per special.
	/// </summary>
	public static readonly string[] special_real_cash_cost = { "0.00", "0.99", "0.99", "0.99", "0.99", "0.99", "0.99", "0.99", "0.99", "1.99", "1.99" };

	// ---- looks ----
	public static readonly string[] skin_color = Numbered("Texture/skin_", "", 5);
	/// <summary>
	/// Like `skin_color`, five paths indexed by the 0-4 values of `player_skin`.
	/// </summary>
	public static readonly string[] face = Numbered("Texture/face_", "", 5);
	/// <summary>
	/// Five paths, matching `skin_color`'s indexing.
	/// </summary>
	public static readonly string[] fishnet_skin_color = Numbered("Texture/fishnet_skin_", "", 5);
	/// <summary>
	/// Eight paths for `player_hair_color`'s values 0-7.
	/// </summary>
	public static readonly string[] hair_string = Numbered("Texture/hair_", "", 8);
	/// <summary>
	/// Four paths for `player_sock_type`'s values 0-3. `PartIcon` shows them as the first four sock
	/// colour icons.
	/// </summary>
	public static readonly string[] sock_string = Numbered("Texture/sock_", "", 4);
	/// <summary>
	/// These values are the entries of `player_hair_style`. `PartIcon` shows icons for styles 0-3
	/// only.
	/// </summary>
	public const int HAIR_STYLE_PONY = 0, HAIR_STYLE_LONG = 1, HAIR_STYLE_PIG = 2, HAIR_STYLE_SHORT = 3;
	/// <summary>
	/// `player_jersey_style` uses these four values.
	/// </summary>
	public const int JERSEY_STYLE_SHIRT_SLEEVE = 0, JERSEY_STYLE_SHIRT_NO_SLEEVE = 1, JERSEY_STYLE_LONG_SLEEVE = 2, JERSEY_STYLE_LONG_NO_SLEEVE = 3;
	/// <summary>
	/// Pants style icons exist for styles 0 and 1 (`PartIcon`).
	/// </summary>
	public const int PANT_STYLE_LONG = 1;
	/// <summary>
	/// Seven values. `PartIcon` shows a leg style icon only for v &lt; 7.
	/// </summary>
	public const int LEGS_STYLE_BARE = 0, LEGS_STYLE_SOCKS = 1, LEGS_STYLE_STOCKING = 2, LEGS_STYLE_STOCKING_FULL = 3,
		LEGS_STYLE_FISHNET_FULL = 4, LEGS_STYLE_FISHNET_SOCKS = 5, LEGS_STYLE_FISHNET_STOCKING = 6;

	// ---- the skater model: SkinnedMeshRenderer indexes (skr_mr; 4-6 are the hair, 20 team 10's extra) ----
	public const int BODY = 40, JERSEY = 41, PANTS = 42, SKIRT = 43, SKATES = 44, PADS = 45, FACEPAINT = 46;
	/// <summary>
	/// Special i uses renderer 50 + i. The map has 11 entries, one per `special_name`.
	/// </summary>
	public static readonly int[] SPECIAL_MR_MAP = { 50, 51, 52, 53, 54, 55, 56, 57, 58, 59, 60 };
	// material indexes within those renderers
	public const int BODY_ARMS = 0, BODY_EYE = 1, BODY_FACE = 2, BODY_HELMET = 3, BODY_KNEE = 4, BODY_LOWER_THIGH = 5,
		BODY_SHIN = 6, BODY_SHOULDERS = 7, BODY_UPPER_THIGH = 8;
	/// <summary>
	/// The second group of material slot indexes, inside the jersey, pants and skates renderers.
	/// </summary>
	public const int JERSEY_JERSEY = 0, JERSEY_SKIN = 1, PANTS_PANTS = 0, SKATE_SKATES = 0;

	// ---- body colliders (11 capsules) [uniform type][part] ----
	// part numbers are transform indexes (skr_go) of bones that have a child; the capsule goes on
	// the parent of that bone's transform number uniform_collider_transform[part]
	public static readonly string[] uniform_collider_body_string = {
		"head", "torso", "upper_arm_l", "upper_arm_r", "forearm_l", "hips", "forearm_r", "thigh_l", "thigh_r", "shin_l", "shin_r" };
	/// <summary>
	/// The same odd transform numbers, 11 to 31, for both uniform types, one for each of the 11
	/// body parts in `uniform_collider_body_string` order.
	/// </summary>
	public static readonly int[][] uniform_collider_part_number = {
		new int[] { 11, 13, 15, 17, 19, 21, 23, 25, 27, 29, 31 },
		new int[] { 11, 13, 15, 17, 19, 21, 23, 25, 27, 29, 31 } };
	/// <summary>
	/// Every part uses transform number 1.
	/// </summary>
	public static readonly int[] uniform_collider_transform = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
	/// <summary>
	/// Type 0 centres every capsule at (0, 0.05, 0) and type 1 at (0, 0.06, 0).
	/// </summary>
	public static readonly Vector3[][] uniform_collider_body_center = {
		Centers(0f), Centers(0.01f) };
	/// <summary>
	/// In every cell the height below is at least twice this radius. For example, the type 0 head
	/// is 0.15 ≥ 2 × 0.07. A Unity capsule shorter than that becomes a sphere.
	/// </summary>
	public static readonly float[][] uniform_collider_body_radius = {
		new float[] { 0.07f, 0.08f, 0.04f, 0.04f, 0.04f, 0.07f, 0.04f, 0.06f, 0.06f, 0.05f, 0.05f },
		new float[] { 0.075f, 0.08f, 0.045f, 0.045f, 0.04f, 0.075f, 0.04f, 0.065f, 0.065f, 0.05f, 0.05f } };
	/// <summary>
	/// Type 1 mostly adds 0.01 to type 0's heights, to go with its slightly wider radii.
	/// </summary>
	public static readonly float[][] uniform_collider_body_height = {
		new float[] { 0.15f, 0.25f, 0.15f, 0.15f, 0.12f, 0.2f, 0.12f, 0.22f, 0.22f, 0.2f, 0.2f },
		new float[] { 0.16f, 0.25f, 0.16f, 0.16f, 0.13f, 0.21f, 0.13f, 0.23f, 0.23f, 0.21f, 0.21f } };
	/// <summary>
	/// The head, torso, thighs and shins use 1. The arms, forearms and hips use 0.
	/// </summary>
	public static readonly int[][] uniform_collider_body_axis = {
		new int[] { 1, 1, 0, 0, 0, 0, 0, 1, 1, 1, 1 },
		new int[] { 1, 1, 0, 0, 0, 0, 0, 1, 1, 1, 1 } };

	// ---- locker room: part panels (0 head, 1 jersey, 2 pants, 3 legs, 4 skates, 5 specials, 6 skater) ----
	public const int CHANGE_HELMET_COLOR = 1, CHANGE_HAIR_STYLE = 2, CHANGE_HAIR_COLOR = 3, CHANGE_JERSEY_STYLE = 4,
		CHANGE_JERSEY_COLOR = 5, CHANGE_UNDERSHIRT = 6, CHANGE_UNDERSHIRT_COLOR = 7, CHANGE_PANTS_STYLE = 8,
		CHANGE_PANTS_COLOR = 9, CHANGE_SOCKS_STYLE = 10, CHANGE_SOCKS_COLOR = 11, CHANGE_SKATE_COLOR = 12,
		CHANGE_SPECIAL = 13, CHANGE_SKATER = 14;
	/// <summary>
	/// One row per panel 0-6. The first column of `part_panel_rows` picks an entry within a row.
	/// For example, panel 0, entry 2 is `CHANGE_HAIR_COLOR`.
	/// </summary>
	public static readonly int[][] locker_room_part_change = {
		new int[] { CHANGE_HELMET_COLOR, CHANGE_HAIR_STYLE, CHANGE_HAIR_COLOR },
		new int[] { CHANGE_JERSEY_STYLE, CHANGE_JERSEY_COLOR, CHANGE_UNDERSHIRT, CHANGE_UNDERSHIRT_COLOR },
		new int[] { CHANGE_PANTS_STYLE, CHANGE_PANTS_COLOR },
		new int[] { CHANGE_SOCKS_STYLE, CHANGE_SOCKS_COLOR },
		new int[] { CHANGE_SKATE_COLOR },
		new int[] { CHANGE_SPECIAL },
		new int[] { CHANGE_SKATER } };

	// ---- locker room camera (orthographic; the girls stand at x = -2..2, z = 0, on y = 0) ----
	// natural_camera_* [state 0/1]: the resting place and how far the idle sway may drift
	public static readonly Vector3[] natural_camera_position = { new Vector3(0f, 0.8f, -6f), new Vector3(0f, 0.8f, -6f) };
	/// <summary>
	/// Both states hold the same values in this table and in the next four.
	/// </summary>
	public static readonly Vector3[] natural_camera_rotation = { new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f) };
	public static readonly float[] natural_camera_size = { 2f, 2f };
	public static readonly float[] natural_camera_delta_x = { 0.05f, 0.05f };
	public static readonly float[] natural_camera_delta_y = { 0.05f, 0.05f };
	public static readonly float[] natural_camera_delta_angle = { 2f, 2f };
	/// <summary>
	/// The same place as `natural_camera_position` in either state.
	/// </summary>
	public static readonly Vector3 locker_room_cam_default = new Vector3(0f, 0.8f, -6f);
	/// <summary>
	/// Equals `natural_camera_size` for both states.
	/// </summary>
	public const float locker_room_camera_size_default = 2f;
	// [girl 5][part 7]: zoomed onto girl g at x = g - 2, at the height of the part
	static readonly float[] part_y = { 0.9f, 0.7f, 0.5f, 0.35f, 0.2f, 0.6f, 0.5f };
	/// <summary>
	/// The head zooms in closer (0.6) than the other parts (1).
	/// </summary>
	static readonly float[] part_size = { 0.6f, 1f, 1f, 1f, 1f, 1f, 1f };
	/// <summary>
	/// Built by `ZoomMove`. For example, girl 0's head gives (-2, 0.9, -6), and girl 4's skates
	/// give (2, 0.2, -6).
	/// </summary>
	public static readonly Vector3[][] locker_room_cam_zoom_move = ZoomMove();
	/// <summary>
	/// All five rows are the same `part_size` array object, so a write through any row changes all
	/// five girls.
	/// </summary>
	public static readonly float[][] locker_room_camera_zoom_size = { part_size, part_size, part_size, part_size, part_size };

	// ---- money reasons (0 = none) ----
	public const int MONEY_ADD_FROM_WIN = 1, MONEY_REMOVE_FROM_BUY_PLAYER = 2, MONEY_REMOVE_FROM_BUY_SPECIAL = 3,
		MONEY_REMOVE_FROM_BUY_TEAM = 4, MONEY_REMOVE_FROM_BUY_VENUE = 5;

	// ---- builders ----
	static string[] Numbered(string pre, string post, int n)
	{
		// Returns n paths made of pre + i + post. For example, ("Texture/sock_", "", 4) gives
		// "Texture/sock_0" to "Texture/sock_3", and n = 0 gives an empty array.
		string[] s = new string[n];
		for (int i = 0; i < n; i++)
		{
			s[i] = pre + i + post;
		}
		return s;
	}
	/// <summary>
	/// 11 teams × 4 colours. `kind` is placed between the team number and the colour number.
	/// </summary>
	static string[][] TeamTextures(string kind)
	{
		string[][] s = new string[11][];
		for (int t = 0; t < 11; t++)
		{
			s[t] = Numbered("Texture/team_" + t + kind, "", 4);
		}
		return s;
	}
	/// <summary>
	/// 11 teams × 7 skaters, for example "Texture/player_3_6".
	/// </summary>
	static string[][] PlayerImages()
	{
		string[][] s = new string[11][];
		for (int t = 0; t < 11; t++)
		{
			s[t] = Numbered("Texture/player_" + t + "_", "", 7);
		}
		return s;
	}
	/// <summary>
	/// Eleven equal centres, one per body part, raised by d above 0.05.
	/// </summary>
	static Vector3[] Centers(float d)
	{
		Vector3[] c = new Vector3[11];
		for (int i = 0; i < 11; i++)
		{
			c[i] = new Vector3(0f, 0.05f + d, 0f);
		}
		return c;
	}
	/// <summary>
	/// Reads `part_y`, so it depends on the initialiser order noted on the class.
	/// </summary>
	static Vector3[][] ZoomMove()
	{
		Vector3[][] m = new Vector3[5][];
		for (int g = 0; g < 5; g++)
		{
			m[g] = new Vector3[7];
			for (int p = 0; p < 7; p++)
			{
				m[g][p] = new Vector3(g - 2f, part_y[p], -6f);
			}
		}
		return m;
	}
}
