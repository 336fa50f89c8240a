using System;
using UnityEngine;
using Xunit;

// the ways into a jam that the locker room, jam and rule tests share
static class Derby
{
	// main menu: select teams, next, venue 0 → the locker room with teams 0 and 1
	public static void ToLockerRoom(Play p)
	{
		p.Tap(600, 500);
		p.Tap(700, 40);
		p.Tap(100, 300);
	}

	// a player who has seen the tutorial, so that a jam's clock runs
	public static Play Returning()
	{
		Play p = new Play();
		// Set before Restart, so the load that follows reads it.
		PlayerPrefs.SetInt("tutorial_shown", 1);
		p.Restart();
		return p;
	}

	// a game after the first: into play, where the level waits for its countdown
	public static Play Level()
	{
		Play p = Returning();
		ToLockerRoom(p);
		p.Tap(750, 30);
		return p;
	}

	// the same, once the countdown and the jam's start have passed
	public static Play Jam()
	{
		Play p = Level();
		// The opening end-of-jam panel is up at 4 s and play starts by 7.5 s.
		p.Wait(7.5f);
		Assert.True(p.Get<bool>("round_started"));
		return p;
	}

	// the clock run out now: the jam ends in the next frame and the end of jam counts its points
	public static void EndJam(Play p, float wait)
	{
		p.Set("timer", 0f);
		p.Wait(wait);
	}

	public static skatr[][] Skaters(Play p) => p.Get<skatr[][]>("skater");

	// the locker room's start, then jams (their clock cut to 10 s once started) until done() holds
	public static void PlayUntil(Play p, Func<bool> done)
	{
		p.Tap(750, 30);
		// Capped at 600 waits of 1 s, after which the assert below reports the failure.
		for (int s = 0; s < 600 && !done(); s++)
		{
			p.Wait(1);
			if (p.Get<bool>("round_started") && p.Get<float>("timer") > 10)
			{
				p.Set("timer", 10f);
			}
		}
		Assert.True(done(), "the play did not get there");
		Assert.DoesNotContain("Exception", p.Output);
	}
}
