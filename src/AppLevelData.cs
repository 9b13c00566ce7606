/// <summary>
/// Preference keys and values, and the choices that the menus hand on to the level they load.
/// </summary>
public class AppLevelData
{
	public const string FIRST_START = "FirstStart";
	public const string GRAPHICS_QUALITY_KEY = "GraphicsQuality";
	// Each quality value is also the terrain's heightmap pixel error, so lower quality means a larger error.
	public const int QUALITY_LOWEST_VALUE = 100;
	public const int QUALITY_LOW_VALUE = 50;
	public const int QUALITY_MEDIUM_VALUE = 20;
	public const int QUALITY_HIGH_VALUE = 10;
	public const int QUALITY_HIGHEST_VALUE = 5;
	public const string DUST_ENABLED_KEY = "DustEnabled";
	public const string GRASS_ENABLED_KEY = "GrassEnabled";
	public const string TREES_ENABLED_KEY = "TreesEnabled";
	public const string AUDIO_KEY = "Audio";
	public const string MUSIC_KEY = "Music";
	public const string AUDIO_VOLUME_KEY = "AudioVolume";
	public const string DISABLE_RATE_DIALOG_KEY = "DisableRateDialog";
	public const string RATE_START_COUNTER = "RateStartCounter";
	public const string UNLOCKED_LEVELS = "UnlockedLevels";
	public const string UNLOCKED_MAPS = "UnlockedMaps";
	public const string CONTROL_TYPE_KEY = "ControlType";
	public const string STEERING_VALUE = "Steering";
	public const string ARROWS_VALUE = "Arrows";
	public const string ACCELEROMETER_VALUE = "Accelerometer";

	public const string Rate_URL = "https://example.com/rate";
	public const string Share_URL = "https://example.com/share";
	public const string Facebook_URL = "https://example.com/follow";
	public const string GooglePlus_URL = "https://example.com/plus";

	public enum GameMode { ARCADE, TIMEATTACK }
	public enum DayNightMode { DAY, NIGHT }

	public static GameMode Game_Mode;
	public static DayNightMode DayNight_Mode;
	public static bool GameStart;
	public static bool DustEnabled;
	public static int SelectedLevelInd;
	public static int SelectedMapInd;
	public static int SelectedVehicleInd;
}
