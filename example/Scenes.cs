// The host's data: what the editor's scenes held, built as plain objects with no art. Each scene's
// script sits on ScriptObject with an object for each of its public fields; the rest is what the
// code finds by name or tag, the buttons, the hold controls and the positions that let the moves,
// drags and overlaps happen.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Scene names in build order: LoadingScene at index 0, then Scene_1 to Scene_11 at indexes 1
	/// to 11, so a level's number is also its index.
	/// </summary>
	public static readonly string[] build = { "LoadingScene", "Scene_1", "Scene_2", "Scene_3", "Scene_4", "Scene_5", "Scene_6", "Scene_7", "Scene_8", "Scene_9", "Scene_10", "Scene_11" };

	/// <summary>
	/// Makes the named scene's objects, always creating the script first, because Button looks up
	/// its default target, ScriptObject, by name at the moment it is called. An unknown name makes
	/// no scene objects but still gets the camera at the end.
	/// </summary>
	public static void Build (string name)
	{
		switch (name) {
		case "LoadingScene":
			Script<LoadingScene> ().LoadingBar.fillAmount = 0;
			break;
		case "Scene_1":
			Title ();
			break;
		case "Scene_2":
			Field ();
			break;
		case "Scene_3":
			// Scene_3 needs only its steering control, with one up message and one down message
			// and no second machine.
			Hold (Level (Script<Scene_3> ()).stearing, "pointer_up", "pointer_down");
			break;
		case "Scene_4":
			Threshing ();
			break;
		case "Scene_5":
			Scene_5 s5 = Level (Script<Scene_5> ());
			Button (s5.handle_1, "handle_1_but_fun");
			Button (s5.handle_2, "handle_2_but_fun");
			// Buttons given false carry a disabled tk2dButton, unlike handle_1 and handle_2.
			// on_but and tap_2 get no button at all and start hidden.
			Button (s5.off_but, "off_but_fun", false);
			Button (s5.tap_1, "tap_1_fun", false);
			s5.on_but.SetActive (false);
			s5.tap_2.SetActive (false);
			// Two rows of seven points, with x from -3 to 3 one unit apart, at y 1 and y 2. For i
			// = 4, pos_1[4] lands at (1, 1).
			for (int i = 0; i < 7; i++) {
				At (s5.pos_1 [i], -3 + i, 1);
				At (s5.pos_2 [i], -3 + i, 2);
			}
			break;
		case "Scene_6":
			Scene_6 s6 = Level (Script<Scene_6> ());
			Button (s6.nob_off, "nob_off_fun");
			Button (s6.water_machine_off, "water_off_but_fun", false);
			Button (s6.dry_off, "dry_off_but_fun", false);
			Button (s6.dry_on, "dry_on_but_fun", false).SetActive (false);
			s6.nob_on.SetActive (false);
			// drops starts fully transparent and water_anim starts flat (y scale 0), so both begin
			// unseen.
			s6.drops.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
			s6.water_anim.transform.localScale = new Vector3 (1, 0, 1);
			break;
		case "Scene_7":
			Scene_7 s7 = Level (Script<Scene_7> ());
			Button (s7.machine_on, "machine_on_but_fun");
			Button (s7.machine_off, "machine_off_but_fun", false);
			// These four effects are plain made objects found by name, so their names must stay
			// exactly as written, spaces and brackets included.
			foreach (string light in new[] { "light_bg", "light_bg (1)", "light_bg (2)", "light_bg (3)" })
				Make (light);
			s7.flour.transform.localScale = new Vector3 (1, 0, 1);
			// Six points from x -2.5 to 2.5, one unit apart, at y -1.
			for (int i = 0; i < 6; i++)
				At (s7.pos [i], -2.5f + i, -1);
			break;
		case "Scene_8":
			Scene_8 s8 = Level (Script<Scene_8> ());
			Button (s8.machine_wheel, "machine_wheel_fun", false);
			foreach (GameObject flour in s8.sack_flour)
				flour.transform.localScale = new Vector3 (1, 0, 1);
			break;
		case "Scene_9":
			Sewing ();
			break;
		case "Scene_10":
			Trolley ();
			break;
		case "Scene_11":
			Delivery ();
			break;
		}
		// Runs after the switch, so a camera the scene made is not doubled. Scene_2 gets its
		// camera from its camera field; every other scene gets a new Main Camera here.
		if (Camera.main == null)
			new GameObject ("Main Camera").AddComponent<Camera> ();
	}

	static void Title ()
	{
		Scene_1 s = Script<Scene_1> ();
		At (s.title, 0, 5);
		Button (s.play_but, "play_but_fun");
		Button (s.rate_us, "rate_us_but_fun");
		Button (s.more_fun, "more_games_but_fun");
		// The exit popup is handed the title's three buttons. ExitPopBg is made bare, without
		// Make's sprite, so its Image is added by hand.
		ExitPopUp pop = new GameObject ("ExitPopUp").AddComponent<ExitPopUp> ();
		pop.ExitPopBg = new GameObject ("ExitPopBg");
		pop.ExitPopBg.AddComponent<Image> ();
		pop.playOfMainPage = s.play_but;
		pop.rateOfMainPage = s.rate_us;
		pop.moreFunOfMainPage = s.more_fun;
		pop.buttonAudioSource = pop.gameObject.AddComponent<AudioSource> ();
		pop.buttonClickSound = new AudioClip ();
		pop.arrayOfColors = new[] { new Color (1, 0, 0, 1), new Color (1, 0.5f, 0, 1), new Color (1, 1, 0, 1), new Color (0, 1, 0, 1), new Color (0, 1, 1, 1), new Color (0, 0, 1, 1), new Color (0.5f, 0, 1, 1) };
		pop.RateUs_Android = "https://play.google.com/store/apps/details?id=com.example.millgame";
		pop.MoreFun_Android = "https://play.google.com/store/apps/developer?id=ExampleStudio";
		// Each pair gives a button's name and its message. The message goes to the popup object
		// rather than ScriptObject. Each button becomes a child of ExitPopBg, so hiding the
		// background also makes the buttons inactive in the hierarchy.
		foreach (string[] pair in new[] { new[] { "yes", "YesButton" }, new[] { "no", "NoButton" }, new[] { "rate", "rateButton" }, new[] { "more", "moreFunButton" } })
			Button (new GameObject (pair [0]), pair [1], true, pop.gameObject).transform.parent = pop.ExitPopBg.transform;
		// The source is already playing before BgSoundScript is added, so isPlaying is true by the
		// time that script's Start runs.
		GameObject music = new GameObject ("music");
		music.AddComponent<AudioSource> ().Play ();
		music.AddComponent<BgSoundScript> ();
	}

	/// <summary>
	/// The field: the machines run along y 0 and 0.8 between x -10 and 20, over the mud and the two
	/// rows of stalks; the seeds lie in rows at y -1.5 and -2.5, 80 left and 60 right.
	/// </summary>
	static void Field ()
	{
		Scene_2 s = Level (Script<Scene_2> ());
		// The camera field's own object gets the Camera, so Build adds no other camera for
		// Scene_2.
		s.camera.AddComponent<Camera> ();
		// Renamed before anything looks them up. The tests find the packet as seed-packet and the
		// left cutter as wheat_cutter, while its pair keeps the name wheat_cutter_2.
		s.seed_packet.name = "seed-packet";
		s.wheat_cutter_1.name = "wheat_cutter";
		// Message names pass through exactly as spelled, since Engine.Call matches a method only
		// by exact name and does nothing when none matches. Each control gets one up message and
		// one down message per machine of its pair.
		Hold (s.d_t_stearing, "giiging_tractor_1_pointer_up", "digging_tractor_1_pointer_down", "digging_tractor_2_pointer_down");
		Hold (s.roller_stearing, "Roller_tractor_1_pointer_up", "Rollier_tractor_1_pointer_down", "Roller_tractor_2_pointer_down");
		Hold (s.water_stearing, "water_1_pointer_up", "water_1_pointer_down", "water_2_pointer_down");
		Hold (s.spray_stearing, "spray_1_pointer_up", "spray_1_pointer_down", "spray_2_pointer_down");
		Hold (s.wheat_stearing, "wheat_1_pointer_up", "wheat_1_pointer_down", "wheat_2_pointer_down");
		// All five controls start hidden, and the tests show each one appearing only when its
		// stage begins.
		foreach (GameObject steering in new[] { s.d_t_stearing, s.roller_stearing, s.water_stearing, s.spray_stearing, s.wheat_stearing })
			steering.SetActive (false);
		// In each pair, machine 1 waits on the left at y 0 and machine 2 on the right at y 0.8.
		// Only the digging trucks start active, and the cutters keep the default tag.
		Machine (s.digging_truck_1, -9.62f, 0, "digging_truck");
		Machine (s.digging_truck_2, 19.3f, 0.8f, "digging_truck");
		Machine (s.roller_truck_1, -8.85f, 0, "roller_truck").SetActive (false);
		Machine (s.roller_truck_2, 18.21f, 0.8f, "roller_truck").SetActive (false);
		Machine (s.wheat_cutter_1, -8.69f, 0, "Untagged").SetActive (false);
		Machine (s.wheat_cutter_2, 18.36f, 0.8f, "Untagged").SetActive (false);
		// The water and spray machines get neither a box nor TriggerEnterS2, unlike the Machine
		// pairs.
		At (s.water_machine_1, -7.28f, 0).SetActive (false);
		At (s.water_machine_2, 16.88f, 0.8f).SetActive (false);
		At (s.spray_machine_1, -7.31f, 0).SetActive (false);
		At (s.spray_machine_2, 16.92f, 0.8f).SetActive (false);
		// The packet waits off to the left at x -12 with its box off. In the tests it later sits
		// at (-3, 2.5) with the box on.
		Draggable (s.seed_packet, -12, 2.5f, false).AddComponent<TriggerEnterS2> ();
		s.seed_packet.GetComponent<BoxCollider> ().size = new Vector3 (0.6f, 0.6f, 1);
		// The arrow starts hidden, and all four water layers start transparent.
		Make ("arrow").GetComponent<SpriteRenderer> ().enabled = false;
		foreach (GameObject[] layer in new[] { s.wl_1, s.wl_2, s.wl_3, s.wl_4 })
			foreach (GameObject water in layer)
				water.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
		// Each row has 27 tiles from x -8 to 18 at y 0.4, with 0.8 by 0.4 boxes. Only the dug
		// mud's boxes are on, and both rows start hidden.
		for (int i = 0; i < 27; i++) {
			Tagged ("digging_mud_" + i, "digging_mud", -8 + i, 0.4f, 0.8f, true).GetComponent<SpriteRenderer> ().enabled = false;
			Tagged ("rollder_mud_" + i, "rollder_mud", -8 + i, 0.4f, 0.8f, false).GetComponent<SpriteRenderer> ().enabled = false;
		}
		// 140 seeds spaced 0.3 apart. Seeds 1–40 lie on y -1.5 and 41–80 on y -2.5, both from x -8
		// to 3.7. Seeds 81–110 lie on y -2.5 and 111–140 on y -1.5, both from x 7 to 15.7. For
		// example, i = 85 gives seed_86 at (7 + 0.3 × 5, -2.5) = (8.5, -2.5).
		for (int i = 0; i < 140; i++)
			Tagged ("seed_" + (i + 1), "seeds", i < 80 ? -8 + 0.3f * (i % 40) : 7 + 0.3f * ((i - 80) % 30), i < 40 || i >= 110 ? -1.5f : -2.5f, 0.2f, true);
		// Ten plants from x -7 to 15.5, all starting flat with y scale 0.
		for (int i = 0; i < 10; i++)
			Tagged ("s_plant_" + (i + 1), "s_plant", -7 + 2.5f * i, -2).transform.localScale = new Vector3 (1, 0, 1);
		// i / 3 picks the group and the tag, and i % 3 the member. So i = 4 gives insect_2_2,
		// tagged insect_2, at x -6 + 10 = 4. All insects start hidden.
		for (int i = 0; i < 9; i++)
			Tagged ("insect_" + (i / 3 + 1) + "_" + (i % 3 + 1), "insect_" + (i / 3 + 1), -6 + 2.5f * i, -1.8f).GetComponent<SpriteRenderer> ().enabled = false;
		// wheat_1 to wheat_12 sit at y -0.3 and wheat_13 to wheat_24 at y 1.1, with x from -6 to
		// 16 in steps of 2. They start transparent, with their 0.2 by 0.1 boxes off.
		for (int i = 0; i < 24; i++)
			Tagged ("wheat_" + (i + 1), "wheat", -6 + 2 * (i % 12), i < 12 ? -0.3f : 1.1f, 0.2f, false).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
	}

	static void Threshing ()
	{
		Scene_4 s = Level (Script<Scene_4> ());
		// Bundles sit at x -5, -4 and -3 on y -2, and only the first has its box enabled.
		for (int i = 0; i < 3; i++)
			Draggable (s.wheat_bundles [i], -5 + i, -2, i == 0).AddComponent<TriggerEnterS4> ();
		// The funnel at (2, 2) gets a default 1 by 1 box.
		At (s.funnel, 2, 2).AddComponent<BoxCollider> ();
		Make ("wheat_bundle_copy", 2, 0);
		Make ("new_pos", 2, 3);
		Make ("light_bg");
		Make ("light_bg (1)");
		foreach (GameObject wheat in s.wheat_2)
			wheat.SetActive (false);
		foreach (GameObject wheat in s.wheat_3)
			wheat.SetActive (false);
		// The machine's three buttons start disabled, and on_but is also hidden.
		Button (s.off_but, "machine_off_but_fun", false);
		Button (s.on_but, "machine_on_but_fun", false).SetActive (false);
		Button (s.wheel, "wheel_but_fun", false);
	}

	/// <summary>
	/// Each sack waits where the line, once it carries the sack, brings it under the needle at x 0;
	/// its threads sit within a unit of its middle, so only the sewing moves them past the needle.
	/// </summary>
	static void Sewing ()
	{
		Scene_9 s = Level (Script<Scene_9> ());
		Button (s.handle_1, "handle_1_but_fun", false);
		s.handle_2.SetActive (false);
		At (s.needle, 0, 0).AddComponent<BoxCollider> ().size = new Vector3 (0.2f, 0.2f, 1);
		s.needle.AddComponent<TriggerEnterS9> ();
		for (int i = 0; i < 3; i++) {
			// All three sacks start on the same spot, x -5.5.
			At (s.sack [i], -5.5f, 0);
			for (int k = 0; k < 5; k++) {
				// Each thread's x comes from its sack's position, so the sack must be placed
				// first. For k = 0 to 4 this gives x -6.5, -6, -5.5, -5 and -4.5. Setting the
				// parent keeps that world position, and from then on the thread moves with its
				// sack.
				GameObject thread = Tagged ("thread_" + (i + 1) + "_" + (k + 1), "thread", s.sack [i].transform.position.x - 1 + 0.5f * k, 0, 0.2f, true);
				thread.GetComponent<SpriteRenderer> ().enabled = false;
				thread.transform.parent = s.sack [i].transform;
			}
		}
	}

	static void Trolley ()
	{
		Scene_10 s = Level (Script<Scene_10> ());
		for (int i = 0; i < 3; i++) {
			// Sacks sit at x -6, -7.5 and -9 on y -1 with every box off. Their targets pos_0 to
			// pos_2 sit at x 2.5, 3 and 3.5 on y 0.5.
			Draggable (s.sack [i], -6 - 1.5f * i, -1, false).AddComponent<TriggerEnterS10> ();
			At (s.pos [i], 2.5f + 0.5f * i, 0.5f);
		}
		At (s.trolly, 3, 0);
		// The cart is a made object whose 2 by 2 box covers the trolley at (3, 0).
		Make ("cart", 3, 0).AddComponent<BoxCollider> ().size = new Vector3 (2, 2, 1);
		Make ("new_pos", 3, 2);
	}

	static void Delivery ()
	{
		Scene_11 s = Level (Script<Scene_11> ());
		for (int i = 0; i < 3; i++) {
			// Sacks sit at x -6, -5 and -4 on y -2, and only the first has its box on.
			Draggable (s.sack [i], -6 + i, -2, i == 0).AddComponent<TriggerEnterS11> ();
			At (s.pos [i], 2.5f + 0.5f * i, 0.5f);
		}
		// The truck gets a 3 by 2 box at (3, 0). Its steering control exists from the start but is
		// hidden.
		At (s.truck, 3, 0).AddComponent<BoxCollider> ().size = new Vector3 (3, 2, 1);
		Hold (s.stearing, "pointer_up", "pointer_down");
		s.stearing.SetActive (false);
	}

	/// <summary>
	/// The scene's script on ScriptObject, and an object for each of its public fields, with the
	/// components that the field's type names.
	/// </summary>
	static T Script<T> () where T : MonoBehaviour
	{
		// Only public instance fields are filled. A GameObject field gets a made object of the
		// field's name. A GameObject[] field keeps its array, which the script must already
		// allocate, because a null array fails the pattern and stays null; each slot gets field_i,
		// such as wheat_bundles_0. A component field gets a new object of the field's name
		// carrying that component. Any other field is written back unchanged.
		T script = new GameObject ("ScriptObject").AddComponent<T> ();
		foreach (FieldInfo field in typeof (T).GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			object value = field.GetValue (script);
			if (field.FieldType == typeof (GameObject))
				value = Make (field.Name);
			else if (value is GameObject[] array)
				for (int i = 0; i < array.Length; i++)
					array [i] = Make (field.Name + "_" + i);
			else if (typeof (Component).IsAssignableFrom (field.FieldType))
				value = new GameObject (field.Name).AddComponent (field.FieldType);
			field.SetValue (script, value);
		}
		return script;
	}

	/// <summary>
	/// What every level holds: the Next button and the indicators hidden, the c_1 to c_8 effects.
	/// </summary>
	static T Level<T> (T script) where T : MonoBehaviour
	{
		// GetFields with no flags returns public fields, static ones included. Every field named
		// Indicator…, indicator or Next_button must hold a GameObject or the cast throws, and a
		// script with no Next_button field fails when GetField returns null.
		foreach (FieldInfo field in typeof (T).GetFields ())
			if (field.Name.StartsWith ("Indicator") || field.Name == "indicator" || field.Name == "Next_button")
				((GameObject) field.GetValue (script)).SetActive (false);
		// The hidden Next button is already wired to send Next_level. c_1 to c_8 are bare particle
		// systems that only play once something plays them.
		Button ((GameObject) typeof (T).GetField ("Next_button").GetValue (script), "Next_level");
		for (int i = 1; i <= 8; i++)
			new GameObject ("c_" + i).AddComponent<ParticleSystem> ();
		return script;
	}

	static GameObject Make (string name, float x = 0, float y = 0)
	{
		// Every made object gets a SpriteRenderer, shown by default, and an Animator, disabled.
		GameObject obj = new GameObject (name);
		obj.AddComponent<SpriteRenderer> ();
		obj.AddComponent<Animator> ().enabled = false;
		return At (obj, x, y);
	}

	static GameObject At (GameObject obj, float x, float y)
	{
		obj.transform.position = new Vector3 (x, y, 0);
		return obj;
	}

	static GameObject Tagged (string name, string tag, float x, float y, float size = 0, bool collider = false)
	{
		GameObject obj = Make (name, x, y);
		obj.tag = tag;
		// A size of 0 means no collider. Otherwise the box is half as tall as it is wide, so 0.8
		// gives 0.8 by 0.4, and it is enabled only when collider is true.
		if (size > 0) {
			BoxCollider box = obj.AddComponent<BoxCollider> ();
			box.size = new Vector3 (size, size / 2, 1);
			box.enabled = collider;
		}
		return obj;
	}

	static GameObject Machine (GameObject obj, float x, float y, string tag)
	{
		At (obj, x, y).tag = tag;
		// Each field machine gets a 2 by 1 box and the trigger script, after being placed and
		// tagged.
		obj.AddComponent<BoxCollider> ().size = new Vector3 (2, 1, 1);
		obj.AddComponent<TriggerEnterS2> ();
		return obj;
	}

	static GameObject Draggable (GameObject obj, float x, float y, bool on)
	{
		At (obj, x, y).AddComponent<Drag> ();
		// The object must already carry a BoxCollider once Drag is added, or this line throws. The
		// on flag decides whether that box starts enabled.
		obj.GetComponent<BoxCollider> ().enabled = on;
		return obj;
	}

	static GameObject Button (GameObject obj, string message, bool on = true, GameObject target = null)
	{
		tk2dButton button = obj.AddComponent<tk2dButton> ();
		// With no target given, messages go to the first active object named ScriptObject at the
		// moment of the call.
		button.targetObject = target ?? GameObject.Find ("ScriptObject");
		button.messageName = message;
		button.enabled = on;
		return obj;
	}

	static void Hold (GameObject obj, string up, params string[] down)
	{
		// up is a single message, while down holds one message per machine of the pair.
		HoldControl control = obj.AddComponent<HoldControl> ();
		control.up = up;
		control.down = down;
	}
}
