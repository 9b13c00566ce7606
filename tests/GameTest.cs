using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// PlayerPrefs, AppLevelData and the console are shared, so each test starts them afresh.
public abstract class GameTest
{
	readonly StringWriter output = new StringWriter ();

	protected GameTest ()
	{
		PlayerPrefs.DeleteAll ();
		AppLevelData.GameStart = AppLevelData.DustEnabled = false;
		AppLevelData.DayNight_Mode = AppLevelData.DayNightMode.DAY;
		Console.SetOut (output);
	}

	// The lines the stand-in printed that start with the prefix.
	protected string[] Printed (string prefix)
	{
		return output.ToString ().Split (Environment.NewLine).Where (line => line.StartsWith (prefix)).ToArray ();
	}

	protected void ClearPrinted ()
	{
		output.GetStringBuilder ().Clear ();
	}

	protected static bool Shown (Component component)
	{
		return component.gameObject.activeSelf;
	}
}
