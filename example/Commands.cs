// The host's touches: each typed command does what a finger on the device would, and `look`
// prints what the screen shows.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Turns each typed line into the input a finger or the device would give, then reports what the
/// screen shows. Run splits the line into a verb, a first argument and the rest of the line. It
/// drives the matching component, Input field or Host call and returns any message. Touchable,
/// which click, toggle, type, slide and drag all use, decides as a real touch would whether the
/// named object's handler is reached. World objects need an enabled Collider2D, and UI must be the
/// topmost image at its own screen point. The fixed screen centre is shared state, used to place UI
/// positions on the screen.
/// </summary>
public static class Commands {
	/// <summary>
	/// Read once when the class is first used, so a later change of Screen size is not followed; on
	/// 1920x1080 it is (960,540), the point that a canvas position of zero maps to.
	/// </summary>
	static readonly Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);

	/// <summary>Runs one command line and returns what it prints.</summary>
	public static string Run(string line) {
		// The limit of three keeps everything after the second word together, so "type Name hello
		// world" gives arg "Name" and rest "hello world".
		string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		string arg = w.Length > 1 ? w[1] : "", rest = w.Length > 2 ? w[2] : "";
		string result = "";
		switch (w[0]) {
		case "click":
			Button b = Touchable<Button>(arg, ref result);
			// A click on a button that is not interactable or not enabled does nothing, and the
			// result stays empty unless Touchable set a reason.
			if (b != null && b.interactable && b.enabled) b.onClick.Invoke();
			break;
		case "toggle":
			Toggle t = Touchable<Toggle>(arg, ref result);
			// Inside a ToggleGroup a touch only turns the toggle on, as with a radio choice; a
			// toggle outside a group flips.
			if (t != null && t.interactable) t.isOn = t.group != null || !t.isOn;
			break;
		case "type":
			InputField input = Touchable<InputField>(arg, ref result);
			if (input != null) input.text = rest;
			break;
		case "slide":
			Slider slider = Touchable<Slider>(arg, ref result);
			// The value must parse with invariant culture (a dot as the decimal mark); float.Parse
			// throws on anything else.
			if (slider != null) slider.value = Number(rest);
			break;
		case "drag": return Drag(arg, rest);
		case "tilt":
			Input.acceleration = new Vector3(Number(arg), Number(rest), 0);
			break;
		case "pause": Host.Pause(true); break;
		case "resume": Host.Pause(false); break;
		case "wait":
			float seconds;
			// A missing or non-numeric duration falls through to the usage text.
			if (!Number(arg, out seconds)) goto default;
			Host.Run(seconds);
			return "";
		case "look": return Look();
		default: return "commands: click, toggle, type, slide, drag, tilt, pause, resume, wait, look, quit";
		}
		// Only the commands that break out of the switch reach this single Host.Run(0) call; drag,
		// wait, look and the usage text return before it.
		Host.Run(0);
		return result;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static bool Number(string s, out float f) { return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f); }

	/// <summary>The latest active object of that name; a copy's "(Clone)" may be left out.</summary>
	static GameObject Find(string name) {
		Object[] all = Object.FindObjectsOfType(typeof(Transform));
		// FindObjectsOfType lists only active objects, and walking from the end returns the last
		// match in that list.
		for (int i = all.Length - 1; i >= 0; i--) {
			GameObject g = ((Transform)all[i]).gameObject;
			if (g.name == name || g.name == name + "(Clone)") return g;
		}
		return null;
	}

	static Vector2 ScreenPoint(Transform t) {
		// A UI position is taken as relative to the screen centre, so a RectTransform at (100,-50)
		// on 1920x1080 gives (1060,490); other objects go through the camera tagged MainCamera.
		return t is RectTransform ? (Vector2)t.position + centre : (Vector2)Camera.main.WorldToScreenPoint(t.position);
	}

	static bool OnScreen(Vector2 p) { return p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height; }

	/// <summary>
	/// The handler that a touch on the named object reaches: on screen UI goes to the topmost image
	/// under the finger and up its parents, as the engine's raycaster does; a world object needs its
	/// enabled Collider2D.
	/// </summary>
	static T Touchable<T>(string name, ref string why) where T : class {
		GameObject g = Find(name);
		if (g == null) {
			why = "nothing named " + name + " on screen";
			return null;
		}
		if (!(g.transform is RectTransform)) {
			Collider2D c = g.GetComponent<Collider2D>();
			// A world object gets no hit test, only the collider check, and the result is null
			// when the object has no T.
			if (c != null && c.enabled) return g.GetComponent<T>();
			why = name + " doesn't take a touch now";
			return null;
		}
		Vector2 p = ScreenPoint(g.transform);
		GameObject hit = null;
		if (OnScreen(p))
			foreach (Canvas canvas in Object.FindObjectsOfType(typeof(Canvas))) Hit(canvas.transform, p, ref hit);
		T handler = hit == null ? null : hit.GetComponentInParent<T>();
		// The handler must sit on the named object or one of its parents; a handler on something
		// else under the finger means the object is covered.
		for (Transform up = g.transform; up != null && handler != null; up = up.parent)
			if (up.gameObject == ((Component)(object)handler).gameObject) return handler;
		// With no image at the point, or the point outside the screen, the reason given is "off
		// screen".
		why = name + (hit == null ? " is off screen" : " is covered by " + hit.name);
		return null;
	}

	static void Hit(Transform t, Vector2 p, ref GameObject hit) {
		// An inactive object is skipped together with all its children, so a hidden panel never
		// takes a hit.
		if (!t.gameObject.activeSelf) return;
		RectTransform r = t as RectTransform;
		if (r != null && t.GetComponent<Image>() != null) {
			Vector2 c = ScreenPoint(r);
			Rect rect = r.rect;
			// The rect is relative to the pivot, so this is an inclusive box test from rect.x to
			// xMax and from rect.y to rect.y plus its height.
			if (p.x >= c.x + rect.x && p.x <= c.x + rect.xMax && p.y >= c.y + rect.y && p.y <= c.y + rect.y + rect.height) hit = t.gameObject;
		}
		for (int i = 0; i < t.childCount; i++) Hit(t.GetChild(i), p, ref hit);
	}

	/// <summary>A finger from the object to another object or to a point (world units for world objects, canvas units for UI), over twenty frames.</summary>
	static string Drag(string name, string target) {
		string why = "";
		IBeginDragHandler begin = Touchable<IBeginDragHandler>(name, ref why);
		// The reached handler's object must also have IDragHandler and IEndDragHandler, which are
		// fetched later without a check.
		if (begin == null) return why;
		GameObject handler = ((Component)begin).gameObject;
		Vector2 from = ScreenPoint(Find(name).transform), to;
		GameObject goal = Find(target);
		if (goal != null) to = ScreenPoint(goal.transform);
		else {
			string[] xy = target.Split(',');
			float x, y;
			// A target that no object is named gets read as "x,y", for example "2.5,-1".
			if (xy.Length != 2 || !Number(xy[0], out x) || !Number(xy[1], out y)) return "nothing named " + target + " on screen";
			Vector3 point = new Vector3(x, y, 0);
			// The point is read in the units of the handler's kind: canvas units around the centre
			// for UI, world units through the camera otherwise.
			to = handler.transform is RectTransform ? (Vector2)point + centre : (Vector2)Camera.main.WorldToScreenPoint(point);
		}
		PointerEventData e = new PointerEventData { pointerId = 0, position = from };
		Input.touches = new[] { new Touch { fingerId = 0, position = from } };
		begin.OnBeginDrag(e);
		Host.Run(0);
		// Each of the twenty steps moves a twentieth of the way, sets delta to that step and
		// mirrors the finger in Input.touches.
		for (int i = 1; i <= 20; i++) {
			Vector2 p = Vector2.Lerp(from, to, i / 20f);
			e.delta = p - e.position;
			e.position = p;
			Input.touches = new[] { new Touch { fingerId = 0, position = p } };
			handler.GetComponent<IDragHandler>().OnDrag(e);
			Host.Run(0);
		}
		handler.GetComponent<IEndDragHandler>().OnEndDrag(e);
		// The finger is lifted by clearing the touches after OnEndDrag.
		Input.touches = new Touch[0];
		Host.Run(0);
		return "";
	}

	static string Look() {
		StringBuilder s = new StringBuilder("scene " + Host.scene + "\n");
		foreach (Text text in Object.FindObjectsOfType(typeof(Text)))
			if (text.text.Length > 0 && OnScreen(ScreenPoint(text.transform))) s.AppendLine("text " + text.name + ": " + text.text);
		foreach (Ficha f in Object.FindObjectsOfType(typeof(Ficha)))
			s.AppendLine("token " + f.name + " on square " + (f.casilla == null ? 0 : f.casilla.numero));
		foreach (GooseHouse h in Object.FindObjectsOfType(typeof(GooseHouse)))
			if (h.dado != null) {
				int down = h.dado.GetComponent<Die_d6>().value;
				// The die reports its face down, and opposite faces of a d6 sum to seven, so a
				// down value of 2 prints 5; a value of 0 prints no face.
				s.AppendLine("die " + h.name + " shows " + (down == 0 ? "no face" : (7 - down).ToString()));
			}
		foreach (TarjetaJugador t in Object.FindObjectsOfType(typeof(TarjetaJugador)))
			if (Math.Abs(t.colorete.color.g - t.colorJugando.g) + Math.Abs(t.colorete.color.b - t.colorJugando.b) < 0.01f) s.AppendLine("lit " + t.name);
		return s.ToString().TrimEnd();
	}
}
