/*
 * Builds the menu scene, starts it, and drives its screens by calling their button, dialog and
 * toggle handlers with the indices the scene's buttons would pass. Each test begins with empty
 * preferences, so every Started is a first start: it stores the vehicle locks and graphics
 * defaults and runs the genuine check. Reopen leaves the main menu and returns to it. Because a
 * Behaviour runs Awake and Start only once, a reopen replays only OnDisable and OnEnable, which is
 * where the rate prompt is counted. Results are read from preferences, AppLevelData, object
 * activity and printed console lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static MenuScene Started ()
	{
		var menu = new MenuScene ();
		menu.Start ();
		return menu;
	}

	/// <summary>
	/// Each pass turns the menu off first, because SetActive returns early when the state does not
	/// change.
	/// </summary>
	static void Reopen (MenuScene menu, int times)
	{
		for (int i = 0; i < times; i++) {
			menu.Main.gameObject.SetActive (false);
			menu.Main.gameObject.SetActive (true);
		}
	}

	[Fact]
	public void FirstStartLocksVehiclesOnceBehindTheGenuineCheck ()
	{
		// Application.genuine is always false here, so the first start is expected to log the
		// message and call Quit exactly once. It also stores vehicle 0 unlocked and vehicles 1 to
		// 10 locked.
		var menu = Started ();
		Assert.Equal (new[] { "Application is not Genuine. Unity3d" }, Printed ("Application is not"));
		Assert.Single (Printed ("Application.Quit"));
		Assert.Equal (0, PlayerPrefs.GetInt ("IsVehicle_0_Locked", -1));
		for (int i = 1; i <= 10; i++)
			Assert.Equal (1, PlayerPrefs.GetInt ("IsVehicle_" + i + "_Locked", -1));
		PlayerPrefs.SetInt ("IsVehicle_1_Locked", 0);
		// A second Start finds the first start already stored and leaves the locks alone, so
		// vehicle 1 stays unlocked.
		menu.Main.Start ();
		Assert.Equal (0, PlayerPrefs.GetInt ("IsVehicle_1_Locked"));
	}

	/// <summary>
	/// Each row gives the cores, the memory in MB, the expected quality and the dust, grass and
	/// trees flags. The last row, 3 cores with 1024 MB, expects nothing stored, so the reads return
	/// their -1 and null defaults.
	/// </summary>
	[Theory]
	[InlineData (1, 256, AppLevelData.QUALITY_LOWEST_VALUE, "false", "false")]
	[InlineData (2, 256, AppLevelData.QUALITY_LOW_VALUE, "false", "true")]
	[InlineData (2, 1024, AppLevelData.QUALITY_HIGH_VALUE, "true", "true")]
	[InlineData (4, 256, AppLevelData.QUALITY_HIGH_VALUE, "false", "true")]
	[InlineData (8, 2048, AppLevelData.QUALITY_HIGHEST_VALUE, "true", "true")]
	[InlineData (3, 1024, -1, null, null)]
	public void FirstStartPicksGraphicsFromCoresAndMemory (int cores, int memory, int quality, string dust, string grassAndTrees)
	{
		// Set before Started, because the first start reads them. They are static, and the base
		// class does not reset them.
		SystemInfo.processorCount = cores;
		SystemInfo.systemMemorySize = memory;
		Started ();
		Assert.Equal (quality, PlayerPrefs.GetInt (AppLevelData.GRAPHICS_QUALITY_KEY, -1));
		Assert.Equal (dust, PlayerPrefs.GetString (AppLevelData.DUST_ENABLED_KEY, null));
		Assert.Equal (grassAndTrees, PlayerPrefs.GetString (AppLevelData.GRASS_ENABLED_KEY, null));
		Assert.Equal (grassAndTrees, PlayerPrefs.GetString (AppLevelData.TREES_ENABLED_KEY, null));
	}

	/// <summary>
	/// With sound off, the music button's sprite is expected to stay unset (null) and the music not
	/// to play. Music.enabled follows the sound setting.
	/// </summary>
	[Theory]
	[InlineData (1, 1, "AudioOn", "MusicOn", true)]
	[InlineData (1, 0, "AudioOn", "MusicOff", false)]
	[InlineData (0, 1, "AudioOff", null, false)]
	public void StartRestoresSoundAndMusic (int sound, int music, string soundSprite, string musicSprite, bool playing)
	{
		PlayerPrefs.SetInt (AppLevelData.AUDIO_KEY, sound);
		PlayerPrefs.SetInt (AppLevelData.MUSIC_KEY, music);
		var menu = Started ();
		Assert.Equal (soundSprite, menu.Main.AudioBtn.image.sprite.name);
		Assert.Equal (musicSprite, menu.Main.MusicBtn.image.sprite?.name);
		Assert.Equal (sound == 1, menu.Music.enabled);
		Assert.Equal (playing, menu.Music.isPlaying);
	}

	[Fact]
	public void RatePromptOpensEveryFifthOpeningUntilRated ()
	{
		var menu = Started ();
		// Started counts as the first opening, and three reopens make four, with no prompt yet.
		// The fifth opening shows the dialog and resets the counter to 0.
		Reopen (menu, 3);
		Assert.False (Shown (menu.Dialog));
		Reopen (menu, 1);
		Assert.True (Shown (menu.Dialog));
		Assert.True (menu.Main.DialogAnimator.GetBool ("open") && menu.Main.RateDialogAnimator.GetBool ("open"));
		Assert.Equal (0, PlayerPrefs.GetInt (AppLevelData.RATE_START_COUNTER, -1));
		// Button 3 closes the prompt without turning it off, so five more openings bring it back.
		menu.Main.DialogButtonClick (3);
		Assert.False (menu.Main.DialogAnimator.GetBool ("open") || menu.Main.RateDialogAnimator.GetBool ("open"));
		Reopen (menu, 5);
		Assert.True (menu.Main.RateDialogAnimator.GetBool ("open"));
		// Button 2 opens the rate address and turns the prompt off for good, so five more openings
		// leave it closed.
		menu.Main.DialogButtonClick (2);
		Assert.Equal (new[] { "OpenURL " + AppLevelData.Rate_URL }, Printed ("OpenURL"));
		Assert.False (menu.Main.DialogAnimator.GetBool ("open") || menu.Main.RateDialogAnimator.GetBool ("open"));
		Reopen (menu, 5);
		Assert.False (menu.Main.RateDialogAnimator.GetBool ("open"));
	}

	[Fact]
	public void NoThanksAndAStartedGameStopTheCount ()
	{
		var menu = Started ();
		// Button 4 turns the prompt off after the first opening has already counted 1, so
		// reopening adds nothing.
		menu.Main.DialogButtonClick (4);
		Reopen (menu, 5);
		Assert.Equal (1, PlayerPrefs.GetInt (AppLevelData.RATE_START_COUNTER));
		// The flag is set back to "false" while a game has started, to show that GameStart alone
		// keeps the count at 1.
		PlayerPrefs.SetString (AppLevelData.DISABLE_RATE_DIALOG_KEY, "false");
		AppLevelData.GameStart = true;
		Reopen (menu, 5);
		Assert.Equal (1, PlayerPrefs.GetInt (AppLevelData.RATE_START_COUNTER));
	}

	[Fact]
	public void MenuButtonsOpenTheirScreensAndBackReturns ()
	{
		var menu = Started ();
		// Main menu buttons: 0 opens the level list in arcade mode, 1 opens the maps in time
		// attack, and 3 opens the info screen. Each screen's ButtonClick(0), or Info's
		// parameterless one, returns to the main menu.
		menu.Main.ButtonClick (0);
		Assert.True (Shown (menu.Levels) && !Shown (menu.Main));
		Assert.Equal (AppLevelData.GameMode.ARCADE, AppLevelData.Game_Mode);
		menu.Levels.ButtonClick (0);
		Assert.True (Shown (menu.Main) && !Shown (menu.Levels));
		menu.Main.ButtonClick (1);
		Assert.True (Shown (menu.Maps) && !Shown (menu.Main));
		Assert.Equal (AppLevelData.GameMode.TIMEATTACK, AppLevelData.Game_Mode);
		menu.Maps.ButtonClick (0);
		Assert.True (Shown (menu.Main) && !Shown (menu.Maps));
		menu.Main.ButtonClick (3);
		Assert.True (Shown (menu.Info) && !Shown (menu.Main));
		menu.Info.ButtonClick ();
		Assert.True (Shown (menu.Main) && !Shown (menu.Info));
	}

	[Fact]
	public void LinkButtonsOpenTheirAddresses ()
	{
		var menu = Started ();
		// Buttons 2, 4, 6 and 7 open the rate, share, Facebook and Google Plus addresses in that
		// order. Button 1 on the level and map lists opens the share address.
		foreach (var button in new[] { 2, 4, 6, 7 })
			menu.Main.ButtonClick (button);
		menu.Levels.ButtonClick (1);
		menu.Maps.ButtonClick (1);
		var addresses = new[] { AppLevelData.Rate_URL, AppLevelData.Share_URL, AppLevelData.Facebook_URL, AppLevelData.GooglePlus_URL, AppLevelData.Share_URL, AppLevelData.Share_URL };
		Assert.Equal (addresses.Select (url => "OpenURL " + url), Printed ("OpenURL"));
	}

	[Fact]
	public void ExitDialogOpensClosesAndQuits ()
	{
		var menu = Started ();
		// Button 5 opens the exit dialog. DialogButtonClick(1) closes the animators but leaves the
		// dialog shown until OnAnimationComplete, which the animation would call; 0 quits.
		menu.Main.ButtonClick (5);
		Assert.True (Shown (menu.Dialog));
		Assert.True (menu.Main.DialogAnimator.GetBool ("open") && menu.Main.ExitDialogAnimator.GetBool ("open"));
		menu.Main.DialogButtonClick (1);
		Assert.False (menu.Main.DialogAnimator.GetBool ("open") || menu.Main.ExitDialogAnimator.GetBool ("open"));
		menu.Dialog.OnAnimationComplete ();
		Assert.False (Shown (menu.Dialog));
		// Drops the Quit line that the first start's genuine check printed, so only the exit's
		// Quit is counted.
		ClearPrinted ();
		menu.Main.DialogButtonClick (0);
		Assert.Single (Printed ("Application.Quit"));
	}

	[Fact]
	public void MusicAndSoundButtonsFlipTheirState ()
	{
		var menu = Started ();
		// Button 8 flips the music and button 9 flips the sound. Sound off disables the shared
		// source, and its OnDisable stops the music.
		menu.Main.ButtonClick (8);
		Assert.Equal ("MusicOff", menu.Main.MusicBtn.image.sprite.name);
		Assert.False (menu.Music.isPlaying);
		Assert.Equal (0, PlayerPrefs.GetInt (AppLevelData.MUSIC_KEY, -1));
		menu.Main.ButtonClick (8);
		Assert.Equal ("MusicOn", menu.Main.MusicBtn.image.sprite.name);
		Assert.True (menu.Music.isPlaying);
		Assert.Equal (1, PlayerPrefs.GetInt (AppLevelData.MUSIC_KEY, -1));
		menu.Main.ButtonClick (9);
		Assert.Equal ("AudioOff", menu.Main.AudioBtn.image.sprite.name);
		Assert.False (menu.Music.enabled || menu.Music.isPlaying);
		Assert.Equal (0, PlayerPrefs.GetInt (AppLevelData.AUDIO_KEY, -1));
		ClearPrinted ();
		// While the source is disabled, PlayOneShot prints nothing, so button 4's click stays
		// silent.
		menu.Main.ButtonClick (4);
		Assert.Empty (Printed ("PlayOneShot"));
		// Sound on again is expected to play a click and restart the music.
		menu.Main.ButtonClick (9);
		Assert.Equal ("AudioOn", menu.Main.AudioBtn.image.sprite.name);
		Assert.Equal (new[] { "PlayOneShot Click" }, Printed ("PlayOneShot"));
		Assert.True (menu.Music.isPlaying);
		Assert.Equal (1, PlayerPrefs.GetInt (AppLevelData.AUDIO_KEY, -1));
	}

	[Fact]
	public void LevelListLocksShowsStarsAndLoadsTheLevel ()
	{
		// Levels 1 to 3 are open. Two stars show Stars2. Seven stars is outside 0 to 3, so the
		// sprite is left null. Level 3 has nothing stored, so it shows Stars0.
		PlayerPrefs.SetInt (AppLevelData.UNLOCKED_LEVELS, 3);
		PlayerPrefs.SetInt ("Stars_in_level1", 2);
		PlayerPrefs.SetInt ("Stars_in_level2", 7);
		var menu = Started ();
		menu.Main.ButtonClick (0);
		var levels = menu.Levels;
		Assert.Equal ("Stars2", levels.LevelBtns[0].image.sprite.name);
		Assert.Null (levels.LevelBtns[1].image.sprite);
		Assert.Equal ("Stars0", levels.LevelBtns[2].image.sprite.name);
		Assert.True (levels.LevelBtns[2].enabled && Shown (levels.LevelTxts[2]));
		// Level 4 is past the unlocked count: it shows the Locked sprite, its button is disabled
		// and its label is hidden.
		Assert.Equal ("Locked", levels.LevelBtns[3].image.sprite.name);
		Assert.False (levels.LevelBtns[3].enabled || Shown (levels.LevelTxts[3]));

		// Levels are numbered from 1, so level 5 reads index 4 of the scene's arrays. Levels 5 and
		// 11 are expected at night and level 4 by day.
		levels.LevelButtonClick (5);
		Assert.Equal (5, AppLevelData.SelectedLevelInd);
		Assert.Equal (levels.LevelsSpecificVehicle[4], AppLevelData.SelectedVehicleInd);
		Assert.Equal (AppLevelData.DayNightMode.NIGHT, AppLevelData.DayNight_Mode);
		Assert.True (levels.LoadingScreen.activeSelf && !Shown (levels));
		// Level 5's map is 4 % 3 + 1 = 2, so LoadLevel gets scene 2.
		Assert.Equal (new[] { "LoadLevel " + levels.LevelsSpecificMap[4] }, Printed ("LoadLevel"));
		levels.LevelButtonClick (4);
		Assert.Equal (AppLevelData.DayNightMode.DAY, AppLevelData.DayNight_Mode);
		levels.LevelButtonClick (11);
		Assert.Equal (AppLevelData.DayNightMode.NIGHT, AppLevelData.DayNight_Mode);
	}

	[Fact]
	public void MapListLocksSetsDayOrNightAndOpensTheGarage ()
	{
		// Two unlocked maps leave map 2 open and map 3 locked.
		PlayerPrefs.SetInt (AppLevelData.UNLOCKED_MAPS, 2);
		var menu = Started ();
		menu.Main.ButtonClick (1);
		var maps = menu.Maps;
		Assert.True (maps.MapBtns[1].enabled && Shown (maps.MapTxts[1]));
		Assert.Equal ("Locked", maps.MapBtns[2].image.sprite.name);
		Assert.False (maps.MapBtns[2].enabled || Shown (maps.MapTxts[2]));
		Assert.True (maps.DayModeToggle.isOn);

		// The handler is called after isOn is set, as a toggle's change event would do, and each
		// change plays a Tick.
		maps.NightModeToggle.isOn = true;
		maps.OnToggleValueChanged (maps.NightModeToggle);
		Assert.Equal (AppLevelData.DayNightMode.NIGHT, AppLevelData.DayNight_Mode);
		maps.DayModeToggle.isOn = true;
		maps.OnToggleValueChanged (maps.DayModeToggle);
		Assert.Equal (AppLevelData.DayNightMode.DAY, AppLevelData.DayNight_Mode);
		Assert.Equal (2, Printed ("PlayOneShot Tick").Length);

		// Maps are numbered from 1, so map 2 stores MapsArr[1], which is scene 2. The map list is
		// hidden and the garage opens.
		maps.MapButtonClick (2);
		Assert.True (Shown (menu.Cars) && maps.Garage.activeSelf && !Shown (maps));
		Assert.Equal (maps.MapsArr[1], AppLevelData.SelectedMapInd);
	}

	[Fact]
	public void GarageCyclesVehiclesAndPlaysTheChosenMap ()
	{
		var menu = Started ();
		menu.Main.ButtonClick (1);
		// The garage opens on vehicle 0, which the first start left unlocked.
		menu.Maps.MapButtonClick (1);
		var cars = menu.Cars;
		Assert.True (cars.Vehicles[0].Vehicle.activeSelf);
		Assert.Equal ("Vehicle 0", cars.VehicleNameTxt.text);
		Assert.Equal ("Vehicle 0 info", cars.VehicleInfoTxt.text);
		Assert.True (cars.PlayBtn.enabled && !cars.LockedTxt.activeSelf);

		// Button 1 steps back and wraps from 0 to 10. Vehicle 10 is locked, so Play is disabled
		// and the locked label shows. Button 0 steps forward and wraps back to 0.
		cars.ButtonClick (1);
		Assert.True (cars.Vehicles[10].Vehicle.activeSelf && !cars.Vehicles[0].Vehicle.activeSelf);
		Assert.Equal ("PlayDisabled", cars.PlayBtn.image.sprite.name);
		Assert.True (!cars.PlayBtn.enabled && cars.LockedTxt.activeSelf);
		cars.ButtonClick (0);
		Assert.Equal ("PlayEnabled", cars.PlayBtn.image.sprite.name);
		Assert.True (cars.PlayBtn.enabled && cars.Vehicles[0].Vehicle.activeSelf);

		// Forward to vehicle 1, then button 3 goes back to the maps and hides the garage and the
		// vehicle. Reopening after unlocking vehicle 1 keeps it selected, and it is now playable.
		cars.ButtonClick (0);
		cars.ButtonClick (3);
		Assert.True (Shown (menu.Maps) && !Shown (cars) && !cars.Garage.activeSelf && !cars.Vehicles[1].Vehicle.activeSelf);
		PlayerPrefs.SetInt ("IsVehicle_1_Locked", 0);
		menu.Maps.MapButtonClick (3);
		Assert.Equal ("Vehicle 1", cars.VehicleNameTxt.text);
		Assert.True (cars.PlayBtn.enabled && cars.Vehicles[1].Vehicle.activeSelf);

		// Button 2 plays: it stores the vehicle, shows the loading screen and loads scene 3, the
		// map chosen last.
		cars.ButtonClick (2);
		Assert.Equal (1, AppLevelData.SelectedVehicleInd);
		Assert.True (cars.LoadingScreen.activeSelf && !Shown (cars) && !cars.Garage.activeSelf);
		Assert.Equal (new[] { "LoadLevel 3" }, Printed ("LoadLevel"));
	}
}
