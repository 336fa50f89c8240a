using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LockerRoomTests
{
	[Fact]
	public void a_touch_selects_a_girl_a_second_opens_mod_mode_a_part_row_changes_her_looks_and_back_leaves()
	{
		using (Play p = new Play())
		{
			Derby.ToLockerRoom(p);
			p.Tap(250, 210); // girl 1
			Assert.Equal(1, p.Get<int>("locker_room_girl_selected"));
			Assert.False(p.Get<bool>("mod_mode"));
			p.Tap(250, 210);
			Assert.True(p.Get<bool>("mod_mode"));
			Assert.Contains("p_hire: ", p.Show()); // mod mode opens on the skater panel
			p.Tap(760, 130); // next part: the head
			Assert.Equal(0, p.Get<int>("locker_room_girl_part_selected"));
			p.Tap(710, 520); // the helmet row, third icon
			skatr girl = p.Get<skatr[]>("locker_room_girl_skatr")[1];
			RawImage icon = p.Get<RawImage[][]>("p_ic")[0][2];
			// The third icon is index 2.
			Assert.Equal(2, girl.helmet_color);
			Assert.True(icon.enabled);
			Assert.Equal(icon.texture.name, girl.mat_body[RDLibrary.BODY_HELMET].mainTexture.name);
			Assert.DoesNotContain(RDLibrary.SPECIAL_MR_MAP, m => girl.skr_mr[m].enabled); // no special before one is chosen
			p.Tap(650, 130);
			p.Tap(650, 130); // previous part twice: the specials
			p.Tap(710, 420); // the last special: on, then off
			Assert.True(girl.skr_mr[RDLibrary.SPECIAL_MR_MAP[10]].enabled);
			p.Tap(710, 420);
			Assert.False(girl.skr_mr[RDLibrary.SPECIAL_MR_MAP[10]].enabled);
			p.Tap(100, 30); // back: mod mode off
			Assert.False(p.Get<bool>("mod_mode"));
			Assert.DoesNotContain("p_hire: ", p.Show());
			p.Tap(100, 30); // back: the main menu
			Assert.Equal(2, p.Get<int>("state"));
			Assert.DoesNotContain("Exception", p.Output);
		}
	}

	[Fact]
	public void a_bench_skater_is_hired_for_her_cost_put_in_and_plays_the_next_jam_and_the_money_stays_spent()
	{
		using (Play p = new Play())
		{
			Derby.ToLockerRoom(p);
			p.Tap(100, 210); // the selected girl: mod mode, on the skater panel of the first skater not on the team
			string panel = p.Show();
			Assert.Contains("p_name: Faye Stone", panel);
			Assert.Contains("p_cost: $3600", panel);
			Assert.Contains("p_hire: hire", panel);
			p.Tap(700, 220);
			Assert.Equal(19900, p.Get<int>("money")); // counted down 100 a frame, saved at the end
			// The shown cost counts down too: 3600 - 100 = 3500 after one frame.
			Assert.Equal("$3500", p.Get<Text>("p_cost").text);
			// Nothing is saved while the money is still counting.
			Assert.Equal(-1, PlayerPrefs.GetInt("license", -1));
			p.Wait(1);
			// 20000 - 3600 = 16400 once the count ends.
			Assert.Equal(16400, p.Get<int>("money"));
			Assert.Equal(16400, PlayerPrefs.GetInt("license", -1));
			Assert.Equal(1, PlayerPrefs.GetInt("player_hired[0][5]", 0));
			Assert.Equal(5, p.Get<int[]>("locker_room_skater_current")[0]);
			Assert.Contains("p_name: Bonnie Flynn", p.Show()); // the benched girl, hired: a sub
			Assert.Contains("p_hire: sub", p.Show());
			p.Tap(700, 220); // Bonnie back in
			p.Tap(700, 220); // Faye in again, for nothing
			p.Wait(0.2f);
			// Putting Faye back in costs nothing: she is already hired.
			Assert.Equal(16400, p.Get<int>("money"));
			p.Tap(750, 30);
			Assert.Equal(5, Derby.Skaters(p)[0][0].skater_index);
			// Restart shows that the money and the hire were saved.
			p.Restart();
			Assert.Contains("main_money: $16400", p.Show());
			Assert.Equal(1, PlayerPrefs.GetInt("player_hired[0][5]", 0));
			Assert.DoesNotContain("Exception", p.Output);
		}
	}

	[Fact]
	public void a_skater_dearer_than_the_money_offers_the_atm_whose_real_cash_purchase_fails_and_changes_nothing()
	{
		using (Play p = new Play())
		{
			Derby.ToLockerRoom(p);
			p.Tap(400, 30); // mod mode
			// $20280 is more than the 20000 a new game starts with, so the row offers cash instead
			// of a hire.
			p.Tap(760, 430); // next: the star, $20280
			Assert.Contains("p_hire: get cash", p.Show());
			p.Tap(700, 220);
			Assert.Contains("locker_room_unlock_item_text: get $50,000", p.Show());
			Assert.False(Host.IsActive(p.Get<GameObject>("part_panel_go")));
			p.Tap(600, 300); // real cash
			p.Wait(0.2f);
			Assert.False(p.Get<bool>("locker_room_unlock_panel_open"));
			Assert.True(Host.IsActive(p.Get<GameObject>("part_panel_go")));
			Assert.Contains("p_hire: hire", p.Show());
			// The failed purchase leaves the starting money and no hire.
			Assert.Equal(20000, p.Get<int>("money"));
			Assert.Equal(0, PlayerPrefs.GetInt("player_hired[0][6]", 0));
			p.Tap(700, 220); // the atm again, closed by back: mod mode keeps its part panel
			p.Tap(100, 30);
			Assert.False(p.Get<bool>("locker_room_unlock_panel_open"));
			Assert.True(p.Get<bool>("mod_mode"));
			Assert.True(Host.IsActive(p.Get<GameObject>("part_panel_go")));
		}
	}
}
