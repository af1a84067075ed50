// The example: the host's part of the game, what Unity would do on a phone. It registers the
// stand-in scenes and prefabs (Scenes.cs, Prefabs.cs), starts scene 0, reads the player's input as
// commands on standard input, one a line, and prints what is on the screen as text (`screen`).
// Arguments: --data DIR, the folder for the saved preferences (default ~/.stomp-game).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

static class Program {
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	static bool started;

	static void Main(string[] args) {
		Console.InputEncoding = Console.OutputEncoding = new UTF8Encoding(false);
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".stomp-game");
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--data") data = args[i + 1];
		Scenes.Register();
		Prefabs.Register();
		Host.SetDataFolder(data);
		for (string line; !Host.QuitRequested && (line = Console.ReadLine()) != null;) {
			int hash = line.IndexOf('#');
			string[] w = (hash < 0 ? line : line.Substring(0, hash)).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			if (w[0] == "quit") break;
			// Scene 0 starts with the first command that needs it, so that a leading seed seeds it too.
			if (!started && w[0] != "seed" && w[0] != "resolution") {
				Host.Start(0);
				started = true;
			}
			try { Run(w); } catch (FormatException) { } catch (OverflowException) { } catch (IndexOutOfRangeException) { }
		}
	}

	// Unknown commands, names and keys are ignored.
	static void Run(string[] w) {
		switch (w[0]) {
			case "seed": UnityEngine.Random.InitState(int.Parse(w[1], Inv)); break;
			case "wait": Host.RunSeconds(Num(w[1])); break;
			case "tap": if (Down(w)) { Host.Frame(); Up(); } break;
			// A held touch: the frame it lands and one more, so that a button held under it
			// (a song dot) feels it held before any release.
			case "press": if (Down(w)) { Host.Frame(); Host.Frame(); } break;
			case "release": Up(); break;
			case "swipe": {
				Vector2 a = new Vector2(Num(w[1]), Num(w[2])), b = new Vector2(Num(w[3]), Num(w[4]));
				Host.TouchDown(a);
				Host.Frame();
				for (int i = 1; i <= 8; i++) {
					Host.TouchMove(Vector2.Lerp(a, b, i / 8f));
					Host.Frame();
				}
				Up();
				break;
			}
			case "key": case "keydown": case "keyup":
				if (!Enum.TryParse(w[1], true, out KeyCode key) || key == KeyCode.None) break;
				if (w[0] != "keyup") { Host.KeyDown(key); Host.Frame(); }
				if (w[0] != "keydown") { Host.KeyUp(key); Host.Frame(); }
				break;
			case "focus": Host.Focus(w[1] == "on"); break;
			case "answer": Host.Answer(w[1]); break;
			case "resolution": Host.SetResolution(int.Parse(w[1], Inv), int.Parse(w[2], Inv)); break;
			case "screen": PrintScreen(); break;
		}
	}

	static float Num(string s) { return float.Parse(s, NumberStyles.Float, Inv); }

	static void Up() {
		Host.TouchUp();
		Host.Frame();
	}

	// Touches X Y, or the centre of the active object of that name; false when there is none.
	static bool Down(string[] w) {
		Vector2 p;
		if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, Inv, out float x) && float.TryParse(w[2], NumberStyles.Float, Inv, out float y)) p = new Vector2(x, y);
		else {
			string name = string.Join(" ", w, 1, w.Length - 1);
			GameObject go = Host.ActiveObjects().Find(o => o.name == name);
			if (go == null) return false;
			p = ScreenPoint(go);
		}
		Host.TouchDown(p);
		return true;
	}

	// Through UIManager's camera for an object on the UI layer, through the main camera otherwise.
	static Vector3 ScreenPoint(GameObject go) {
		Camera cam = go.layer == Prefabs.UI && UIManager.instance != null ? UIManager.instance.GetComponent<Camera>() : Camera.main;
		return cam.WorldToScreenPoint(go.transform.position);
	}

	static void PrintScreen() {
		Host.Print("scene " + Host.SceneName);
		Host.Print("ui " + UIManager.currentState + " " + UIManager.currentLayer);
		Rect r = Camera.main != null ? Camera.main.rect : new Rect(0, 0, 1, 1);
		Host.Print("view " + Short(r.x) + " " + Short(r.y) + " " + Short(r.width) + " " + Short(r.height));
		List<GameObject> live = Host.ActiveObjects();
		foreach (GameObject go in live) {
			TextMesh t = go.GetComponent<TextMesh>();
			if (t != null) Host.Print("text " + go.name + ": " + (t.text ?? "").Replace("\n", "\\n"));
		}
		foreach (GameObject go in live) {
			if (go.GetComponent<UIButton>() == null && go.GetComponent<TitleButton>() == null) continue;
			Vector3 p = ScreenPoint(go);
			SpriteRenderer s = go.GetComponent<SpriteRenderer>();
			string sprite = s != null && s.sprite != null ? " " + s.sprite.name : "";
			Host.Print("button " + go.name + " " + Mathf.RoundToInt(p.x).ToString(Inv) + " " + Mathf.RoundToInt(p.y).ToString(Inv) + sprite);
		}
	}

	static string Short(float v) { return Math.Round(v, 3).ToString("0.###", Inv); }
}
