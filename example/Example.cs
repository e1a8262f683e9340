// The start: does the engine's part. It builds the scene the scripts expect, runs its frames and
// turns typed steps into the player's taps, presses, shots and time, printing a line of the screen
// after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the scene's mainControl and the objects the tests read directly. Load fills every field,
/// and Step and Screen act on mc.
/// </summary>
public static class Example {

	public static mainControl mc;
	public static GameObject target, plus, minus, hunger, thirst;

	static void Main () {
		Load ();
		Console.WriteLine (Screen ());
		string line;
		// Quit is checked before ReadLine, so once a step quits, no further line is read or run.
		while (!Application.quit && (line = Console.ReadLine ()) != null) {
			Console.WriteLine (Step (line));
		}
	}

	/// <summary>
	/// The constructor puts the object among the roots, and setting parent moves it into the
	/// parent's children. The first Child made under a parent is therefore its child 0, which the
	/// index lookups elsewhere rely on.
	/// </summary>
	static GameObject Child (GameObject parent, string name, bool active = true, float x = 0) {
		GameObject g = new GameObject (name);
		g.transform.parent = parent.transform;
		g.transform.position = new Vector3 (x, 0, 0);
		g.SetActive (active);
		return g;
	}

	static GameObject Parts (GameObject parent, string name, int count) {
		GameObject g = Child (parent, name);
		for (int i = 0; i < count; i++) {
			Child (g, name + " part " + i);
		}
		return g;
	}

