// The host's part of the engine's scenes: builds the menu and level scenes from the game's scripts and
// wires their fields as the scene files and the inspector would. Art is blank named placeholders.
// Shared with the tests, so that they run the scripts as the program joins them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for the host's scenes. Objects made through Obj, Add and Btn are registered here, and Frame
/// then drives them in the order they were made.
/// </summary>
public class Scene
{
	/// <summary>
	/// Objects made elsewhere, such as the copies from Object.Instantiate, are not listed, so they
	/// get no Update.
	/// </summary>
	readonly List<GameObject> objects = new List<GameObject> ();

	/// <summary>
	/// Objects start inactive by default, so a scene can wire every field before any script wakes.
	/// For a new object, SetActive(false) returns early.
	/// </summary>
	protected GameObject Obj (string name, bool active = false)
	{
		var obj = new GameObject (name);
		obj.SetActive (active);
		objects.Add (obj);
		return obj;
	}

	/// <summary>
	/// The component is added after SetActive, so even with active true its Awake and OnEnable do
	/// not run here. Scripts that must wake are added inactive and activated later, as Start does.
	/// </summary>
	protected T Add<T> (string name, bool active = false) where T : Component, new()
	{
		return Obj (name, active).AddComponent<T> ();
	}

	/// <summary>
	/// The Image goes on first, so that Button.image, which looks up the Image on the same object,
	/// finds it.
	/// </summary>
	protected Button Btn (string name)
	{
		var obj = Obj (name, true);
		obj.AddComponent<Image> ();
		return obj.AddComponent<Button> ();
	}

	protected static Sprite Art (string name)
	{
		// Each call makes a new object, so the menu makes one Locked sprite and one Click clip and
		// shares them across its screens.
		return new Sprite { name = name };
	}

	protected static AudioClip Clip (string name)
	{
		return new AudioClip { name = name };
	}

	// One frame: Update on every active object.
	public void Frame ()
	{
		// Loops over a copy of the list, so it can change during the loop. Each object's activity
		// is checked at its turn, so one turned off by an earlier Update this frame is skipped.
		foreach (var obj in objects.ToArray ())
			if (obj.activeSelf)
				obj.SendMessage ("Update");
	}
}

/// <summary>
/// Builds every menu screen on its own inactive object and links the screens by their GameObjects,
/// so that switching screens is a matter of activation.
/// </summary>
public class MenuScene : Scene
{
	public MainMenuScript Main;
	public LevelSelectionScript Levels;
	public MapSelectionScript Maps;
	public InfoScreenScript Info;
	public CarSelectionScript Cars;
	public DialogScript Dialog;
	// The one music source, outside the screens, that every screen plays its clicks on.
	public AudioSource Music;

