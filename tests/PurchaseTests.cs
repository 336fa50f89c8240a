/*
 * Sends purchases to the game in two ways: through the store panel, where the real-cash tap is
 * expected to fail, and by passing game.ProcessPurchase a PurchaseEventArgs that the nested Store
 * builds for one product id. The tests check the locked arrays, show_ads and money both in the
 * game's fields and in PlayerPrefs. A restart shows which of those changes were saved.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// purchases, then the money a processed purchase counts up
public class PurchaseTests
{
	// a store of our own hands out the product, as Unity IAP would to the game
	private sealed class Store : IStoreListener
	{
		private IStoreController controller;
		/// <summary>
		/// Bought reads controller right after Initialize, so OnInitialized must have run by then;
		/// otherwise controller is null.
		/// </summary>
		public void OnInitialized(IStoreController c, IExtensionProvider e) => controller = c;
		public void OnInitializeFailed(InitializationFailureReason error) { }
		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) => PurchaseProcessingResult.Complete;
		public void OnPurchaseFailed(Product product, PurchaseFailureReason reason) { }

		public static PurchaseEventArgs Bought(string id)
		{
			Store s = new Store();
			// Each call builds a new listener and a one-product NonConsumable catalogue with an
			// empty IDs set, so the product found by WithID is that single product.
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
			// The -1 default shows that nothing was written for venue 1, and the money and menu
			// state 2 are unchanged.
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
			// The defaults here are 1, so a sum of 0 proves each unlock was written to PlayerPrefs
			// as 0.
			Assert.Equal(0, PlayerPrefs.GetInt("team_locked[3]", 1) + PlayerPrefs.GetInt("special_locked[2]", 1) + PlayerPrefs.GetInt("venue_locked[3]", 1));

			p.g.ProcessPurchase(Store.Bought("atm"));
			p.Wait(0.02f); // counts up 1000 a frame, saved at the end
			// One frame adds 1000 of the 50000. license, the saved money, is written only when the
			// count ends, at 70000 = 20000 + 50000.
			Assert.Equal(21000, p.Get<int>("money"));
			Assert.Equal(-1, PlayerPrefs.GetInt("license", -1));
			p.Wait(1);
			Assert.Equal(70000, PlayerPrefs.GetInt("license", -1));

			p.g.ProcessPurchase(Store.Bought("ads"));
			Assert.False(p.Get<bool>("show_ads"));
			p.Restart();
			Assert.False(p.Get<bool>("show_ads"));
			// show_ads is saved as 12, and after the restart the game reads it as off.
			Assert.Equal(12, PlayerPrefs.GetInt("show_ads", 1));
			Assert.Contains("main_money: $70000", p.Show());
		}
	}

	[Fact]
	public void restore_purchases_marks_them_restored_and_hides_its_button()
	{
		using (Play p = new Play())
		{
			// Restoring saves restored as 1 and disables the restore button.
			Assert.True(p.g.locker_room_restore.enabled);
			p.g.RestorePurchases();
			Assert.Equal(1, PlayerPrefs.GetInt("restored", 0));
			Assert.False(p.g.locker_room_restore.enabled);
		}
	}
}
