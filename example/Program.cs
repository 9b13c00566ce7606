// The start: does the engine's part at launch. Builds the menu scene, sets it going and runs
// frames until the game asks to quit.
using UnityEngine;

var menu = new MenuScene ();
menu.Start ();
while (!Application.quitRequested)
	menu.Frame ();
