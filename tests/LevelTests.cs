/*
 * Plays levels of scene1 and scene2 through the host, reaching each one from the menu with Reach
 * and then driving it with key presses, waits counted in 0.02-second frames, and ground, trigger
 * and collide commands. Each test checks the printed ads and screen line together with objects'
 * active state, Time.timeScale, AudioListener.pause, PlayerPrefs and the static fields of Menu and
 * GUIFunction. PlayerPrefs start empty, so unlock counts read 0 unless a test sets them.
 */
using UnityEngine;
using Xunit;

public class LevelTests : HostTest
{
	/// <summary>
	/// The two ad lines expected each time a level fails; the cargo test expects them twice.
	/// </summary>
	const string FailAds = "ad: FailAd_Heyzapp_Admob_Unity_Applovin_Startapp\nad: nativeaddLarge\n";

	[Fact]
	public void LevelStartLaysOutTheLevelAndTheChosenCar()
	{
		Play("Buttons music");
		// Music is switched off in the Menu first, and the buttons part of the line is empty
		// because the level scene has no Button objects.
		var output = Reach("scene2", 3, "_2");
		Assert.EndsWith("ad: Nativealargedestroy\nscene2 | Scripts pauseButton HUD road OffRoad car2 car2Cam LevelStart3 LevelEnd3 ObjectsToEnable3 Vehicles cargo"
			+ " | buttons  | Level 3 car 2 control 0 | music off | timeScale 1 | isGamePause False | Vehicles (0.0, 0.0, 300.0)\n", output);
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void PauseMenuFreezesResumesRestartsAndGoesHome()
	{
		Reach("scene1", 2);
		Assert.StartsWith("ad: PauseAd_Unity_Heyzapp_admob_applovin_Startapp\nad: nativeaddLarge\n", Play("pause"));
		Assert.True(Active("GamePause"));
		Assert.False(Active("HUD") || Active("pauseButton"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.StartsWith("ad: Nativealargedestroy\n", Play("Resume"));
		Assert.False(Active("GamePause"));
		Assert.True(Active("HUD") && Active("pauseButton"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Play("GamePausePanel");
		Assert.True(Active("GamePause"));
		Assert.Equal(0, Time.timeScale);
		Play("Restart");
		Assert.Equal("scene1", Application.loadedLevelName);
		Assert.True(Active("LevelStart2") && !Active("GamePause"));
		Assert.Equal(1, Time.timeScale);
		Play("Home");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void BackKeyInALevelShowsThePausePanelThenHidesIt()
	{
		Reach("scene1", 1);
		Play("key Escape");
		Assert.True(Active("GamePause"));
		Assert.False(Active("pauseButton"));
		Assert.True(AudioListener.pause);
		// Escape leaves timeScale at 1, whereas the pause button above sets it to 0.
		Assert.Equal(1, Time.timeScale);
		Play("key Escape");
		Assert.False(Active("GamePause"));
		Assert.True(Active("pauseButton"));
		Assert.False(AudioListener.pause);
		Play("pause", "key Escape");
		Assert.False(Active("GamePause"));
		Assert.True(Active("HUD"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void FiveSecondsOffRoadFailTheLevel()
	{
		Reach("scene1", 1);
		// 4.8 seconds is 240 frames with no Game Over; the next 20 frames take the time off the
		// road past five seconds.
		Assert.DoesNotContain("Game Over", Play("ground OffRoad", "wait 4.8"));
		Assert.StartsWith("Game Over\n" + FailAds, Play("wait 0.4"));
		Assert.True(Active("GameFailed"));
		Assert.Equal(0, Time.timeScale);
		Play("key Escape", "key Escape");
		Assert.True(GUIFunction.isGamePause);
		Assert.False(Active("GamePause"));
		Assert.DoesNotContain("Game Over", Play("Restart"));
	}

	[Fact]
	public void OneWheelOnTheRoadResetsTheOffRoadTimer()
	{
		Reach("scene1", 1);
		Play("ground none", "wait 4");
		// The back right wheel touches the road for 0.1 seconds (5 frames); a further 4.8 seconds
		// off the road then passes without Game Over, so the timer restarted.
		var wheel = Engine.objects.Find(o => o.name == "car1").GetComponent<VehiclesScripts>().br;
		wheel.ground = Engine.objects.Find(o => o.name == "road").GetComponent<Collider>();
		Play("wait 0.1");
		wheel.ground = null;
		Assert.DoesNotContain("Game Over", Play("wait 4.8"));
		Assert.Contains("Game Over", Play("wait 0.4"));
	}

	[Fact]
	public void FinishUnlocksTheNextLevelShowsCompleteAndNextPlaysIt()
	{
		Reach("scene1", 2);
		Assert.StartsWith("finish\n", Play("trigger Finish"));
		Assert.Equal(3, PlayerPrefs.GetInt("unlock"));
		// 1.1 seconds is 55 frames: GameComplete shows with timeScale still 1, and the next 10
		// frames bring the ad and timeScale 0.
		Play("wait 1.1");
		Assert.True(Active("GameComplete"));
		Assert.False(Active("HUD"));
		Assert.Equal(1, Time.timeScale);
		Assert.StartsWith("ad: CompleteAd_Unity_Admob_Applovin_StartAppIntertitial\nad: nativeaddLarge\n", Play("wait 0.2"));
		Assert.Equal(0, Time.timeScale);
		Play("key Escape");
		Assert.True(GUIFunction.isGamePause);
		Play("Next");
		Assert.Equal(3, Menu.Level);
		Assert.True(Active("LevelStart3"));
		// After finishing level 2, map 1 shows levels 1 to 3 as open, matching unlock 3.
		Assert.Contains("| buttons Level1_1 Level1_2 Level1_3 Level2_1 |", Play("Home", "Buttons play", "Buttons scene1"));
	}

	[Fact]
	public void ReplayingALowerLevelKeepsTheSecondMapsUnlockCount()
	{
		// A saved count of 5 must survive finishing the lower level 2, and the first map's count
		// stays at 0.
		PlayerPrefs.SetInt("unlock2", 5);
		Reach("scene2", 2);
		Play("trigger Finish");
		Assert.Equal(5, PlayerPrefs.GetInt("unlock2"));
		Assert.Equal(0, PlayerPrefs.GetInt("unlock"));
	}

	[Fact]
	public void CargoHittingTheGroundFailsTheLevelOneSecondLater()
	{
		Reach("scene1", 1);
		// A collision with a Finish object is expected to do nothing, even 1.1 seconds later.
		Play("collide Finish", "wait 1.1");
		Assert.False(GUIFunction.isGamePause);
		Assert.False(Active("GameFailed"));
		// The cargo hits the road and the off-road ground in one step.
		Engine.objects.Find(o => o.name == "cargo").SendMessage("OnCollisionEnter", new Collision { gameObject = Engine.objects.Find(o => o.name == "road") });
		Play("collide OffRoad");
		Assert.True(GUIFunction.isGamePause);
		Assert.False(Active("GameFailed"));
		Assert.StartsWith(FailAds + FailAds + "scene1 |", Play("wait 1.1"));
		Assert.True(Active("GameFailed"));
		Assert.Equal(0, Time.timeScale);
	}
}
