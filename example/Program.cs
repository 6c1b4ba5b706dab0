// The host's part: builds the scene named on the command line, runs frames through the engine
// stand-in, and plays the user from commands typed on standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Session.Start(args.Length > 0 ? args[0] : "scene_aircrafthockey");
		Console.Write(Session.Output());
		string Line;
		while (!Session.Ended && (Line = Console.ReadLine()) != null && Line.Trim() != "quit")
		{
			if (Line.Trim().Length == 0) continue;
			Console.WriteLine("> " + Line.Trim());
			Console.Write(Session.Do(Line));
		}
		// One closing frame, so that what the last command started (a scene load) is seen.
		if (!Session.Ended) Console.Write(Session.Do("wait 0.02"));
	}
}

/// <summary>One run of the example: the commands of SCENES.md, each answered with what the screen shows.</summary>
public static class Session
{
	private static readonly StringBuilder Printed = new StringBuilder();
	public static bool Ended { get; private set; }

	public static void Start(string scene)
	{
		Host.Reset();
		Ended = false;
		Printed.Clear();
		Host.SceneLoader = Load;
		Load(scene);
	}
	private static void Load(string scene)
	{
		Print("load " + scene);
		MethodInfo Builder = typeof(Scenes).GetMethod(scene, BindingFlags.Static | BindingFlags.Public);
		if (Builder == null)
		{
			Print(scene + " is not in this project; the example ends.");
			Ended = true;
			return;
		}
		Application.loadedLevelName = scene;
		Builder.Invoke(null, null);
		Host.Step();
	}
	private static void Print(string text) { Printed.AppendLine(text); }

	/// <summary>Runs one command and returns what it printed.</summary>
	public static string Do(string line)
	{
		string[] Words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string Rest = line.Trim().Substring(Words[0].Length).Trim();
		switch (Words[0])
		{
			case "wait": Host.Run(Number(Words[1])); break;
			case "click": Host.Press(Rest); break;
			case "tap": Press(Rest, 0f, null); break;
			case "hold": Press(Rest.Substring(0, Rest.LastIndexOf(' ')), Number(Words[Words.Length - 1]), null); break;
			case "drag":
				// Two points, or two names split where both are active objects.
				int Split = Enumerable.Range(2, Words.Length - 3).First(i => Words.Length == 6 ? i == 3 : GameObject.Find(string.Join(" ", Words, 1, i - 1)) != null && GameObject.Find(string.Join(" ", Words, i, Words.Length - 1 - i)) != null);
				Press(string.Join(" ", Words, 1, Split - 1), Number(Words[Words.Length - 1]), string.Join(" ", Words, Split, Words.Length - 1 - Split));
				break;
			case "tilt": Input.acceleration = new Vector3(Number(Words[1]), Number(Words[2]), Number(Words[3])); Host.Step(); break;
			case "gyro": Input.gyro.attitude = Quaternion.Euler(Number(Words[1]), Number(Words[2]), Number(Words[3])); Host.Step(); break;
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), Words[1])); Host.Step(); break;
			case "cheat":
				foreach (MonoBehaviour Script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
				{
					FieldInfo Field = Script.GetType().GetField("FlagCheat");
					if (Field != null) Field.SetValue(Script, true);
				}
				break;
			case "list":
				foreach (GameObject Item in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(o => o.name.StartsWith(Rest)))
				{
					string Text = Item.GetComponent<TextMesh>() != null ? " text=" + Item.GetComponent<TextMesh>().text : "";
					string Colour = Item.renderer != null ? " colour=" + Item.renderer.material.color : "";
					Print(Item.name + " at " + Item.transform.position + Text + Colour);
				}
				break;
			default: Print("unknown command: " + Words[0]); break;
		}
		return Output();
	}

	/// <summary>The game time, the scene, the buttons of the last GUI pass and each GUIText.</summary>
	public static string Output()
	{
		Print(string.Format(CultureInfo.InvariantCulture, "time {0:F2}  scene {1}  buttons [{2}]", Time.time, Application.loadedLevelName, string.Join(", ", Host.Buttons)));
		foreach (GUIText Text in UnityEngine.Object.FindObjectsOfType<GUIText>()) Print("  " + Text.name + ": " + Text.text.Replace("\r\n", "\n").Replace("\n", "\n    "));
		string Result = Printed.ToString();
		Printed.Clear();
		return Result;
	}

	/// <summary>Button 0 down at a point ("X Y" or an object's name), moved to the second point over the seconds held, then up.</summary>
	private static void Press(string from, float seconds, string to)
	{
		Vector3 Start = ScreenPoint(from), End = to == null ? Start : ScreenPoint(to);
		int Frames = Math.Max(1, Mathf.RoundToInt(seconds / Time.fixedDeltaTime));
		Input.SetMouseButton(0, true);
		for (int i = 0; i < Frames; i++)
		{
			Input.mousePosition = Start + (End - Start) * ((float)i / Math.Max(1, Frames - 1));
			Host.Step();
		}
		Input.SetMouseButton(0, false);
		Host.Step();
	}
	/// <summary>Where the named object appears through the scene's game camera, or the given pixel.</summary>
	public static Vector3 ScreenPoint(string target)
	{
		string[] Parts = target.Split(' ');
		float X, Y;
		if (Parts.Length == 2 && float.TryParse(Parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out X) && float.TryParse(Parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out Y)) return new Vector3(X, Y, 0f);
		GameObject Item = GameObject.Find(target);
		if (Item == null) throw new ArgumentException("no active object named " + target);
		Vector3 Point = GameCamera().WorldToScreenPoint(Item.transform.position);
		return new Vector3(Point.x, Point.y, 0f);
	}
	/// <summary>The camera beside the game's _Camera script, else the first one.</summary>
	public static Camera GameCamera()
	{
		MonoBehaviour Game = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(s => s.GetType().Name.EndsWith("_Camera") && s.camera != null);
		return Game != null ? Game.camera : UnityEngine.Object.FindObjectsOfType<Camera>().FirstOrDefault();
	}
	private static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
}
