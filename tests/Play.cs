using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start program as a person types to it, on fresh prefs, and returns what it printed.
/// </summary>
static class Play
{
	static readonly StringWriter output = new StringWriter();

	public static string Start(string lang = "en", int rounds = 11)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("rounds", rounds);
		if (lang != null)
			PlayerPrefs.SetString("lang", lang);
		return Restart();
	}

	/// <summary>
	/// A later start of the program, on the prefs that are there.
	/// </summary>
	public static string Restart()
	{
		output.GetStringBuilder().Clear();
		Player.Start();
		return output.ToString();
	}

	public static string Output => output.ToString();

	public static string Run(params string[] lines)
	{
		output.GetStringBuilder().Clear();
		foreach (var line in lines)
			Player.Run(line);
		return output.ToString();
	}

	/// <summary>
	/// Holds the power gauge, then the angle gauge, for the given seconds, throws and waits.
	/// </summary>
	public static string Throw(string power, string angle = "0.2", string rest = "12") =>
		Run("Actions Shot", "wait " + power, "Actions Shot", "wait " + angle, "Actions Shot", "wait " + rest);

	public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
