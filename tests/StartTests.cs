/*
 * Builds a fresh Play, renders one screen, and checks for the starting money, the new-season panel
 * and no "Exception" in the output.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void first_start_shows_the_main_menu_with_the_money_and_a_new_season()
	{
		using (Play p = new Play())
		{
			string screen = p.Show();
			Assert.Contains("main_money: $20000", screen);
			Assert.Contains("main_panel_season: new season", screen);
			Assert.DoesNotContain("Exception", p.Output);
		}
	}
}
