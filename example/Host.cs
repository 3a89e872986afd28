// The host's part of Unity, as an example: it starts the game, plays the player's action lines
// from standard input (taps, holds, drags, keys, waits) and prints what happens.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	static void Main ()
	{
		Start ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Run (line);
	}

	/// <summary>
	/// Loads build index 0, the loading screen, which opens the title page.
	/// </summary>
	public static void Start ()
	{
		Engine.buildList = Scenes.build;
		Engine.build = Scenes.Build;
		Load (Scenes.build [0]);
	}

	/// <summary>
	/// The object of that name, active or not.
	/// </summary>
	public static GameObject Named (string name)
	{
		return Engine.objects.FirstOrDefault (obj => obj.name == name);
	}

	public static void Run (string line)
	{
		string[] words = line.Split ((char[]) null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words [0].StartsWith ("#"))
			return;
		float[] numbers = new float[words.Length];
		bool numeric = true;
		for (int i = 2; i < words.Length; i++)
			numeric &= float.TryParse (words [i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers [i]);
		GameObject obj = words.Length > 1 ? Named (words [1]) : null;
		switch (words [0]) {
		case "wait" when words.Length == 2 && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
			Frames (seconds);
			return;
		case "key" when words.Length == 2 && words [1] == "escape":
			Input.keyDown = KeyCode.Escape;
			Engine.Step ();
			Input.keyDown = KeyCode.None;
			return;
		case "load" when words.Length == 2:
			if (Scenes.build.Contains (words [1]))
				Load (words [1]);
			else
				Console.WriteLine ("no scene named " + words [1]);
			return;
		case "click" when words.Length == 2:
		case "show" when words.Length == 2:
		case "hold" when words.Length == 3 && numeric:
		case "drag" when words.Length >= 4 && words.Length % 2 == 0 && numeric:
			if (obj == null)
				Console.WriteLine ("no object named " + words [1]);
			else if (words [0] == "click")
				Click (obj);
			else if (words [0] == "show")
				Console.WriteLine (Show (obj));
			else if (words [0] == "hold")
				Hold (obj, numbers [2]);
			else
				Drag (obj, numbers.Skip (2).ToArray ());
			return;
		}
		Console.WriteLine ("not an action: " + line.Trim ());
	}

	static void Load (string name)
	{
		Engine.Load (name);
		Engine.Step ();
	}

	static void Frames (float seconds)
	{
		for (int i = (int) Math.Round (seconds / Engine.step); i > 0 && !Engine.quit; i--)
			Engine.Step ();
	}

	static void Click (GameObject obj)
	{
		tk2dButton button = obj.GetComponent<tk2dButton> ();
		if (button == null)
			Console.WriteLine (obj.name + " is not a button");
		else
			button.Tap ();
	}

	/// <summary>
	/// The press calls the control's pointer_down handlers and the release its pointer_up handler,
	/// while the control is active.
	/// </summary>
	static void Hold (GameObject obj, float seconds)
	{
		HoldControl control = obj.GetComponent<HoldControl> ();
		if (control == null) {
			Console.WriteLine (obj.name + " is not a hold control");
			return;
		}
		GameObject script = GameObject.Find ("ScriptObject");
		bool pressed = obj.activeInHierarchy;
		if (pressed)
			foreach (string down in control.down)
				script.SendMessage (down);
		Frames (seconds);
		if (pressed && obj.activeInHierarchy)
			script.SendMessage (control.up);
	}

	/// <summary>
	/// Presses on the object, moves the pointer through the points in steps of a tenth of a unit,
	/// one frame a step, and releases.
	/// </summary>
	static void Drag (GameObject obj, float[] points)
	{
		Collider collider = obj.GetComponent<Collider> ();
		bool pressed = obj.activeInHierarchy && collider != null && collider.enabled;
		Vector3 pointer = obj.transform.position;
		Input.mousePosition = pointer;
		if (pressed)
			obj.SendMessage ("OnMouseDown");
		for (int i = 0; i < points.Length; i += 2) {
			Vector3 from = pointer;
			pointer = new Vector3 (points [i], points [i + 1], 0);
			int steps = Math.Max (1, (int) Math.Ceiling ((pointer - from).magnitude / 0.1f));
			for (int k = 1; k <= steps && !Engine.quit; k++) {
				Input.mousePosition = from + (pointer - from) * ((float) k / steps);
				if (pressed)
					obj.SendMessage ("OnMouseDrag");
				Engine.Step ();
			}
		}
		if (pressed)
			obj.SendMessage ("OnMouseUp");
	}

	public static string Show (GameObject obj)
	{
		Transform t = obj.transform;
		string line = obj.name + " active=" + obj.activeInHierarchy + " pos=" + Text (t.position) + " scale=" + Text (t.localScale) + " rot=" + Text (t.localEulerAngles.z);
		if (obj.GetComponent<SpriteRenderer> () is SpriteRenderer sprite)
			line += " sprite=" + OnOff (sprite.enabled) + " alpha=" + Text (sprite.color.a);
		if (obj.GetComponent<Collider> () is Collider collider)
			line += " collider=" + OnOff (collider.enabled);
		if (obj.GetComponent<tk2dButton> () is tk2dButton button)
			line += " button=" + OnOff (button.enabled);
		if (obj.GetComponent<Animator> () is Animator animator)
			line += " anim=" + OnOff (animator.enabled);
		if (obj.GetComponent<AudioSource> () is AudioSource sound)
			line += " sound=" + OnOff (sound.isPlaying);
		if (obj.GetComponent<ParticleSystem> () is ParticleSystem particles)
			line += " particles=" + OnOff (particles.isPlaying);
		if (obj.GetComponent<Image> () is Image image)
			line += " fill=" + Text (image.fillAmount);
		if (obj.GetComponent<Text> () is Text text)
			line += " text=\"" + text.text + "\"";
		return line;
	}

	static string OnOff (bool on)
	{
		return on ? "on" : "off";
	}

	static string Text (float number)
	{
		return (Math.Round (number, 2) + 0.0).ToString ("0.00", CultureInfo.InvariantCulture);
	}

	static string Text (Vector3 v)
	{
		return "(" + Text (v.x) + ", " + Text (v.y) + ", " + Text (v.z) + ")";
	}
}

/// <summary>
/// A control that the player holds: the pointer_down and pointer_up handlers it calls on
/// ScriptObject, as the scenes' event triggers did.
/// </summary>
public class HoldControl : MonoBehaviour
{
	public string[] down;
	public string up;
}
