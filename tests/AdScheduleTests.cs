/*
 * Each test boots the menu and checks, through printed lines, how the ad services follow the
 * schedule fetched during boot. The schedule comes from a local server process, from an edited
 * copy of its file, or, with no server, not at all; one test instead checks the no-ads purchase
 * and the push service. BootServed starts the server, waits for its port, and kills it once Boot
 * is done.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class AdScheduleTests : Play
{
	/// <summary>
	/// Four directories up from the test output folder; the trailing separator lets file names be
	/// appended directly.
	/// </summary>
	static readonly string Stubs = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/"));

	/// <summary>
	/// Boots the game with the schedule server's stand-in serving the file, then stops it.
	/// </summary>
	static void BootServed(string schedule, params string[] lines)
	{
		int port = FreePort();
		using (Process server = Process.Start("python3", "\"" + Stubs + "schedule_server.py\" " + port + " \"" + schedule + "\""))
		{
			// Tries to connect up to 100 times, 50 ms apart, so about 5 s; if the server never
			// answers, the loop falls through and the assertion after Boot fails.
			for (int i = 0; i < 100; i++)
			{
				try
				{
					new TcpClient("127.0.0.1", port).Dispose();
					break;
				}
				catch (SocketException)
				{
					Thread.Sleep(50);
				}
			}
			// Set before Boot, because the schedule GET is made while Boot runs.
			Proxy(port);
			try
			{
				Host.Boot();
			}
			finally
			{
				// The GET is already done, so the server is stopped here even when Boot throws.
				server.Kill();
			}
		}
		// A failed fetch logs its error instead of ": ok", so this test can't pass on the built-in
		// fallback.
		Assert.Contains(Engine.log, l => l.StartsWith("GET ") && l.EndsWith(": ok"));
		Lines(lines);
	}

	[Fact]
	public void TheServedScheduleSetsEachPagesNetworkAndItsCoolDown()
	{
		BootServed(Stubs + "ad_schedule.xml", "wait 6", "tap MenuMonster OnTapToPlay", "wait 1");
		Assert.Equal(1, Count("Unity Ads: video shown"));

		Lines("wait 5", "tap MenuMonster OnPlus", "wait 1");
		Assert.Equal(2, Count("Unity Ads: video shown"));

		Lines("key Escape", "wait 1");
		Assert.Equal("title_LS In", Engine.log.FindLast(l => l.StartsWith("title")));
		Assert.Equal(2, Count("Unity Ads: video shown"));
	}

	[Fact]
	public void AnUnknownNetworkKeyFallsBackForItsSlotOnly()
	{
		string schedule = Path.GetTempFileName();
		// Only the levelsel slot gets the unknown key; storepage keeps its served network.
		File.WriteAllText(schedule, File.ReadAllText(Stubs + "ad_schedule.xml").Replace("levelsel=\"u\"", "levelsel=\"xyz\""));
		BootServed(schedule, "wait 6", "tap Ads ShowAd levelsel", "tap Ads ShowAd storepage");
		File.Delete(schedule);
		Assert.Equal(1, Count("ChartBoost: interstitial shown"));
		Assert.Equal(1, Count("Unity Ads: video shown"));
	}

	[Fact]
	public void WithoutTheServerTheBuiltInSequenceSetsUpTheAdsInTurn()
	{
		Boot();
		Assert.Contains(Engine.log, l => l.StartsWith("GET ") && !l.EndsWith(": ok"));
		Assert.Equal(new[] { "ChartBoost: interstitial cached", "AdMob: interstitial loaded", "AdMob: banner created at the top centre" },
			Engine.log.FindAll(l => l.StartsWith("ChartBoost") || l.StartsWith("AdMob: interstitial") || l.StartsWith("AdMob: banner created")));
		// Command adds a second after each line, so "wait 1" is 2 s and "wait 9" is 10 s.
		Lines("wait 1");
		Assert.Contains("G+ button placed at 513, 9", Engine.log);
		Assert.DoesNotContain("Notification: local notification set", Engine.log);
		Lines("wait 9");
		Assert.Contains("Notification: local notification set", Engine.log);

		Lines("tap Ads ShowAd levelsel");
		Assert.Equal(1, Count("ChartBoost: interstitial shown"));
	}

	[Fact]
	public void NoAdsStopsInterstitialsAndTheBannerAndPushComesOnceFromLevel3()
	{
		Boot("wait 10", "tap Ads ShowBanner", "tap Ads NoAdsPurchasedSucc", "tap Ads ShowAd levelsel", "tap Ads ShowBanner");
		Assert.Equal(1, Count("AdMob: banner shown"));
		Assert.DoesNotContain("ChartBoost: interstitial shown", Engine.log);

		// The first call is made at level 1 and registers nothing; SetLevel writes the "Level" key
		// that AddPushWoosh reads.
		Lines("tap Ads AddPushWoosh");
		GameData.SetLevel(3);
		Lines("tap Ads AddPushWoosh", "tap Ads AddPushWoosh");
		Assert.Equal(1, Count("Push: registered for push notifications"));
	}
}
