using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

// The player: builds the scene, then steps it with the real time that passed, about sixty frames a
// second, until the show quits. Esc quits; the arrow keys are the Horizontal axis.
var music = ShowScene.Build().audio;
var camera = GameObject.Find("Camera").transform;
var clock = Stopwatch.StartNew();
var last = TimeSpan.Zero;
int printedSecond = -1;

while (!Application.quitRequested)
{
	while (!Console.IsInputRedirected && Console.KeyAvailable)
	{
		var key = Console.ReadKey(true).Key;
		if (key == ConsoleKey.Escape)
			Input.PressKey(KeyCode.Escape);
		else if (key == ConsoleKey.LeftArrow || key == ConsoleKey.RightArrow)
			Input.SetHorizontal(key == ConsoleKey.LeftArrow ? -1 : 1);
	}

	var now = clock.Elapsed;
	Engine.Step((float)(now - last).TotalSeconds);
	last = now;

	if ((int)music.time > printedSecond)
	{
		printedSecond = (int)music.time;
		Console.WriteLine(FormattableString.Invariant($"{music.time,7:F2} s  camera at {camera.position}  facing {camera.forward}"));
	}
	Thread.Sleep(16);
}
Console.WriteLine(FormattableString.Invariant($"{music.time,7:F2} s  the show quit"));
