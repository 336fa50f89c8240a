using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// job 5 of issue 10 (purchases), then money counting down
public class PurchaseTests
{
	// a store of our own hands out the product, as Unity IAP would to the game
	private sealed class Store : IStoreListener
	{
		private IStoreController controller;
		public void OnInitialized(IStoreController c, IExtensionProvider e) => controller = c;
		public void OnInitializeFailed(InitializationFailureReason error) { }
		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) => PurchaseProcessingResult.Complete;
		public void OnPurchaseFailed(Product product, PurchaseFailureReason reason) { }

		public static PurchaseEventArgs Bought(string id)
		{
			Store s = new Store();
			UnityPurchasing.Initialize(s, ConfigurationBuilder.Instance(StandardPurchasingModule.Instance()).AddProduct(id, ProductType.NonConsumable, new IDs()));
			return new PurchaseEventArgs(s.controller.products.WithID(id));
		}
	}

	[Fact]
	public void a_real_cash_purchase_fails_and_changes_nothing()
	{
		using (Play p = new Play())
		{
			p.Get<int[]>("venue_locked")[1] = 1; // the game unlocks all at start
			p.Tap(600, 500);
			p.Tap(700, 40);
			p.Tap(300, 300); // venue 1: the unlock panel
			p.Tap(600, 300); // real cash
			Assert.Contains("OnPurchaseFailed: FAIL. Product: 'venue_1'", p.Output);
			Assert.Equal(1, p.Get<int[]>("venue_locked")[1]);
			Assert.Equal(-1, PlayerPrefs.GetInt("venue_locked[1]", -1));
			Assert.Equal(20000, p.Get<int>("money"));
			Assert.Equal(2, p.Get<int>("state"));
		}
	}

	[Fact]
	public void processed_purchases_credit_the_atm_turn_off_ads_and_unlock()
	{
		using (Play p = new Play())
		{
			p.Get<int[]>("team_locked")[3] = 1;
			p.Get<int[]>("special_locked")[2] = 1;
			p.Get<int[]>("venue_locked")[3] = 1;
			p.g.ProcessPurchase(Store.Bought("team_3"));
			p.g.ProcessPurchase(Store.Bought("special_2"));
			p.g.ProcessPurchase(Store.Bought("venue_3"));
			Assert.Equal(0, p.Get<int[]>("team_locked")[3] + p.Get<int[]>("special_locked")[2] + p.Get<int[]>("venue_locked")[3]);
			Assert.Equal(0, PlayerPrefs.GetInt("team_locked[3]", 1) + PlayerPrefs.GetInt("special_locked[2]", 1) + PlayerPrefs.GetInt("venue_locked[3]", 1));

			p.g.ProcessPurchase(Store.Bought("atm"));
			p.Wait(0.02f); // counts up 1000 a frame, saved at the end
			Assert.Equal(21000, p.Get<int>("money"));
			Assert.Equal(-1, PlayerPrefs.GetInt("license", -1));
			p.Wait(1);
			Assert.Equal(70000, PlayerPrefs.GetInt("license", -1));

			p.g.ProcessPurchase(Store.Bought("ads"));
			Assert.False(p.Get<bool>("show_ads"));
			p.Restart();
			Assert.False(p.Get<bool>("show_ads"));
			Assert.Equal(12, PlayerPrefs.GetInt("show_ads", 1));
			Assert.Contains("main_money: $70000", p.Show());
		}
	}

	[Fact]
	public void restore_purchases_marks_them_restored_and_hides_its_button()
	{
		using (Play p = new Play())
		{
			Assert.True(p.g.locker_room_restore.enabled);
			p.g.RestorePurchases();
			Assert.Equal(1, PlayerPrefs.GetInt("restored", 0));
			Assert.False(p.g.locker_room_restore.enabled);
		}
	}

	[Fact]
	public void buying_a_skater_counts_the_money_down_to_its_remainder_and_saves_it_at_the_end()
	{
		using (Play p = new Play())
		{
			p.Tap(600, 500);
			p.Tap(260, 150); // home team 1
			p.Tap(700, 40);
			p.Tap(100, 300);
			p.Call("HireSkater", 1, 5); // (31 + 3) * 120 = $4080, 100 a frame
			p.Wait(0.02f);
			Assert.Equal(19900, p.Get<int>("money"));
			Assert.Equal("$3980", p.Get<Text>("p_cost").text);
			Assert.Equal(-1, PlayerPrefs.GetInt("license", -1));
			p.Wait(1);
			Assert.Equal(15920, PlayerPrefs.GetInt("license", -1));
			Assert.Equal("hired", p.Get<Text>("p_cost").text);
			Assert.Contains("locker_room_money: $15920", p.Show());
		}
	}
}
