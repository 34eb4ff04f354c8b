/*
 * Drives the Menu scene through the host with Buttons, LevelSelection and vehicleselection clicks,
 * Escape presses and PlayerPrefs set before a start. Tests check which panels are active, the ad
 * lines printed ahead of each screen line, and the static fields of Menu. One test runs
 * Program.Main on its own input to see the host end on quit.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
	/// <summary>
	/// The three ad lines expected whenever the exit panel opens.
	/// </summary>
	const string ExitAds = "ad: ShowApplovinStartapp\nad: nativeaddLarge\nad: ShowBannerAtTop\n";

	[Fact]
	public void ButtonsStepThroughThePanelsAndHomeReloadsTheMenu()
	{
		Play("Buttons play");
		Assert.True(Active("ModePenal"));
		Assert.False(Active("MenuPenal"));
		Play("Buttons scene2");
		Assert.True(Active("LevelSelection2"));
		Play("Buttons back");
		Assert.True(Active("ModePenal"));
		Assert.False(Active("LevelSelection2"));
		Play("Buttons back");
		Assert.True(Active("MenuPenal"));
		Assert.False(Active("ModePenal"));
		// Home reloads the Menu scene, so the panels return to the layout Build gives them.
		Play("Buttons scene1", "Buttons Home");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Active("MenuPenal"));
		Assert.False(Active("LevelSelection1"));
	}

	[Fact]
	public void MusicTogglesIsStoredAndReadAtTheNextStart()
	{
		Play("Buttons music");
		Assert.True(Active("musicOff"));
		Assert.False(Active("musicOn"));
		Assert.True(AudioListener.pause);
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Play("Buttons music");
		Assert.True(Active("musicOn"));
		Assert.False(AudioListener.pause);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		// Music is left off before Home; the new Menu reads the stored 1 and shows musicOff with
		// the listener paused.
		Play("Buttons music", "Buttons Home");
		Assert.True(Active("musicOff"));
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void ExitPanelShowsItsAdsClosesOnNoAndYesEndsTheHost()
	{
		var output = new StringWriter();
		Console.SetOut(output);
		// After "Buttons yes" sets quit, Main stops reading, so the final "Buttons play" is never
		// run.
		Console.SetIn(new StringReader("Buttons exit\nButtons no\nButtons exit\nButtons yes\nButtons play\n"));
		Program.Main();
		var lines = output.ToString().Split('\n');
		Assert.StartsWith(ExitAds + "Menu | Menu ExitPenal musicOn LevelSelection |", string.Join("\n", lines[1..5]));
		Assert.StartsWith("ad: Nativealargedestroy\nad: HideBanner\nMenu | Menu musicOn LevelSelection |", string.Join("\n", lines[5..8]));
		// The output ends with a newline, so lines[^1] is empty and lines[^2] is the last line
		// printed.
		Assert.Equal("quit", lines[^2]);
	}

	[Fact]
	public void MoreGamesAndRateUsOpenTheStore()
	{
		const string store = "open https://play.google.com/store/apps/details?id=com.example.truckgame\n";
		// Each store button prints the open line and then the screen; the level scene's More does
		// the same.
		Assert.StartsWith(store + "Menu |", Play("Buttons more"));
		Assert.StartsWith(store + "Menu |", Play("Buttons rateus"));
		Reach("scene1", 1);
		Assert.StartsWith(store + "scene1 |", Play("More"));
	}

	[Fact]
	public void BackKeyStepsBackOnePanelThenOpensAndClosesTheExitPanel()
	{
		Play("Buttons play", "Buttons scene1", "LevelSelection 1", "Buttons tilt", "key Escape");
		Assert.True(Active("ControlPanal"));
		Assert.False(Active("Vpanel"));
		Play("key Escape");
		Assert.True(Active("ModePenal"));
		Assert.False(Active("ControlPanal"));
		Play("Buttons scene1", "key Escape");
		Assert.True(Active("ModePenal"));
		Assert.False(Active("LevelSelection1"));
		Play("key Escape");
		Assert.True(Active("MenuPenal"));
		Assert.False(Active("ModePenal"));
		Assert.StartsWith(ExitAds, Play("key Escape"));
		Assert.True(Active("ExitPenal"));
		Play("key Escape");
		Assert.False(Active("ExitPenal"));
		Assert.True(Active("MenuPenal"));
	}

	[Fact]
	public void LevelButtonsFollowTheSavedUnlockCounts()
	{
		PlayerPrefs.SetInt("unlock", 3);
		// "wait 0" runs no frames but prints the screen, showing the buttons set by the Start that
		// Play runs first.
		Assert.Contains("| buttons Level1_1 Level1_2 Level1_3 Level2_1 |", Play("wait 0"));
		PlayerPrefs.SetInt("unlock2", 9);
		// A second start reads an unlock2 of 9, more than the five buttons; every map 2 button is
		// expected to open and no exception to be printed.
		Program.Start();
		var output = Play("wait 0");
		Assert.Contains("| buttons Level1_1 Level1_2 Level1_3 Level2_1 Level2_2 Level2_3 Level2_4 Level2_5 |", output);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void PickingALevelOpensTheControlsAndRemembersItsMap()
	{
		Play("Buttons play", "Buttons scene2");
		// The text 4 reaches the method as an int through the host's conversion.
		Assert.StartsWith("ad: ShowInterstitial\n", Play("LevelSelection 4"));
		Assert.Equal(4, Menu.Level);
		Assert.False(Active("LevelSelection2"));
		Assert.True(Active("ControlPanal"));
		Play("Buttons buttons", "vehicleselection _2");
		Assert.Equal("scene2", Application.loadedLevelName);
	}

	[Fact]
	public void ControlsSetTheModeAndOpenTheVehiclePanel()
	{
		Play("Buttons play", "Buttons scene1", "LevelSelection 1", "Buttons steer");
		Assert.Equal(2, Menu._Control);
		Assert.False(Active("ControlPanal"));
		Assert.True(Active("Vpanel"));
	}

	[Fact]
	public void VehicleShowsLoadingAndLoadsTheMapOfThePickedLevel()
	{
		// Picking a car with no level chosen shows the loading panel but leaves the Menu loaded.
		Play("vehicleselection _2");
		Assert.Equal(2, Menu.car);
		Assert.True(Active("loadingPanel"));
		Assert.Equal("Menu", Application.loadedLevelName);
		Reach("scene1", 1);
		Assert.Equal(1, Menu.car);
		Assert.Equal("scene1", Application.loadedLevelName);
	}

	[Fact]
	public void StartAppAdTakesTheFirstBackOnTheExitPanelThenTheKeyQuits()
	{
		// The first Escape shows the exit ads and the loaded StartApp ad takes the press; the two
		// Escapes after it are expected to quit.
		Assert.StartsWith(ExitAds + "ad: onBackPressed\nMenu |", Play("key Escape"));
		Assert.True(Active("ExitPenal"));
		Assert.False(Engine.quit);
		Assert.EndsWith("quit\n", Play("key Escape", "key Escape"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void NoAdsOnceRemoveadsIsSet()
	{
		PlayerPrefs.SetInt("Removeads", 1);
		// With Removeads set, no ad line is expected along the whole path from the exit panel to
		// picking a level.
		Assert.DoesNotContain("ad:", Play("Buttons exit", "Buttons no", "Buttons play", "Buttons scene1", "LevelSelection 1"));
	}
}
