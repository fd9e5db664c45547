using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the engine's part: lays the scene, runs frames at 60 a second and hands on the player's
/// input, a line each from standard input, printing what each line changed.
/// </summary>
public static class Host
{
	public const float Frame = 1f / 60f;

	static readonly Dictionary<string, Vector2> swipes = new Dictionary<string, Vector2>
	{
		["up"] = new Vector2(0, 200),
		["down"] = new Vector2(0, -200),
		["left"] = new Vector2(-200, 0),
		["right"] = new Vector2(200, 0),
	};

	public static void Main()
	{
		Scene.Build();
		Console.WriteLine("(start)");
		Console.WriteLine(Report(() => Engine.Step(Frame)));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
				continue;
			Console.WriteLine("> " + line);
			Console.WriteLine(Play(line));
		}
	}

	public static void Frames(float seconds)
	{
		for (int i = (int)Math.Round(seconds / Frame); i > 0; i--)
			Engine.Step(Frame);
	}

	/// <summary>Plays one input line and says what it changed.</summary>
	public static string Play(string line)
	{
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var act = Action(words);
		return act == null ? "  not known: " + line : Report(act);
	}

	static Action Action(string[] words)
	{
		if (words.Length == 2 && words[0] == "swipe" && swipes.TryGetValue(words[1], out var way))
			return () => Swipe(way);
		if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
			return () => Frames(seconds);
		// Removing the ads is a purchase, which no saved value stands in for here.
		if (words.Length == 3 && words[0] == "pref" && words[1] != "removeads" && int.TryParse(words[2], out var value))
			return () => PlayerPrefs.SetInt(words[1], value);
		var parts = words.Length == 1 ? words[0].Split('.') : new string[0];
		if (parts.Length != 2)
			return null;
		var target = Engine.objects.SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == parts[0]);
		var method = target?.GetType().GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
		if (method == null)
			return null;
		return () =>
		{
			method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
			Engine.Step(Frame);
		};
	}

	// One touch: Began at a point, Ended the swipe's way from it on the next frame.
	static void Swipe(Vector2 way)
	{
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(500, 500) } };
		Engine.Step(Frame);
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(500 + way.x, 500 + way.y) } };
		Engine.Step(Frame);
		Input.touches = new Touch[0];
	}

	static string Report(Action act)
	{
		var before = State();
		act();
		var changed = State().Except(before).ToList();
		var lines = new List<string>();
		foreach (var word in new[] { "on", "off" })
		{
			var names = changed.Where(c => c.StartsWith(word + " ")).Select(c => c.Substring(word.Length + 1)).ToList();
			if (names.Count > 0)
				lines.Add($"  {word}: {string.Join(", ", names)}");
		}
		lines.AddRange(changed.Where(c => !c.StartsWith("on ") && !c.StartsWith("off ")).Select(c => "  " + c));
		return string.Join(Environment.NewLine, lines);
	}

	// What a screen would show: objects on and off, label texts, stored values and the time scale.
	static List<string> State() =>
		Engine.objects.Select(o => (o.activeSelf ? "on " : "off ") + o.name)
			.Concat(Engine.objects.SelectMany(o => o.GetComponents<UILabel>()).Select(l => $"{l.gameObject.name} shows \"{l.text}\""))
			.Concat(PlayerPrefs.All.Select(p => $"{p.Key} = {p.Value}"))
			.Append("timeScale " + Time.timeScale)
			.ToList();
}
