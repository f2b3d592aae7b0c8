// The start: builds the game's scenes (Scenes.cs) on the Unity stand-in, runs frames at a fixed
// step and reads one command a line, as a player would use the game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
	/// <summary>
	/// Each Engine.Step advances the game by this fixed 1/30 s. Wait turns seconds into frames by
	/// rounding up, so "wait 0.05" (1.5 frames) runs 2.
	/// </summary>
	public const float FrameTime = 1f / 30f;
	/// <summary>
	/// Collects the game's Debug lines and the host's own messages until Flush returns and clears
	/// them, so each Start or Run returns only what its own frames printed.
	/// </summary>
	readonly StringBuilder m_out = new StringBuilder();

	// prefsPath: the PlayerPrefs file (null keeps UNITY_PLAYERPREFS or the default).
	public Host(string prefsPath = null, int seed = 1)
	{
		// Only a given path overrides the variable. Otherwise it keeps whatever value the process
		// already had.
		if (prefsPath != null) Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefsPath);
		Engine.Reset();
		// From here on, every Debug line the game writes lands in m_out.
		Debug.output = line => m_out.AppendLine(line);
		// A fixed seed gives the same random sequence on every run, so a scripted session replays
		// the same way.
		UnityEngine.Random.InitState(seed);
		Kit.DefineLayers();
		Scenes.Register();
	}

	public bool Quit { get { return Engine.quitRequested; } }

	// Loads a scene as the editor's play button does, and runs its first frame.
	public string Start(int scene = 0)
	{
		// One frame runs right after the load, so the returned text already holds what the scene
		// printed on its first frame.
		Engine.LoadSceneNow(scene);
		Frames(1);
		return Flush();
	}

	public void Frames(int n)
	{
		// The loop stops as soon as a quit is requested, so no frames run after it.
		for (int i = 0; i < n && !Engine.quitRequested; i++) Engine.Step(FrameTime);
	}

	public void Wait(float seconds) { Frames(Mathf.CeilToInt(seconds / FrameTime)); }

	string Flush()
	{
		string s = m_out.ToString();
		m_out.Clear();
		return s;
	}

	public string Run(string line)
	{
		// Splitting on spaces and dropping empty entries turns "  tap  10 20 " into tap, 10, 20. A
		// blank line returns nothing.
		string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return "";
		// Holds every word after the command as a number. Words that do not parse become NaN, so
		// Arg can fall back: "tap 10 abc" gives n = {10, NaN} and a tap at (10, 0). Invariant
		// culture makes "0.5" parse in any locale.
		float[] n = a.Skip(1).Select(x => float.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
		switch (a[0])
		{
			// The cast truncates, so "frames 2.9" runs 2.
			case "frames": Frames((int)Arg(n, 0, 1)); break;
			case "wait": Wait(Arg(n, 0, 1)); break;
			// Uses the raw words joined back together, not the numbers, so a name or caption with
			// spaces still matches.
			case "click": Click(string.Join(" ", a.Skip(1))); break;
			case "tap": Tap(new Vector2(Arg(n, 0, 0), Arg(n, 1, 0))); break;
			case "swipe": Swipe(new Vector2(Arg(n, 0, 0), Arg(n, 1, 0)), new Vector2(Arg(n, 2, 0), Arg(n, 3, 0))); break;
			case "key":
				// Key names match without regard to case. Enum.TryParse also accepts a numeric
				// string.
				if (a.Length > 1 && Enum.TryParse(a[1], true, out KeyCode key)) { Input.PressKey(key); Frames(1); }
				else m_out.AppendLine("unknown key " + (a.Length > 1 ? a[1] : ""));
				break;
			case "load": UnityEngine.SceneManagement.SceneManager.LoadScene((int)Arg(n, 0, 0)); Frames(2); break;
			case "show": m_out.Append(Show()); break;
			// Only raises the flag. Main sees Quit after this returns and stops reading.
			case "quit": Engine.quitRequested = true; break;
			default: m_out.AppendLine("unknown command " + a[0] + " (frames N, wait S, click NAME, tap X Y, swipe X1 Y1 X2 Y2, key NAME, load N, show, quit)"); break;
		}
		return Flush();
	}

	/// <summary>
	/// A missing argument or a NaN from a word that did not parse yields the fallback.
	/// </summary>
	static float Arg(float[] n, int i, float fallback) { return i < n.Length && !float.IsNaN(n[i]) ? n[i] : fallback; }

	// Clicks the live, interactable button on the object of that name (or with that caption),
	// else the IMGUI button with that label.
	public void Click(string name)
	{
		// A match on the object name wins over a match on a caption, even when another button has
		// that caption. Buttons() is queried anew for each search.
		Button b = Buttons().FirstOrDefault(x => x.name == name) ?? Buttons().FirstOrDefault(x => Caption(x) == name);
		if (b != null)
		{
			// Calls the listeners directly, with no position or touch involved, then runs two
			// frames so their effects show in the output.
			b.onClick.Invoke();
			Frames(2);
			return;
		}
		// IMGUI buttons are only known by rect and label, so the click goes to the rect's centre.
		foreach (KeyValuePair<Rect, string> button in GUI.buttons)
		{
			if (button.Value != name) continue;
			GUI.Click(button.Key.center);
			Frames(2);
			return;
		}
		m_out.AppendLine("no button " + name);
	}

	static IEnumerable<Button> Buttons()
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(Button)).Cast<Button>().Where(b => b.isActiveAndEnabled && b.interactable);
	}

	static string Caption(Button b)
	{
		Text t = b.GetComponentInChildren<Text>();
		// A missing or hidden caption gives null, so a hidden label can never match a click.
		return t != null && t.isActiveAndEnabled ? t.text : null;
	}

	public void Tap(Vector2 p)
	{
		// Began and Ended go in separate frames with finger 0, so the game sees a touch that lasts
		// one frame.
		Input.AddTouch(0, p, TouchPhase.Began);
		Frames(1);
		Input.AddTouch(0, p, TouchPhase.Ended);
		Frames(1);
	}

	public void Swipe(Vector2 from, Vector2 to)
	{
		// A swipe takes 8 frames: Began, six Moved steps, then Ended. From (0,0) to (60,0) the
		// moves land at x 10, 20, … 60, so the last move already sits on the end point.
		const int steps = 6;
		Input.AddTouch(0, from, TouchPhase.Began);
		Frames(1);
		for (int i = 1; i <= steps; i++)
		{
			Input.AddTouch(0, Vector2.Lerp(from, to, (float)i / steps), TouchPhase.Moved);
			Frames(1);
		}
		Input.AddTouch(0, to, TouchPhase.Ended);
		Frames(1);
	}

	// What a player sees and hears: the scene, the texts, the buttons, the sounds and what the camera shows.
	public string Show()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
		foreach (Text t in UnityEngine.Object.FindObjectsOfType(typeof(Text)).Cast<Text>())
		{
			// Empty texts are left out.
			if (t.isActiveAndEnabled && t.text != "") s.AppendLine("text " + t.name + ": " + t.text);
		}
		s.AppendLine("buttons: " + string.Join(", ", Buttons().Select(b => b.name).Concat(GUI.buttons.Select(b => b.Value))));
		// Images that carry a Button are left out, since the buttons line already names them.
		IEnumerable<Image> pictures = UnityEngine.Object.FindObjectsOfType(typeof(Image)).Cast<Image>().Where(i => i.isActiveAndEnabled && i.GetComponent<Button>() == null);
		s.AppendLine("pictures: " + string.Join(", ", pictures.Select(i => i.name)));
		IEnumerable<AudioSource> heard = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(a => a.isPlaying && !a.mute);
		s.AppendLine("hears: " + string.Join(", ", heard.Select(a => a.name + " " + a.clip.name)));
		foreach (string label in GUI.labels) s.AppendLine("label: " + label);
		Camera cam = Camera.main;
		if (cam != null)
		{
			s.AppendLine("camera fov " + cam.fieldOfView.ToString("0.0", CultureInfo.InvariantCulture) + " looking " + cam.transform.eulerAngles);
			foreach (Renderer r in UnityEngine.Object.FindObjectsOfType(typeof(Renderer)).Cast<Renderer>())
			{
				// Line renderers are skipped, as are disabled renderers.
				if (!r.enabled || r is LineRenderer) continue;
				Vector3 p = cam.WorldToScreenPoint(r.bounds.center);
				// Keeps only renderers whose bounds centre is in front of the camera (z > 0) and
				// inside the screen rectangle. z is then the depth in metres, printed with the
				// position.
				if (p.z <= 0 || p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height) continue;
				s.AppendLine(string.Format(CultureInfo.InvariantCulture, "sees {0} at {1:0} {2:0}, {3:0.0} m", r.name, p.x, p.y, p.z));
			}
		}
		return s.ToString();
	}

	public static void Main(string[] args)
	{
		Host host = new Host();
		Console.Write(host.Start(0));
		string line;
		// Reads commands until a quit is requested or input ends.
		while (!host.Quit && (line = Console.ReadLine()) != null)
		{
			Console.Write(host.Run(line));
			if (host.Quit) Console.WriteLine("quit");
		}
		// Saved once on exit, so settings changed during the session reach the PlayerPrefs file.
		PlayerPrefs.Save();
	}
}