	public MenuScene ()
	{
		Music = Add<AudioSource> ("Music");
		Music.clip = Clip ("MenuMusic");
		var click = Clip ("Click");
		var locked = Art ("Locked");
		var garage = Obj ("Garage");
		var loading = Obj ("LoadingScreen");
		Main = Add<MainMenuScript> ("MainMenu");
		Levels = Add<LevelSelectionScript> ("SelectionMenu");
		Maps = Add<MapSelectionScript> ("MapSelection");
		Info = Add<InfoScreenScript> ("InfoScreen");
		Cars = Add<CarSelectionScript> ("CarSelection");
		Dialog = Add<DialogScript> ("Dialog");

		Main.SelectionMenu = Levels.gameObject;
		Main.MapSelection = Maps.gameObject;
		Main.InfoScreen = Info.gameObject;
		Main.Garage = garage;
		Main.Dialog = Dialog.gameObject;
		// Added to the Dialog's own object, while the rate and exit animators each get an active
		// object of their own.
		Main.DialogAnimator = Dialog.gameObject.AddComponent<Animator> ();
		Main.RateDialogAnimator = Add<Animator> ("RateDialog", true);
		Main.ExitDialogAnimator = Add<Animator> ("ExitDialog", true);
		Main.audioSource = Music;
		Main.ClickSound = click;
		Main.AudioOnSprite = Art ("AudioOn");
		Main.AudioOffSprite = Art ("AudioOff");
		Main.MusicOnSprite = Art ("MusicOn");
		Main.MusicOffSprite = Art ("MusicOff");
		Main.AudioBtn = Btn ("AudioBtn");
		Main.MusicBtn = Btn ("MusicBtn");

		Levels.MainMenu = Main.gameObject;
		Levels.Garage = garage;
		// Range(1, 11) gives Level1 to Level11, so array index i belongs to level i + 1.
		Levels.LevelBtns = Enumerable.Range (1, 11).Select (i => Btn ("Level" + i)).ToArray ();
		Levels.LevelTxts = Enumerable.Range (1, 11).Select (i => Add<Text> ("Level" + i + "Txt", true)).ToArray ();
		Levels.LockedSPrite = locked;
		Levels.LevelStars0SPrite = Art ("Stars0");
		Levels.LevelStars1SPrite = Art ("Stars1");
		Levels.LevelStars2SPrite = Art ("Stars2");
		Levels.LevelStars3SPrite = Art ("Stars3");
		// Level n uses vehicle n - 1, one for each of the 11 garage vehicles.
		Levels.LevelsSpecificVehicle = Enumerable.Range (0, 11).ToArray ();
		// Cycles 1, 2, 3: level 1 gets map 1, level 5 (i = 4) gets map 2, and level 11 (i = 10)
		// gets map 2.
		Levels.LevelsSpecificMap = Enumerable.Range (0, 11).Select (i => i % 3 + 1).ToArray ();
		Levels.audioSource = Music;
		Levels.ClickSound = click;
		Levels.LoadingScreen = loading;

		Maps.MainMenu = Main.gameObject;
		Maps.CarSelection = Cars.gameObject;
		Maps.Garage = garage;
		Maps.MapBtns = Enumerable.Range (1, 3).Select (i => Btn ("Map" + i)).ToArray ();
		Maps.MapTxts = Enumerable.Range (1, 3).Select (i => Add<Text> ("Map" + i + "Txt", true)).ToArray ();
		// Scene 0 is this menu; each map is a scene of its own.
		Maps.MapsArr = new[] { 1, 2, 3 };
		Maps.LockedSPrite = locked;
		Maps.NightModeToggle = Add<Toggle> ("NightModeTgl", true);
		Maps.DayModeToggle = Add<Toggle> ("DayModeTgl", true);
		Maps.audioSource = Music;
		Maps.ClickSound = click;
		Maps.TickSound = Clip ("Tick");

		Info.MainMenu = Main.gameObject;
		Info.audioSource = Music;
		Info.ClickSound = click;

		Cars.Garage = garage;
		Cars.MapSelection = Maps.gameObject;
		Cars.LoadingScreen = loading;
		// A plain inactive object that the garage shows for a locked vehicle.
		Cars.LockedTxt = Obj ("LockedTxt");
		Cars.PlayBtn = Btn ("PlayBtn");
		Cars.VehicleNameTxt = Add<Text> ("VehicleNameTxt", true);
		Cars.VehicleInfoTxt = Add<Text> ("VehicleInfoTxt", true);
		// Eleven inactive vehicle objects, 0 to 10, whose names and info texts are the strings the
		// menu tests read back.
		Cars.Vehicles = Enumerable.Range (0, 11).Select (i => new VehicleData { Vehicle = Obj ("Vehicle" + i), VehicleName = "Vehicle " + i, VehicleInfo = "Vehicle " + i + " info" }).ToArray ();
		Cars.PlayBtnDisSprite = Art ("PlayDisabled");
		Cars.PlayBtnEnSprite = Art ("PlayEnabled");
		Cars.audioSource = Music;
		Cars.ClickSound = click;
	}

