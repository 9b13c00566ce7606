/*
 * Builds a level scene, starts it, and checks how the HUD, settings panel, wheels and spawn point
 * read and write PlayerPrefs, AppLevelData and the terrain. The GameTest base empties the
 * preferences before each test, so a test stores the keys it needs before Started, because the HUD
 * reads them when it wakes. The settings panel is opened only afterwards, through Opened. Effects
 * that leave no state behind are checked through the console lines the engine code prints,
 * filtered by Printed.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	static LevelScene Started ()
	{
		var level = new LevelScene ();
		level.Start ();
		return level;
	}

	/// <summary>
	/// Activating the panel's object runs its Awake, OnEnable and Start here, so it shows whatever
	/// preferences are stored at this moment, not at Started.
	/// </summary>
	static SettingsScript Opened (LevelScene level)
	{
		level.Settings.gameObject.SetActive (true);
		return level.Settings;
	}

	[Fact]
	public void HudWakesWithTheStoredSettings ()
	{
		PlayerPrefs.SetString (AppLevelData.CONTROL_TYPE_KEY, AppLevelData.ARROWS_VALUE);
		PlayerPrefs.SetString (AppLevelData.DUST_ENABLED_KEY, "false");
		// Set to true first, so that reading false afterwards can only come from the stored
		// "false" and not from the base class's reset.
		AppLevelData.DustEnabled = true;
		var level = Started ();
		Assert.Same (level.Gui.GetComponent<AudioSource> (), GamePlayGUI.Audio);
		Assert.Equal (AppLevelData.ARROWS_VALUE, GamePlayGUI.ControlType);
		Assert.False (AppLevelData.DustEnabled);
		Assert.True (AppLevelData.GameStart);
	}

	[Fact]
	public void SettingsShowTheStoredValues ()
	{
		PlayerPrefs.SetString (AppLevelData.CONTROL_TYPE_KEY, AppLevelData.ARROWS_VALUE);
		PlayerPrefs.SetInt (AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_HIGH_VALUE);
		PlayerPrefs.SetFloat (AppLevelData.AUDIO_VOLUME_KEY, 0.5f);
		foreach (var key in new[] { AppLevelData.TREES_ENABLED_KEY, AppLevelData.GRASS_ENABLED_KEY, AppLevelData.DUST_ENABLED_KEY })
			PlayerPrefs.SetString (key, "false");
		var settings = Opened (Started ());
		Assert.True (settings.ArrowsTgl.isOn && !settings.SteeringTgl.isOn && !settings.AccelerometerTgl.isOn);
		// Quality 10 is the fourth of the five slider positions, 1 to 5 for Lowest to Highest, so
		// the panel shows "High" at 4.
		Assert.Equal ("High", settings.GraphicsTxt.text);
		Assert.Equal (4, settings.GraphicsSlider.value);
		Assert.Equal (0.5f, settings.AudioSlider.value);
		Assert.False (settings.TreesTgl.isOn || settings.GrassTgl.isOn || settings.DustTgl.isOn);
	}

	[Fact]
	public void SettingsKeepSceneGraphicsForAnUnknownQualityAndTakeOtherControlsAsAccelerometer ()
	{
		// "Tilt" is neither Steering nor Arrows, and the panel is expected to fall back to the
		// accelerometer toggle.
		PlayerPrefs.SetString (AppLevelData.CONTROL_TYPE_KEY, "Tilt");
		// A quality of 7 matches none of the five values, so the label keeps the Text default of
		// null and the slider keeps 0.
		PlayerPrefs.SetInt (AppLevelData.GRAPHICS_QUALITY_KEY, 7);
		var settings = Opened (Started ());
		Assert.True (settings.AccelerometerTgl.isOn && !settings.SteeringTgl.isOn && !settings.ArrowsTgl.isOn);
		Assert.Null (settings.GraphicsTxt.text);
		Assert.Equal (0, settings.GraphicsSlider.value);
		Assert.True (settings.TreesTgl.isOn && settings.GrassTgl.isOn && settings.DustTgl.isOn);
	}

	[Fact]
	public void ControlTogglesStoreTheirScheme ()
	{
		var settings = Opened (Started ());
		var toggles = new[] { settings.ArrowsTgl, settings.AccelerometerTgl, settings.SteeringTgl };
		var schemes = new[] { AppLevelData.ARROWS_VALUE, AppLevelData.ACCELEROMETER_VALUE, AppLevelData.STEERING_VALUE };
		for (int i = 0; i < toggles.Length; i++) {
			toggles[i].isOn = true;
			settings.OnToggleValueChanged (toggles[i]);
			Assert.Equal (schemes[i], PlayerPrefs.GetString (AppLevelData.CONTROL_TYPE_KEY));
			Assert.Equal (schemes[i], GamePlayGUI.ControlType);
		}
		// Each toggle change plays one Tick, so three changes print three lines.
		Assert.Equal (3, Printed ("PlayOneShot Tick").Length);
	}

	[Fact]
	public void GraphicsAndVolumeSlidersStoreAndApply ()
	{
		var level = Started ();
		var settings = Opened (level);
		var names = new[] { "Lowest", "Low", "Medium", "High", "Highest" };
		var values = new[] { AppLevelData.QUALITY_LOWEST_VALUE, AppLevelData.QUALITY_LOW_VALUE, AppLevelData.QUALITY_MEDIUM_VALUE, AppLevelData.QUALITY_HIGH_VALUE, AppLevelData.QUALITY_HIGHEST_VALUE };
		// The slider runs 1 to 6; position 6 lies past Highest and is expected to act as Highest,
		// because Min(5, 4) is 4.
		for (int i = 0; i < 6; i++) {
			settings.GraphicsSlider.value = i + 1;
			settings.OnSliderValueChanged (settings.GraphicsSlider);
			int shown = System.Math.Min (i, 4);
			Assert.Equal (values[shown], PlayerPrefs.GetInt (AppLevelData.GRAPHICS_QUALITY_KEY));
			Assert.Equal (names[shown], settings.GraphicsTxt.text);
			// The stored quality value is also the terrain's heightmap pixel error, so Highest
			// gives 5.
			Assert.Equal (values[shown], level.Terrain.heightmapPixelError);
		}

		settings.AudioSlider.value = 0.25f;
		settings.OnSliderValueChanged (settings.AudioSlider);
		Assert.Equal (0.25f, PlayerPrefs.GetFloat (AppLevelData.AUDIO_VOLUME_KEY));
		Assert.Equal (0.25f, AudioListener.volume);
	}

	[Fact]
	public void TreesGrassAndDustTogglesStoreAndApply ()
	{
		var level = Started ();
		var settings = Opened (level);
		foreach (var on in new[] { false, true }) {
			foreach (var toggle in new[] { settings.TreesTgl, settings.GrassTgl, settings.DustTgl }) {
				toggle.isOn = on;
				settings.OnToggleValueChanged (toggle);
			}
			foreach (var key in new[] { AppLevelData.TREES_ENABLED_KEY, AppLevelData.GRASS_ENABLED_KEY, AppLevelData.DUST_ENABLED_KEY })
				Assert.Equal (on ? "true" : "false", PlayerPrefs.GetString (key));
			// On, the trees are drawn to 1000 and the details to 250; off, both distances are 0.
			Assert.Equal (on ? 1000 : 0, level.Terrain.treeDistance);
			Assert.Equal (on ? 250 : 0, level.Terrain.detailObjectDistance);
			Assert.Equal (on, AppLevelData.DustEnabled);
		}
	}

	/// <summary>
	/// Compared to four decimal places, because Euler converts degrees to radians in float.
	/// </summary>
	static void AssertRotation (Quaternion expected, Quaternion actual)
	{
		Assert.Equal (expected.x, actual.x, 4);
		Assert.Equal (expected.y, actual.y, 4);
		Assert.Equal (expected.z, actual.z, 4);
		Assert.Equal (expected.w, actual.w, 4);
	}

	[Fact]
	public void WheelFollowsItsColliderAndLeavesSoundAndDust ()
	{
		var level = Started ();
		var wheel = level.Wheels[0];
		var collider = wheel.CorrespondingCollider;
		// The collider sits at height 0.5 over ground at 0, within reach, so after one frame the
		// wheel rests one radius, 0.4, above the hit point.
		level.Frame ();
		Assert.Equal (collider.radius, wheel.transform.position.y, 4);
		// Raised to 5, the ground is out of reach, so the wheel hangs a full suspension below the
		// collider: 5 - 0.2 = 4.8.
		collider.transform.position = new Vector3 (-1, 5, 1.5f);
		wheel.Update ();
		Assert.Equal (5 - collider.suspensionDistance, wheel.transform.position.y, 4);

		collider.rpm = 100;
		collider.steerAngle = 30;
		// The first update shows only the 30 degree steer. The second adds spin of rpm × 6 degrees
		// a second, because 1 rpm is 360 degrees a minute: 100 × 6 × 0.02 = 12 degrees.
		wheel.Update ();
		AssertRotation (Quaternion.Euler (0, 30, 0), wheel.transform.rotation);
		wheel.Update ();
		AssertRotation (Quaternion.Euler (100 * 6 * Time.deltaTime, 30, 0), wheel.transform.rotation);
		Assert.Empty (Printed ("PlayOneShot"));

		collider.rpm = 0;
		collider.motorTorque = 100;
		collider.groundHit.forwardSlip = 0.5f;
		// No spin, with motor torque and a forward slip of 0.5, is expected to screech once and
		// leave no dust.
		wheel.Update ();
		Assert.Equal (new[] { "PlayOneShot Screech" }, Printed ("PlayOneShot"));
		Assert.Empty (Printed ("Instantiate"));

		// A sideways slip of 3 is expected to leave dust at groundHit.point, which was never set,
		// so the clone is placed at (0, 0, 0).
		collider.groundHit.sidewaysSlip = 3;
		wheel.Update ();
		Assert.Equal (new[] { "Instantiate Dust(Clone) at (0.0, 0.0, 0.0)" }, Printed ("Instantiate"));
		// With dust turned off, the same slip makes no new clone, and the count stays at one.
		AppLevelData.DustEnabled = false;
		wheel.Update ();
		Assert.Single (Printed ("Instantiate"));
	}

	[Fact]
	public void SpawnPointIsDrawnAsARedSphere ()
	{
		var level = Started ();
		level.Spawn.transform.position = new Vector3 (1, 2, 3);
		// Sent directly, because Frame sends only Update.
		level.Spawn.gameObject.SendMessage ("OnDrawGizmos");
		Assert.Equal (new[] { "DrawSphere (1.0, 2.0, 3.0) radius 1 RGBA(1.000, 0.000, 0.000, 1.000)" }, Printed ("DrawSphere"));
	}
}
