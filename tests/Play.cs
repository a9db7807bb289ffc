using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the engine stand-in afresh, with the game's scenes named, and builds its scene in code.
public abstract class Play
{
	protected Play()
	{
		Host.Reset();
		Level.NameScenes();
		ChartboostSDK.Chartboost.Cached.Clear();
		ChartboostSDK.Chartboost.Shown.Clear();
	}

	protected static GameObject Make(string name, params Type[] types) { return Level.Make(name, null, types); }

	protected static AudioClip Clip(float length) { return new AudioClip { name = "clip", length = length }; }

	// Builds scene index with build and starts the game there.
	protected static void Scene(int index, Action build)
	{
		Host.Scene(index, null, build);
		Host.Load(index);
	}

	// For a builder: the "Scripts" object, a main camera at the origin and worms at the given points.
	protected static Worm[] Worms(params float[] xy)
	{
		Make("Scripts", typeof(Scripts), typeof(ScreenIndicator)).GetComponent<ScreenIndicator>().indicatorPrefab = Host.Prefab(Make("Indicator"));
		Make("Main Camera", typeof(Camera)).tag = "MainCamera";
		Worm[] worms = new Worm[xy.Length / 2];
		for (int i = 0; i < worms.Length; i++)
			worms[i] = Level.Worm(new Vector3(xy[2 * i], xy[2 * i + 1]));
		return worms;
	}
}