	// As the engine does at start: activates the music, then the main menu.
	public void Start ()
	{
		// The music is activated first, because AudioSource.Play only starts playing while the
		// source is active and enabled, and the main menu may play it as it wakes.
		Music.gameObject.SetActive (true);
		Main.gameObject.SetActive (true);
	}
}

/// <summary>
/// Builds a level with terrain, HUD, settings panel, four wheels and a spawn point, all inactive
/// until Start.
/// </summary>
public class LevelScene : Scene
{
	public Terrain Terrain;
	public GamePlayGUI Gui;
	public SettingsScript Settings;
	public WheelAlignment_Script[] Wheels;
	public SpawnPosScript Spawn;

	public LevelScene ()
	{
		// Activating it runs its OnEnable, which makes it the active terrain that Physics.Raycast
		// hits.
		Terrain = Add<Terrain> ("Terrain");
		Gui = Add<GamePlayGUI> ("GamePlayGUI");
		// Added before activation, so GamePlayGUI's Awake can find this source.
		Gui.gameObject.AddComponent<AudioSource> ();

		Settings = Add<SettingsScript> ("Settings");
		Settings.MainUI = Gui.gameObject;
		Settings.gamePlayGUI = Gui;
		Settings.GraphicsTxt = Add<Text> ("GraphicsTxt", true);
		Settings.GraphicsSlider = Add<Slider> ("GraphicsSlider", true);
		Settings.AudioSlider = Add<Slider> ("AudioSlider", true);
		Settings.SteeringTgl = Add<Toggle> ("SteeringTgl", true);
		Settings.ArrowsTgl = Add<Toggle> ("ArrowsTgl", true);
		Settings.AccelerometerTgl = Add<Toggle> ("AccelerometerTgl", true);
		Settings.TreesTgl = Add<Toggle> ("TreesTgl", true);
		Settings.GrassTgl = Add<Toggle> ("GrassTgl", true);
		Settings.DustTgl = Add<Toggle> ("DustTgl", true);
		// All three start on, and they stay on when the stored quality matches none of the known
		// values.
		Settings.TreesTgl.isOn = Settings.GrassTgl.isOn = Settings.DustTgl.isOn = true;
		Settings.TickSound = Clip ("Tick");

		// The indexed Select overload hands Wheel 0 to 3 in this order.
		Wheels = new[] { "FrontLeft", "FrontRight", "RearLeft", "RearRight" }.Select (Wheel).ToArray ();
		Spawn = Add<SpawnPosScript> ("SpawnPos");
	}

	WheelAlignment_Script Wheel (string name, int index)
	{
		var collider = Add<WheelCollider> (name + "Collider", true);
		// Even indexes go left (x = -1) and odd ones right; indexes below 2 go front (z = 1.5).
		// For example, RearRight, index 3, sits at (1, 0.5, -1.5).
		collider.transform.position = new Vector3 (index % 2 == 0 ? -1 : 1, 0.5f, index < 2 ? 1.5f : -1.5f);
		collider.radius = 0.4f;
		collider.suspensionDistance = 0.2f;
		var wheel = Add<WheelAlignment_Script> (name);
		wheel.CorrespondingCollider = collider;
		// An inactive object named Dust; Instantiate names its copies "Dust(Clone)".
		wheel.SlipPrefab = Obj ("Dust");
		wheel.gameObject.AddComponent<AudioSource> ().clip = Clip ("Screech");
		return wheel;
	}

	// Activates what the level starts with; the settings panel opens later.
	public void Start ()
	{
		// The settings panel stays inactive, so opening it later wakes it after the HUD has read
		// the control type and dust setting.
		Terrain.gameObject.SetActive (true);
		Gui.gameObject.SetActive (true);
		foreach (var wheel in Wheels)
			wheel.gameObject.SetActive (true);
		Spawn.gameObject.SetActive (true);
	}
}
