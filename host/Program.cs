// The start: boots the game as the Unity player would, then runs the frame loop in real time until the game quits.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

Boot.Start();

const double frameTime = 1.0 / 60.0;
Stopwatch clock = Stopwatch.StartNew();
double last = 0;

while (!Engine.IsQuitRequested)
{
	double now = clock.Elapsed.TotalSeconds;
	float dt = (float)Math.Min(now - last, 1.0 / 3.0);
	last = now;

	Engine.Tick(dt);

	double rest = frameTime - (clock.Elapsed.TotalSeconds - now);
	if (rest > 0)
	{
		Thread.Sleep(TimeSpan.FromSeconds(rest));
	}
}
