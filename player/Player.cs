/*
 * Drives the game from typed console lines until quit is called or input ends: each line becomes
 * one input or a wait, frames run, and then only the changes are printed. Three dictionaries hold
 * the last seen visibility, label text and image fill of each object, and each report compares
 * against them. Start clears them before loading the first scene, then runs one frame so the
 * opening screen is reported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads the first scene as the engine does, then turns each typed line into a button
/// press, a touch, a tilt or a wait, and prints what a person would see change.
/// </summary>
public static class Player
{
	static readonly Dictionary<GameObject, bool> active = new Dictionary<GameObject, bool>();
	static readonly Dictionary<GameObject, string> texts = new Dictionary<GameObject, string>();
	static readonly Dictionary<GameObject, float> fills = new Dictionary<GameObject, float>();
	static string scene;

	public static void Main()
	{
		// Invariant culture makes float.Parse read "0.5" with a dot and prints fills as "0.50".
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start();
		string line;
		while (!Engine.QuitCalled && (line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Start()
	{
		active.Clear();
		texts.Clear();
		fills.Clear();
		scene = null;
		Scenes.Register();
		Engine.Start("langsel");
		Run("wait 0");
	}

	/// <summary>
	/// "object method [value]" (a whole number goes as int), "wait seconds", "touch dx" or "tilt x".
	/// </summary>
	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		var frames = 1;
		// The lookup runs before the keyword checks, so an object named wait, touch or tilt is
		// never messaged.
		var target = GameObject.Find(words[0]);
		// For example, "wait 0.5" gives 0.5 / 0.02 = 25 frames, and "wait 0" still runs one.
		if (words[0] == "wait")
			frames = Math.Max(1, (int)Math.Round(float.Parse(words[1]) / Time.fixedDeltaTime));
		else if (words[0] == "touch")
			Input.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(float.Parse(words[1]), 0) });
		else if (words[0] == "tilt")
			Input.acceleration = new Vector3(float.Parse(words[1]), 0, 0);
		else if (words.Length > 1 && target != null)
			target.SendMessage(words[1], words.Length < 3 ? null : int.TryParse(words[2], out var n) ? n : (object)words[2]);
		else
		{
			Console.WriteLine("no active object or method: " + line);
			return;
		}
		for (int i = 0; i < frames && !Engine.QuitCalled; i++)
		{
			Engine.Frame();
			// Each touch lasts exactly one frame.
			Input.touches.Clear();
		}
		Report();
	}

	static void Report()
	{
		if (Engine.Scene != scene)
			Console.WriteLine("scene: " + (scene = Engine.Scene));
		foreach (var go in Engine.Objects)
		{
			if (active.TryGetValue(go, out var was) && was != go.activeSelf)
				Console.WriteLine((go.activeSelf ? "shown: " : "hidden: ") + go.name);
			active[go] = go.activeSelf;
			// Hidden objects keep their old text and fill, so changes made while hidden print once
			// shown.
			if (!go.activeInHierarchy)
				continue;
			var text = go.GetComponent<Text>();
			if (text != null && text.text != texts.GetValueOrDefault(go, ""))
				Console.WriteLine(go.name + ": " + (texts[go] = text.text));
			var image = go.GetComponent<Image>();
			// A fill is printed only after a first sighting has recorded it, while text prints at
			// once unless empty.
			if (image != null && fills.TryGetValue(go, out var fill) && fill != image.fillAmount)
				Console.WriteLine(go.name + ": " + image.fillAmount.ToString("0.00"));
			if (image != null)
				fills[go] = image.fillAmount;
		}
		if (Engine.QuitCalled)
			Console.WriteLine("quit");
	}
}