	// builds the scene under an inactive root, wires mainControl, activates it and runs the first frame
	public static mainControl Load () {
		// Drops what the last scene left running and the cached preferences, so calling Load again
		// acts as a relaunch that reads PlayerPrefs.txt anew.
		Engine.Load ();
		GameObject root = new GameObject ("scene");
		// While the root is inactive, AddComponent wakes nothing, so no Awake or OnEnable runs
		// before every mainControl field is set.
		root.SetActive (false);
		// Activation walks the tree in the order children were added, so mainControl wakes before
		// everything built after it.
		mc = Child (root, "mainControl").AddComponent<mainControl> ();
		mc.jk = 25;
		string[] colours = { "redVector", "greenVector", "blueVector" };
		// Each mission starts inactive with house at child 0, waypoint at 1 and civilian at 2;
		// mission i sits at missions[i].
		for (int i = 0; i < 45; i++) {
			GameObject m = Child (root, "mission " + i, false);
			m.AddComponent<missionScript> ();
			// House (6 parts) and waypoint (2 parts) carry SlideBackFore, giving 8 shootable parts
			// a mission; civilians carry none, so shoot never hits them.
			Parts (m, "house", 6).AddComponent<SlideBackFore> ();
			GameObject w = Parts (m, "waypoint", 2);
			w.tag = colours[i % 3];
			w.AddComponent<SlideBackFore> ();
			Parts (m, "civilian", 6).AddComponent<civilian> ();
			mc.missions[i] = m;
		}
		// Under one PlayerWeapons holder gun n is child n − 1, so SelectWeapon(3) activates
		// guns[2].
		GameObject holder = Child (root, "weapons");
		holder.AddComponent<PlayerWeapons> ();
		for (int i = 0; i < 6; i++) {
			mc.guns[i] = Child (holder, "gun " + (i + 1));
			mc.guns[i].AddComponent<WeaponBehavior> ();
		}
		mc.ch1missionPanel = Child (root, "ch1missionPanel", false);
		mc.ch2missionPanel = Child (root, "ch2missionPanel", false);
		// Mission i's button is child i of ch1missionPanel when i is below 25, else child i − 25
		// of ch2missionPanel: mission 27's is child 2 there.
		for (int i = 0; i < 45; i++) {
			Child (i < 25 ? mc.ch1missionPanel : mc.ch2missionPanel, "mission button " + i).AddComponent<Button> ();
		}
		mc.gunPanel = Child (root, "gunPanel", false);
		// Each gun button holds a lock at child 0, with label at child 0 and buy button at child
		// 1; only the first gun button starts interactable.
		for (int i = 0; i < 6; i++) {
			GameObject gun = Child (mc.gunPanel, "gun button " + i);
			gun.AddComponent<Button> ().interactable = i == 0;
			GameObject gunLock = Child (gun, "lock");
			Child (gunLock, "label").AddComponent<Text> ().text = "Locked";
			Child (gunLock, "buy").AddComponent<Button> ().interactable = false;
		}
		mc.chpterSelectionPanel = Child (root, "chpterSelectionPanel", false);
		Child (mc.chpterSelectionPanel, "title");
		Child (mc.chpterSelectionPanel, "chapter 1").AddComponent<Button> ();
		GameObject chapter2 = Child (mc.chpterSelectionPanel, "chapter 2");
		chapter2.AddComponent<Button> ().interactable = false;
		Child (chapter2, "label");
		Child (chapter2, "lock");
		// the first six open, the other panels closed
		string[] names = { "mnPanel", "visiblebdy", "timeShow", "scoreSh", "cffpp", "controller", "psPanell", "successPanel", "gmOverPanel", "instrPanel", "exitPanel", "optnspnl", "rtUsPanel", "onceInstruction" };
		// Each name must match a public field of mainControl, or GetField gives null and SetValue
		// throws; mnPanel through controller start open.
		for (int i = 0; i < names.Length; i++) {
			typeof (mainControl).GetField (names[i]).SetValue (mc, Child (root, names[i], i < 6));
		}
		mc.visiblebdy.AddComponent<VisibleBody> ();
		mc.timeShow.AddComponent<Text> ();
		Child (mc.scoreSh, "score").AddComponent<Text> ();
		mc.CoinsTxt = Child (root, "CoinsTxt").AddComponent<Text> ();
		mc.txt = Child (root, "txt").AddComponent<Text> ();
		mc.tick = Child (root, "tick").AddComponent<Image> ();
		mc.cross = Child (root, "cross").AddComponent<Image> ();
		mc.tick1 = Child (root, "tick1").AddComponent<Image> ();
		mc.cross1 = Child (root, "cross1").AddComponent<Image> ();
		// Chapter 1 positions have x 1, 2, 3 and chapter 2 ones 101, 102, 103, so a copy from one
		// set to the other shows in x.
		mc.ch1 = Child (root, "ch1", true, 1).transform;
		mc.ch2 = Child (root, "ch2", true, 101).transform;
		mc.wpn1 = Child (root, "wpn1", true, 2).transform;
		mc.wpn2 = Child (root, "wpn2", true, 102).transform;
		mc.plr1 = Child (root, "plr1", true, 3).transform;
		mc.plr2 = Child (root, "plr2", true, 103).transform;

		Child (root, "analytics").AddComponent<GoogleAnalytics> ();
		minus = Child (root, "-500", false);
		minus.AddComponent<minusTurnOff> ();
		plus = Child (root, "+500");
		plus.AddComponent<turnOff> ().minuspoints = minus;
		hunger = Child (root, "hunger");
		hunger.AddComponent<GUIText> ();
		hunger.AddComponent<HungerText> ();
		thirst = Child (root, "thirst");
		thirst.AddComponent<GUIText> ();
		thirst.AddComponent<ThirstText> ();
		// The mover runs between x 0 and x 4 at speed 2, so one way takes 2 seconds.
		target = Child (root, "target");
		targetMovement1 mover = target.AddComponent<targetMovement1> ();
		mover.startMarker = Child (root, "start marker").transform;
		mover.endMarker = Child (root, "end marker", true, 4).transform;
		mover.speed = 2;

		// Activation wakes every component in tree order, Awake then OnEnable per behaviour; Start
		// waits for the first frame.
		root.SetActive (true);
		Engine.Frame (0.1f);
		return mc;
	}

