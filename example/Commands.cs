// The player's actions as typed commands (see the README); each is echoed, and each action is
// followed by the frame it happens in.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Commands
{
	/// <summary>
	/// Echoes the line and splits it into words, with runs of spaces giving no empty words; a blank
	/// line does nothing. A word read past the end, as in "load" with no name, is reported as a
	/// missing argument. Parse or conversion failures are reported as a bad value, and other
	/// exceptions are not caught here.
	/// </summary>
	public static void Run(string line)
	{
		Console.WriteLine("> " + line);
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try { Do(w); }
		catch (IndexOutOfRangeException) { Console.WriteLine("missing argument: " + line); }
		catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { Console.WriteLine("bad value: " + line); }
	}

	/// <summary>
	/// Dispatches on the first word. Most actions end with Engine.Step: either the action is the
	/// frame's events, run after Start and before Update, or input is set just before the frame.
	/// </summary>
	static void Do(string[] w)
	{
		GameObject g;
		FieldInfo f;
		switch (w[0])
		{
			// LoadLevel only queues the scene; the step swaps it at the end of that frame, so the
			// next command sees the new scene built and awake.
			case "load": Application.LoadLevel(w[1]); Engine.Step(); break;
			// Seconds become frames of 0.02 s: "wait 1" steps 50 frames and "wait 1.5" steps 75; a
			// zero or negative time steps none.
			case "wait": for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / 0.02f); i > 0; i--) Engine.Step(); break;
			case "tap":
			case "touch":
				if ((g = Find(w[1])) == null) return;
				if (g.guiTexture == null) { Console.WriteLine(w[1] + " has no GUITexture"); return; }
				// The centre in pixels: a top-level texture at (0.5, 0.05) with a 128 by 64 inset
				// spans 576 to 704 and 8 to 72, so its centre is (640, 40).
				Vector2 centre = g.guiTexture.GetScreenRect().center;
				// Input.EndFrame clears input after every step, so a touch lasts one frame. A tap
				// presses in one frame and releases in the next, so scripts see button down and
				// button up separately.
				if (w[0] == "touch") Input.SetTouches(new Touch { position = centre, phase = TouchPhase.Began });
				else { Input.SetMouse(centre, true, false); Engine.Step(); Input.SetMouse(centre, false, true); }
				Engine.Step();
				break;
			case "enter":
			case "exit":
				// A missing third word throws here, before anything is looked up.
				GameObject other = Find(w[2]);
				if ((g = Find(w[1])) == null || other == null) return;
				// Delivered like a physics event, after Start and before Update, with the other
				// object's Collider as the argument.
				Engine.Step(() => g.SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider>()));
				break;
			case "press":
				if ((g = Find(w[1])) == null) return;
				// With a fourth word, the message carries one argument typed by Value; without
				// one, the method is called with no argument.
				Engine.Step(() => { if (w.Length > 3) g.SendMessage(w[2], Value(w[3])); else g.SendMessage(w[2]); });
				break;
			case "drive":
				if ((g = Find(w[1])) == null) return;
				if (g.rigidbody == null) { Console.WriteLine(w[1] + " has no Rigidbody"); return; }
				Vector3 v = new Vector3(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture), float.Parse(w[4], CultureInfo.InvariantCulture));
				// Set in the frame's event phase, so Update already reads the new velocity in that
				// frame.
				Engine.Step(() => g.rigidbody.velocity = v);
				break;
			case "set":
				// Only public static fields. The text is converted to the field's type with
				// invariant culture, and a type that cannot convert reports a bad value.
				if ((f = Field(w[1])) != null) f.SetValue(null, Convert.ChangeType(w[2], f.FieldType, CultureInfo.InvariantCulture));
				break;
			case "get":
				if ((f = Field(w[1])) != null) Console.WriteLine(w[1] + " = " + f.GetValue(null));
				break;
			case "answer":
				if (MobileNativeDialog.open == null) Console.WriteLine("no dialog is open");
				else MobileNativeDialog.open.Answer(w[1] == "yes" ? MNDialogResult.YES : MNDialogResult.NO);
				break;
			case "show": if ((g = Find(w[1])) != null) Show(g); break;
			// Listed in key order, because the store is sorted.
			case "prefs": foreach (var pref in PlayerPrefs.All) Console.WriteLine(pref.Key + " = " + pref.Value); break;
			default: Console.WriteLine("unknown command " + w[0]); break;
		}
	}

	static GameObject Find(string name)
	{
		GameObject g = Engine.Find(name);
		if (g == null) Console.WriteLine("no object " + name);
		return g;
	}

	// A static field of the game's or the engine's classes, e.g. StaticVariables.sv_gameModeSelected
	static FieldInfo Field(string name)
	{
		int dot = name.LastIndexOf('.');
		// The part before the last dot names the type. It is looked up first in GameManager's
		// assembly, then as a UnityEngine type in GameObject's assembly: for "Time.timeScale", no
		// game type Time is found, so UnityEngine.Time is used. A name with no dot finds nothing.
		Type type = dot < 0 ? null : typeof(GameManager).Assembly.GetType(name.Substring(0, dot)) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name.Substring(0, dot));
		FieldInfo f = type == null ? null : type.GetField(name.Substring(dot + 1), BindingFlags.Public | BindingFlags.Static);
		if (f == null) Console.WriteLine("no field " + name);
		return f;
	}

	static object Value(string text)
	{
		int i;
		float x;
		bool b;
		// Tried in this order, so "3" is an int and "3.0" a float. Engine matches a message's
		// parameter by the argument's type, so a float parameter needs the decimal form. A scene
		// object's name gives its Transform; anything else stays text.
		if (int.TryParse(text, out i)) return i;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out x)) return x;
		if (bool.TryParse(text, out b)) return b;
		GameObject g = Engine.Find(text);
		return g != null ? (object)g.transform : text;
	}

	static void Show(GameObject g)
	{
		Console.WriteLine(g.name + " active=" + g.activeInHierarchy + " position=" + g.transform.position + " rotation=" + g.transform.eulerAngles);
		foreach (Component c in g.GetComponents<Component>())
		{
			// Only these types report a state; any other component prints its name alone, plus an
			// enabled flag if it is a Behaviour.
			string state = c is GUITexture ? "texture=" + ((GUITexture)c).texture.name + " alpha=" + ((GUITexture)c).color.a.ToString("0.00", CultureInfo.InvariantCulture)
				: c is GUIText ? "text=\"" + ((GUIText)c).text + "\" alpha=" + ((GUIText)c).color.a.ToString("0.00", CultureInfo.InvariantCulture)
				: c is Rigidbody ? "velocity=" + ((Rigidbody)c).velocity + " kinematic=" + ((Rigidbody)c).isKinematic
				: c is Renderer ? "enabled=" + ((Renderer)c).enabled
				: c is Light ? "intensity=" + ((Light)c).intensity.ToString("0.00", CultureInfo.InvariantCulture)
				: c is AudioSource ? "playing=" + ((AudioSource)c).isPlaying : "";
			if (c is Behaviour) state = "enabled=" + ((Behaviour)c).enabled + " " + state;
			// The Transform is left out because the first line already shows its position and
			// rotation.
			if (!(c is Transform)) Console.WriteLine("  " + c.GetType().Name + " " + state);
		}
	}
}
