/*
 * Builds the locker room's part panel at run time as RawImage and Text children of
 * `part_panel_go`, and fills it with the icons for the chosen part from RDLibrary's tables. It
 * also swaps in or hires substitutes by writing PlayerPrefs, and answers a failed store purchase
 * by putting back the panels it hid. `CreatePartPanels` must run before `ChangePartPanels` or
 * `SetPartPanel`, because both read the `p_ic`, `p_lock` and text fields it creates.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

// the locker room's part panel, substitutes and hiring
public partial class game : MonoBehaviour, IStoreListener {

	// for each part, its rows of icons: the row of locker_room_part_change it changes, the first column's value, and the height on the screen
	private static readonly float[][][] part_panel_rows = {
		new float[][] { new float[] { 0, 0, .865f }, new float[] { 1, 0, .675f }, new float[] { 2, 0, .56f }, new float[] { 2, 4, .465f } },
		new float[][] { new float[] { 0, 0, .865f }, new float[] { 1, 0, .75f } },
		new float[][] { new float[] { 0, 0, .865f }, new float[] { 1, 0, .75f } },
		new float[][] { new float[] { 0, 0, .865f }, new float[] { 0, 4, .785f }, new float[] { 1, 0, .595f }, new float[] { 1, 4, .49f } },
		new float[][] { new float[] { 0, 0, .865f } },
		new float[][] { new float[] { 0, 0, .865f }, new float[] { 0, 4, .785f }, new float[] { 0, 8, .70f } },
		new float[][] { }
	};

	/// <summary>
	/// Each panel below 6 has 4 icons per row. For example, panel 3, row {1, 4, .49} uses
	/// `locker_room_part_change[3][1]` (sock colour) with values 4-7, which `PartIcon` maps to team
	/// colours 0-3. Panel 6 has one icon.
	/// </summary>
	private void CreatePartPanels() {
		p_ic = new RawImage[7][];
		for (int p = 0; p < 7; p++) {
			if (p < 6) {
				p_ic[p] = new RawImage[part_panel_rows[p].Length * 4];
			} else {
				p_ic[p] = new RawImage[1];
			}
			for (int i = 0; i < p_ic[p].Length; i++) {
				p_ic[p][i] = PartPanelImage("p_ic[" + p + "][" + i + "]");
				if (p < 6) {
					// The column gives x. For example, column 3 sits at .785 + .165 = .95 of the
					// screen width, and the row's third value gives y.
					p_ic[p][i].transform.position = new Vector3(Screen.width * (.785f + .055f * (i % 4)), Screen.height * part_panel_rows[p][i / 4][2], 0);
				} else {
					p_ic[p][i].transform.position = new Vector3(Screen.width * .87f, Screen.height * .72f, 0);
				}
			}
		}
		// One lock per special, each placed over the matching icon of panel 5. Panel 5's 3 rows
		// give 12 icons, enough for 11 specials.
		p_lock = new RawImage[RDLibrary.special_name.Length];
		for (int i = 0; i < p_lock.Length; i++) {
			p_lock[i] = PartPanelImage("p_lock[" + i + "]");
			p_lock[i].texture = Resources.Load("Texture/lock") as Texture;
			p_lock[i].transform.position = p_ic[5][i].transform.position;
		}
		p_name = PartPanelText("p_name", .55f);
		p_height = PartPanelText("p_height", .5f);
		p_weight = PartPanelText("p_weight", .45f);
		p_cost = PartPanelText("p_cost", .25f);
		p_hire = PartPanelText("p_hire", .365f);
		p_hire_go = p_hire.gameObject;
		part_panel_go.SetActive(false);
	}

	private RawImage PartPanelImage(string n) {
		GameObject go = new GameObject(n);
		go.transform.SetParent(part_panel_go.transform);
		return go.AddComponent<RawImage>();
	}

	private Text PartPanelText(string n, float y) {
		GameObject go = new GameObject(n);
		go.transform.SetParent(part_panel_go.transform);
		go.transform.position = new Vector3(Screen.width * .87f, Screen.height * y, 0);
		return go.AddComponent<Text>();
	}

	/// <summary>
	/// Passing 1 opens the part panel and hides the other locker room panels. Any other value
	/// closes it and shows them.
	/// </summary>
	private void SetPartPanel(int s) {
		part_panel_go.SetActive(s == 1);
		ShowLockerRoomPanels(s != 1);
		if (s == 1) {
			menu_object_type = MENU_OBJECT_PART_PANEL;
			menu_object_animate_play_sound = true;
			menu_object_target = 1f;
			menu_object_open = true;
			menu_object_animate = true;
			menu_object = part_panel_go;
		}
	}

	/// <summary>
	/// Disables every icon first, then enables only those that `PartIcon` gives a texture for.
	/// Locks show only on panel 5, over specials whose `special_locked` entry is 1.
	/// </summary>
	private void ChangePartPanels(int part) {
		for (int p = 0; p < 7; p++) {
			for (int i = 0; i < p_ic[p].Length; i++) {
				p_ic[p][i].enabled = false;
			}
		}
		for (int i = 0; i < p_lock.Length; i++) {
			p_lock[i].enabled = part == 5 && special_locked[i] == 1;
		}
		for (int r = 0; r < part_panel_rows[part].Length; r++) {
			int x = RDLibrary.locker_room_part_change[part][(int)part_panel_rows[part][r][0]];
			for (int c = 0; c < 4; c++) {
				string tex = PartIcon(x, (int)part_panel_rows[part][r][1] + c);
				if (tex != null) {
					p_ic[part][r * 4 + c].texture = Resources.Load(tex) as Texture;
					p_ic[part][r * 4 + c].enabled = true;
				}
			}
		}
		p_name.enabled = part == 6;
		p_height.enabled = part == 6;
		p_weight.enabled = part == 6;
		p_cost.enabled = part == 6;
		p_hire_go.SetActive(part == 6);
		if (part == 6) {
			p_ic[6][0].enabled = true;
			SetLockerRoomTeam();
			SetSkaterPanel(team_index[0], locker_room_skater_next);
		}
	}

	// the picture of what a touch on an icon changes to, or null where there is none
	private string PartIcon(int x, int v) {
		string[] team = RDLibrary.team_texture_color_string[team_index[0]];
		string[] icons = new string[0];
		if (x == RDLibrary.CHANGE_HELMET_COLOR || x == RDLibrary.CHANGE_JERSEY_COLOR || x == RDLibrary.CHANGE_UNDERSHIRT_COLOR || x == RDLibrary.CHANGE_PANTS_COLOR) {
			icons = team;
		} else if (x == RDLibrary.CHANGE_SKATE_COLOR) {
			icons = RDLibrary.team_texture_string[team_index[0]];
		} else if (x == RDLibrary.CHANGE_HAIR_COLOR) {
			icons = RDLibrary.hair_string;
		} else if (x == RDLibrary.CHANGE_SOCKS_COLOR) {
			if (v < RDLibrary.sock_string.Length) {
				return RDLibrary.sock_string[v];
			}
			icons = team;
			v -= RDLibrary.sock_string.Length;
		} else if (x == RDLibrary.CHANGE_SPECIAL) {
			icons = RDLibrary.special_texture;
		} else if (x == RDLibrary.CHANGE_HAIR_STYLE && v < 4) {
			return "Texture/hair_style_" + v;
		} else if (x == RDLibrary.CHANGE_JERSEY_STYLE && v < 4) {
			return "Texture/jersey_style_" + v;
		} else if (x == RDLibrary.CHANGE_PANTS_STYLE && v < 2) {
			return "Texture/pants_style_" + v;
		} else if (x == RDLibrary.CHANGE_SOCKS_STYLE && v < 7) {
			return "Texture/legs_style_" + v;
		}
		if (v < icons.Length) {
			return icons[v];
		}
		return null;
	}

	/// <summary>
	/// Stores the choice under the same "player_current" key that `BuildSkater` reads. The skater
	/// taken out becomes the one the panel shows next.
	/// </summary>
	private void PutSkaterIn(int t, int i) {
		int benched = locker_room_skater_current[locker_room_girl_selected];
		PlayerPrefs.SetInt("player_current[" + t + "][" + locker_room_girl_selected + "]", i);
		ChangeLockerRoomSkater(t, i);
		SetLockerRoomValues();
		locker_room_skater_next = benched;
		SetSkaterPanel(t, locker_room_skater_next);
	}

	/// <summary>
	/// Starts a deduction of the player's cost in steps of 100 and marks the skater hired under
	/// "player_hired[team][skater]" before putting her in.
	/// </summary>
	private void HireSkater(int t, int i) {
		remove_money = true;
		remove_money_increment = 100;
		remove_money_amount = GetPlayerCost(t, i);
		remove_money_reason = RDLibrary.MONEY_REMOVE_FROM_BUY_PLAYER;
		PlayerPrefs.SetInt("player_hired[" + t + "][" + i + "]", 1);
		PutSkaterIn(t, i);
	}

	/// <summary>
	/// A store callback. For "atm" it reopens the part panel and resets the hire label. For "ads"
	/// it closes the unlock panel and shows the end-of-jam background.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		// nothing is bought: put back what the purchase hid
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.id, failureReason));
		if (product.definition.id.Equals("atm")) {
			part_panel_go.SetActive(true);
			p_hire.text = "hire";
		} else if (product.definition.id.Equals("ads")) {
			ad_unlock_panel_opened = false;
			ad_unlock_panel.SetActive(false);
			endofjam_bg_go.SetActive(true);
		}
	}
}
