// The start: plays Level 1 from its start to the victory screen, with the controls held to the right once
// the intro has ended, and prints what happened from the game's own state; then presses Next.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Level.NameScenes();
		Host.Scene(3, "Level 1", Level.Build);
		Host.Load(3);
		Scripts scripts = GameObject.Find("Scripts").GetComponent<Scripts>();
		Host.Run(3.1f);
		Console.WriteLine(Application.loadedLevelName + ": " + scripts.statistics.wormsDictionary.Count + " worms; the intro is over, holding right");
		Host.axes["Horizontal"] = 1;
		int worms = scripts.statistics.wormsDictionary.Count;
		while (!Level.Victory.activeSelf && Time.time < 30)
		{
			Host.Step();
			if (scripts.statistics.wormsDictionary.Count < worms && GameObject.Find("AcidCorpse(Clone)"))
			{
				worms = scripts.statistics.wormsDictionary.Count;
				Console.WriteLine(string.Format("{0:F2} s: a worm was lost to the acid, {1} left", Time.time, worms));
			}
		}
		Host.Run(2);
		VictoryScreen victory = Level.Victory.GetComponent<VictoryScreen>();
		Console.WriteLine(string.Format("Victory screen: score {0}, stars lit {1}", victory.Score.text, Array.FindAll(victory.Stars, s => s.sprite == victory.StarLit).Length));
		Console.WriteLine(string.Format("Saved progress: level 3 completed {0}, level 4 unlocked {1}, selected level {2}",
			ManageProgress.GetCompletedLevel(3), ManageProgress.GetLevelUnlocked(4), ManageProgress.GetLastLevelSelect()));
		scripts.GetComponent<UIScript>().NextLevel();
		Host.Run(2);
		Console.WriteLine("Next: scene " + Application.loadedLevel + " (" + Application.loadedLevelName + ") loaded");
	}
}
