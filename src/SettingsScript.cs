/*
 * Settings panel that keeps saved preferences in PlayerPrefs, shows them in the UI controls and
 * applies each change to the running game. OnEnable reads the stored control type and volume into
 * the controls, then GetGraphicsValues does the same for graphics quality and the tree, grass and
 * dust toggles. The slider and toggle handlers tell controls apart by their GameObject name, save
 * each change at once with PlayerPrefs.Save, and then apply it to live state: AudioListener
 * volume, the active terrain, the static GamePlayGUI.ControlType and AppLevelData.DustEnabled. In
 * Unity UI, setting a slider's value or a toggle's isOn raises its value-changed event, so any
 * handler attached to that control also runs when OnEnable loads values.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class SettingsScript : MonoBehaviour
{
    public GameObject MainUI;
    public Text GraphicsTxt;
    public Slider GraphicsSlider;
    public Slider AudioSlider;
    public Toggle SteeringTgl, ArrowsTgl, AccelerometerTgl, TreesTgl, GrassTgl, DustTgl;
    public AudioClip TickSound;
    public GamePlayGUI gamePlayGUI;

	public void OnEnable()
	{
		// With no saved key the default is steering. Any stored value other than the steering or
		// arrows values selects the accelerometer toggle.
		if(PlayerPrefs.GetString(AppLevelData.CONTROL_TYPE_KEY, AppLevelData.STEERING_VALUE) == AppLevelData.STEERING_VALUE)
			SteeringTgl.isOn = true;
		else
			if(PlayerPrefs.GetString(AppLevelData.CONTROL_TYPE_KEY, AppLevelData.STEERING_VALUE) == AppLevelData.ARROWS_VALUE)
				ArrowsTgl.isOn = true;
			else
				AccelerometerTgl.isOn = true;
		
		GetGraphicsValues();
		// An unsaved volume defaults to 1. This line only moves the slider; the listener volume is
		// set in OnSliderValueChanged.
		AudioSlider.value = PlayerPrefs.GetFloat(AppLevelData.AUDIO_VOLUME_KEY, 1);
	}
	
        /// <summary>
        /// The branch is chosen by the slider's GameObject name, so renaming "GraphicsSlider" or
        /// "AudioSlider" in the scene stops that branch from running. A slider with any other name
        /// is ignored.
        /// </summary>
        public void OnSliderValueChanged (Slider slider)
	{
		// The cast truncates the value, so 3.7 becomes 3 (Medium). Values outside 1 to 5 match no
		// case in SetQualityValue and change nothing.
		if(slider.name.Equals("GraphicsSlider"))
			SetQualityValue((int)slider.value);
		else
			if(slider.name.Equals("AudioSlider"))
			{
				PlayerPrefs.SetFloat(AppLevelData.AUDIO_VOLUME_KEY, slider.value);
				PlayerPrefs.Save();
				AudioListener.volume = slider.value;
			}
	}
	
        /// <summary>
        /// The three control-type toggles act only when turned on, so switching from one to another
        /// saves only the newly chosen type. The tree, grass and dust toggles act on both states
        /// and store the strings "true" or "false", which GetGraphicsValues compares against.
        /// </summary>
        public void OnToggleValueChanged (Toggle tgl)
	{
	        if(tgl.name.Equals("SteeringTgl") && tgl.isOn)
	        {
	            GamePlayGUI.Audio.PlayOneShot(TickSound);
	            PlayerPrefs.SetString(AppLevelData.CONTROL_TYPE_KEY, AppLevelData.STEERING_VALUE);
	            PlayerPrefs.Save();
	            GamePlayGUI.ControlType = AppLevelData.STEERING_VALUE;
	        }
	        else
	            if(tgl.name.Equals("ArrowsTgl") && tgl.isOn)
	            {
	                GamePlayGUI.Audio.PlayOneShot(TickSound);
	                PlayerPrefs.SetString(AppLevelData.CONTROL_TYPE_KEY, AppLevelData.ARROWS_VALUE);
	                PlayerPrefs.Save();
	                GamePlayGUI.ControlType = AppLevelData.ARROWS_VALUE;
	            }
	            else
	                if(tgl.name.Equals("AccelerometerTgl") && tgl.isOn)
	                {
	                    GamePlayGUI.Audio.PlayOneShot(TickSound);
	                    PlayerPrefs.SetString(AppLevelData.CONTROL_TYPE_KEY, AppLevelData.ACCELEROMETER_VALUE);
	                    PlayerPrefs.Save();
	                    GamePlayGUI.ControlType = AppLevelData.ACCELEROMETER_VALUE;
	                }
	                else
	                    if(tgl.name.Equals("TreesTgl"))
	                    {
	                        if(tgl.isOn)
	                        {
	                            PlayerPrefs.SetString(AppLevelData.TREES_ENABLED_KEY, "true");
	                            // A tree distance of 1000 draws trees out to that range, and 0
	                            // hides them.
	                            Terrain.activeTerrain.treeDistance = 1000;
	                        }
	                        else
	                        {
	                            PlayerPrefs.SetString(AppLevelData.TREES_ENABLED_KEY, "false");
	                            Terrain.activeTerrain.treeDistance = 0;
	                        }
	                        PlayerPrefs.Save();
	                    }
	                    else
	                        if(tgl.name.Equals("GrassTgl"))
	                        {
	                            if(tgl.isOn)
	                            {
	                                PlayerPrefs.SetString(AppLevelData.GRASS_ENABLED_KEY, "true");
	                                // A detail distance of 250 shows grass, and 0 hides it.
	                                Terrain.activeTerrain.detailObjectDistance = 250;
	                            }
	                            else
	                            {
	                                PlayerPrefs.SetString(AppLevelData.GRASS_ENABLED_KEY, "false");
	                                Terrain.activeTerrain.detailObjectDistance = 0;
	                            }
	                            PlayerPrefs.Save();
	                        }
	                        else
	                            if(tgl.name.Equals("DustTgl"))
	                            {
	                                if(tgl.isOn)
	                                {
	                                    PlayerPrefs.SetString(AppLevelData.DUST_ENABLED_KEY, "true");
	                                    // This static flag is read every frame by
	                                    // WheelAlignment_Script before it spawns slip dust.
	                                    AppLevelData.DustEnabled = true;
	                                }
	                                else
	                                {
	                                    PlayerPrefs.SetString(AppLevelData.DUST_ENABLED_KEY, "false");
	                                    AppLevelData.DustEnabled = false;
	                                }
	                                PlayerPrefs.Save();
	                            }
	    }
	
        /// <summary>
        /// Maps slider positions 1 to 5 to the AppLevelData quality constants. The same constant is
        /// both the saved preference and the terrain's heightmapPixelError, so changing one of
        /// those constants changes both. Any other value does nothing.
        /// </summary>
        public void SetQualityValue (int val)
	{
	    switch(val)
	    {
	    case 1:
	        PlayerPrefs.SetInt(AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_LOWEST_VALUE);
	        PlayerPrefs.Save();
	        GraphicsTxt.text = "Lowest";
	        Terrain.activeTerrain.heightmapPixelError = AppLevelData.QUALITY_LOWEST_VALUE;
	        break;
	
	    case 2:
	        PlayerPrefs.SetInt(AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_LOW_VALUE);
	        PlayerPrefs.Save();
	        GraphicsTxt.text = "Low";
	        Terrain.activeTerrain.heightmapPixelError = AppLevelData.QUALITY_LOW_VALUE;
	        break;
	
	    case 3:
	        PlayerPrefs.SetInt(AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_MEDIUM_VALUE);
	        PlayerPrefs.Save();
	        GraphicsTxt.text = "Medium";
	        Terrain.activeTerrain.heightmapPixelError = AppLevelData.QUALITY_MEDIUM_VALUE;
	        break;
	
	    case 4:
	        PlayerPrefs.SetInt(AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_HIGH_VALUE);
	        PlayerPrefs.Save();
	        GraphicsTxt.text = "High";
	        Terrain.activeTerrain.heightmapPixelError = AppLevelData.QUALITY_HIGH_VALUE;
	        break;
	
	    case 5:
	        PlayerPrefs.SetInt(AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_HIGHEST_VALUE);
	        PlayerPrefs.Save();
	        GraphicsTxt.text = "Highest";
	        Terrain.activeTerrain.heightmapPixelError = AppLevelData.QUALITY_HIGHEST_VALUE;
	        break;
	    }
	}
	
        public void GetGraphicsValues ()
	{
		// Reverse of SetQualityValue. An unsaved value defaults to Medium, which puts the slider
		// at 3. A stored value that matches no constant leaves the slider and text unchanged.
		int val = PlayerPrefs.GetInt(AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_MEDIUM_VALUE);
		if(val == AppLevelData.QUALITY_LOWEST_VALUE)
		{
			GraphicsTxt.text = "Lowest";
			GraphicsSlider.value = 1;
		}
		else if(val == AppLevelData.QUALITY_LOW_VALUE)
		{
			GraphicsTxt.text = "Low";
			GraphicsSlider.value = 2;
		}
		else if(val == AppLevelData.QUALITY_MEDIUM_VALUE)
		{
			GraphicsTxt.text = "Medium";
			GraphicsSlider.value = 3;
		}
		else if(val == AppLevelData.QUALITY_HIGH_VALUE)
		{
			GraphicsTxt.text = "High";
			GraphicsSlider.value = 4;
		}
		else if(val == AppLevelData.QUALITY_HIGHEST_VALUE)
		{
			GraphicsTxt.text = "Highest";
			GraphicsSlider.value = 5;
		}
		
		// Only the exact string "false" turns a toggle off. Any other stored value, including the
		// "true" default, leaves the toggle as it already is.
		if(PlayerPrefs.GetString(AppLevelData.TREES_ENABLED_KEY, "true").Equals("false"))
			TreesTgl.isOn = false;
		
		if(PlayerPrefs.GetString(AppLevelData.GRASS_ENABLED_KEY, "true").Equals("false"))
			GrassTgl.isOn = false;
		
		if(PlayerPrefs.GetString(AppLevelData.DUST_ENABLED_KEY, "true").Equals("false"))
			DustTgl.isOn = false;
	}
}
