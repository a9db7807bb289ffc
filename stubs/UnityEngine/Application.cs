// Plain stand-in for the game engine (see Host.cs): the application, saved preferences, input, time and log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return Host.scenes.ContainsKey(loadedLevel) ? Host.scenes[loadedLevel] : ""; } }
		public static int levelCount { get { return Host.scenes.Count; } }

		public static void LoadLevel(int index) { Host.pendingLevel = index; }
		public static void Quit() { Host.quit = true; }
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static string GetString(string key) { return values.ContainsKey(key) ? values[key] as string ?? "" : ""; }
		public static int GetInt(string key) { return values.ContainsKey(key) && values[key] is int ? (int)values[key] : 0; }
		public static float GetFloat(string key) { return values.ContainsKey(key) && values[key] is float ? (float)values[key] : 0; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void Save() { }
	}

	public enum KeyCode { Return, Escape, Space, Plus, Minus, E, Q, KeypadPlus, KeypadMinus }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// Reads the state that the host sets (Host.keys, Host.touches, ...).
	public static class Input
	{
		public static int touchCount { get { return Host.touches.Count; } }
		public static Vector3 mousePosition { get { return Host.mousePosition; } }

		public static Touch GetTouch(int index) { return Host.touches[index]; }
		public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
		public static bool GetButton(string name) { return Host.buttons.Contains(name); }
		public static float GetAxis(string name) { return Host.axes.ContainsKey(name) ? Host.axes[name] : 0; }
		public static bool GetMouseButtonDown(int button) { return Host.mouseDown; }
	}

	public static class Time
	{
		public const float deltaTime = 0.02f, fixedDeltaTime = 0.02f;

		public static float time { get { return Host.frame * deltaTime; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Host.resources.ContainsKey(path) ? Host.resources[path] : null; }
	}
}
