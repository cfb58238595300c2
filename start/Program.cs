// The host's part of Unity: loads the scene "Preload", runs frames, prints the visible screen as
// text after every command, and reads commands from standard input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	const string Help = "commands: click <path|name> | hover <path> on|off | key <KeyCode> [KeyCode...] | drag <slider> <value> | gui <button text> | guislider <index> <value> | scene <name> | wait <seconds> | show | quit";

	public static int Main(string[] args)
	{
		string prefs = "playerprefs.json", log = "game.log";
		// Options come as flag and value pairs; a last flag without a value is passed over by the
		// loop bound, and any unknown flag prints the usage and ends with exit code 2.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
			case "--prefs": prefs = args[i + 1]; break;
			case "--log": log = args[i + 1]; break;
			case "--lang": Driver.SystemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[i + 1]); break;
			case "--screen":
				// The size is given as WxH, so 800x600 sets width 800 and height 600; a value
				// without the x or with a non-number throws.
				string[] size = args[i + 1].Split('x');
				Screen.width = int.Parse(size[0]);
				Screen.height = int.Parse(size[1]);
				break;
			default: Console.Error.WriteLine("options: --prefs FILE --log FILE --lang German|English --screen WxH"); return 2;
			}
		}
		Driver.PrefsPath = Path.GetFullPath(prefs);
		Driver.Log = new StreamWriter(log) { AutoFlush = true };
		Driver.LoadScene("Preload");
		// Half a second of frames lets the first scene come up before its screen is printed.
		Driver.Advance(0.5f);
		Show();
		string line;
		// Input ends at the end of the stream, on quit, or once the game has asked to quit; blank
		// lines and lines starting with # are passed over.
		while (!Driver.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			if (!Run(line))
				break;
			Show();
		}
		Driver.Log.Flush();
		return 0;
	}

	static bool Run(string line)
	{
		// The first word is the command and the trimmed remainder its argument, so "drag
		// Root/Volume 0.5" gives drag and "Root/Volume 0.5".
		string verb = line.Split(' ')[0], rest = line.Substring(verb.Length).Trim();
		// Each command is followed by half a second of frames unless wait sets another span or
		// show sets none.
		float wait = 0.5f;
		switch (verb)
		{
		case "click":
			if (!NGUIDriver.Click(rest))
				Console.WriteLine("(nothing to click at " + rest + ")");
			break;
		case "hover":
			// A path may hold spaces, so the state is the text after the last space; only "on"
			// turns hovering on, any other word turns it off.
			int cut = rest.LastIndexOf(' ');
			NGUIDriver.Hover(rest.Substring(0, cut), rest.Substring(cut + 1) == "on");
			break;
		case "key":
			var keys = new System.Collections.Generic.List<KeyCode>();
			// Key names are matched to KeyCode without regard to case, and one command can press
			// several keys.
			foreach (string k in rest.Split(' ', StringSplitOptions.RemoveEmptyEntries))
				keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), k, true));
			Driver.Key(keys.ToArray());
			break;
		case "drag":
			int at = rest.LastIndexOf(' ');
			// Numbers are read with the invariant culture, so 0.5 takes a dot whatever the
			// machine's locale.
			NGUIDriver.SetSlider(rest.Substring(0, at), float.Parse(rest.Substring(at + 1), CultureInfo.InvariantCulture));
			break;
		case "gui":
			Driver.PressGuiButton(rest);
			break;
		case "guislider":
			string[] s = rest.Split(' ');
			Driver.SetGuiSlider(int.Parse(s[0]), float.Parse(s[1], CultureInfo.InvariantCulture));
			break;
		case "scene":
			Driver.LoadScene(rest);
			break;
		case "wait":
			wait = float.Parse(rest, CultureInfo.InvariantCulture);
			break;
		case "show":
			wait = 0;
			break;
		case "quit":
			return false;
		default:
			// An unknown command prints the help and keeps the loop going without running any
			// frames.
			Console.WriteLine(Help);
			return true;
		}
		Driver.Advance(wait);
		// False ends the main loop when the game has called Application.Quit during these frames.
		return !Driver.QuitRequested;
	}

	static void Show()
	{
		Console.WriteLine(NGUIDriver.Render());
	}
}