	// one typed step; returns the screen line, or a line saying what was wrong
	public static string Step (string line) {
		// At most three words, the last keeping any spaces: "tap closeOtherMissions 3" gives tap,
		// closeOtherMissions, 3, and a blank line reaches the default case.
		string[] w = line.Trim ().Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
		string arg = w.Length > 1 ? w[1] : null;
		switch (w.Length > 0 ? w[0] : "") {
		case "tap":
			MethodInfo method = arg == null ? null : typeof (mainControl).GetMethod (arg, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
			if (method == null)
				return "mainControl has no public method " + arg;
			ParameterInfo[] ps = method.GetParameters ();
			// Each parameter starts at its default, which is DBNull.Value for one without a
			// default, so the checks below must replace or reject it.
			object[] args = ps.Select (p => p.DefaultValue).ToArray ();
			// Only a one-parameter method takes the third word: a string parameter gets it whole,
			// an int one parsed, so "tap selectActiveGun 2" passes 2.
			if (ps.Length == 1 && w.Length > 2) {
				int n;
				if (ps[0].ParameterType == typeof (string))
					args[0] = w[2];
				else if (int.TryParse (w[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
					args[0] = n;
				else
					return arg + " takes a whole number, not " + w[2];
			}
			else if (ps.Length > 0 && !ps[0].HasDefaultValue)
				return arg + " needs an argument";
			try {
				method.Invoke (method.IsStatic ? null : mc, args);
			}
			catch (TargetInvocationException e) {
				// Reflection wraps what the method throws; the inner message is reported, and
				// returning early means the step runs no frame.
				return arg + " failed: " + e.InnerException.Message;
			}
			break;
		case "open":
		case "close":
			FieldInfo field = arg == null ? null : typeof (mainControl).GetField (arg);
			if (field == null || field.FieldType != typeof (GameObject))
				return "mainControl has no GameObject field " + arg;
			((GameObject)field.GetValue (mc)).SetActive (w[0] == "open");
			break;
		case "press":
			// The name stays pressed for the single frame below and is cleared after it, so each
			// press is seen by one round of Update.
			ControlFreak2.CF2Input.pressed = arg;
			break;
		case "shoot":
			int hits = 1;
			if (arg != null && !int.TryParse (arg, out hits))
				return "shoot takes a number of hits, not " + arg;
			GameObject mission = mc.missions.FirstOrDefault (m => m.activeSelf);
			for (int i = 0; i < hits && mission != null; i++) {
				// Each hit takes the first standing part in tree order, house parts first: "shoot
				// 7" leaves one waypoint part up, "shoot 8" none. Demolish is set only by a later
				// Update.
				GameObject part = mission.GetComponentsInChildren<SlideBackFore> ().SelectMany (s => Enumerable.Range (0, s.transform.childCount).Select (s.transform.GetChild)).Select (t => t.gameObject).FirstOrDefault (g => g.activeSelf);
				if (part != null)
					part.SetActive (false);
			}
			break;
		case "wait":
			float seconds;
			if (arg == null || !float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				return "wait takes a number of seconds";
			// Starting at 1, this runs round(seconds × 10) − 1 frames, and the frame after the
			// switch adds one more. "wait 0.5" gives 4 + 1 = 5 frames of 0.1 s, and a very short
			// wait still runs one.
			for (int i = 1; i < Math.Round (seconds * 10); i++) {
				Engine.Frame (0.1f);
			}
			break;
		default:
			return "unknown step: " + line + " (tap, open, close, press, shoot, wait)";
		}
		// Every accepted step ends on a frame, so even a tap moves time on by 0.1 s.
		Engine.Frame (0.1f);
		ControlFreak2.CF2Input.pressed = null;
		return Screen ();
	}

	// the time, mainControl's objects now open, the HUD, CoinsTxt and txt
	public static string Screen () {
		List<string> open = new List<string> ();
		// Non-public fields count too. A field holding neither GameObject nor GameObject[] becomes
		// a lone null and is skipped. Array elements are listed by index, as missions[3].
		foreach (FieldInfo f in typeof (mainControl).GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
			GameObject[] objects = f.GetValue (mc) as GameObject[] ?? new[] { f.GetValue (mc) as GameObject };
			for (int i = 0; i < objects.Length; i++) {
				if (objects[i] != null && objects[i].activeInHierarchy)
					open.Add (f.Name + (f.FieldType.IsArray ? "[" + i + "]" : ""));
			}
		}
		// The HUD is timeShow's text while it is shown, else the score Text made under scoreSh.
		GameObject hud = mc.timeShow.activeInHierarchy ? mc.timeShow : mc.scoreSh.transform.GetChild (0).gameObject;
		// Invariant culture keeps the time as t=0.1 in any locale, and newlines in txt are escaped
		// so the screen stays on one line.
		return string.Format (CultureInfo.InvariantCulture, "t={0:F1} | open: {1} | HUD: {2} | CoinsTxt: {3} | txt: {4}", Time.time, string.Join (" ", open), hud.GetComponent<Text> ().text, mc.CoinsTxt.text, (mc.txt.text ?? "").Replace ("\n", "\\n"));
	}
}
