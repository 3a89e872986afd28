/*
 * Calls the static SolbeRel helpers directly on objects in a loaded scene, then checks their
 * effect after the frame loop has run for set times. Helpers that switch components act at once,
 * so each one is checked right after its call. Tween helpers are sampled at several moments, which
 * shows how they move over time as well as where they stop. Test objects are created fresh with a
 * sprite renderer, so the helpers' lookups by name find them.
 */
using solberel_namespace;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The helpers on objects of a loaded scene, with the frame loop running.
/// </summary>
public class SolbeRelTests
{
	/// <summary>
	/// Creates an object at the origin with a SpriteRenderer, which the colour, flip, layer and
	/// sprite helpers need on their target.
	/// </summary>
	static GameObject Make (string name)
	{
		GameObject obj = new GameObject (name);
		obj.AddComponent<SpriteRenderer> ();
		return obj;
	}

	[Fact]
	public void TogglesSwitchTheNamedObjectsComponents ()
	{
		// Scene_4 already holds light_bg, funnel, off_but, roller_sound and hit_2, each with the
		// components these toggles act on.
		Game.Play ("load Scene_4");
		SolbeRel.enable_animator ("light_bg");
		Assert.True (Game.Get<Animator> ("light_bg").enabled);
		SolbeRel.disable_animator ("light_bg");
		Assert.False (Game.Get<Animator> ("light_bg").enabled);
		SolbeRel.disable_Rnderer ("funnel");
		Assert.False (Game.Get<SpriteRenderer> ("funnel").enabled);
		SolbeRel.enable_Rnderer ("funnel");
		Assert.True (Game.Get<SpriteRenderer> ("funnel").enabled);
		SolbeRel.enable_button ("off_but");
		Assert.True (Game.Get<tk2dButton> ("off_but").enabled);
		SolbeRel.disable_button ("off_but");
		Assert.False (Game.Get<tk2dButton> ("off_but").enabled);
		SolbeRel.disable_boxcollider ("funnel");
		Assert.False (Game.Get<BoxCollider> ("funnel").enabled);
		SolbeRel.enable_boxcollider ("funnel");
		Assert.True (Game.Get<BoxCollider> ("funnel").enabled);
		SolbeRel.play_sound ("roller_sound");
		Assert.True (Game.Get<AudioSource> ("roller_sound").isPlaying);
		SolbeRel.stop_sound ("roller_sound");
		Assert.False (Game.Get<AudioSource> ("roller_sound").isPlaying);
		SolbeRel.play_particle ("hit_2");
		Assert.True (Game.Get<ParticleSystem> ("hit_2").isPlaying);
		SolbeRel.stop_particle ("hit_2");
		Assert.False (Game.Get<ParticleSystem> ("hit_2").isPlaying);
	}

	[Fact]
	public void MovesTakeTheNamedObjectWhereTheirNamesSay ()
	{
		Game.Play ("load Scene_7");
		// The helpers take names, so each tween gets its own object. The object named next is
		// moved by nextItween, which takes no name.
		foreach (string name in new[] { "a", "b", "c", "d", "e", "f", "g", "h", "x", "y", "xy", "next", "spot" })
			Make (name);
		// An iTweenPath named route, with nodes (1,0,0) and (1,1,0), gives PathItween a path it
		// can look up by name.
		GameObject route = new GameObject ("route");
		iTweenPath path = route.AddComponent<iTweenPath> ();
		path.pathName = "route";
		path.nodes.Add (new Vector3 (1, 0, 0));
		path.nodes.Add (new Vector3 (1, 1, 0));
		// Most helpers take a target, a distance and a time. The GameObject overloads must give
		// the same results as the name forms.
		SolbeRel.HorizontalItween ("a", 2, 1);
		SolbeRel.HorizontalItween (Game.Named ("b"), -2, 0.5f);
		SolbeRel.VerticalItween ("c", 3, 1);
		SolbeRel.ItweenXY ("d", 1, 2, 1);
		SolbeRel.HorizontalItween_bounce ("e", 4);
		SolbeRel.VerticalItween_bounce ("f", -4);
		SolbeRel.nextItween (5);
		SolbeRel.PathItween ("g", "route", 2);
		SolbeRel.HorizontalItweenLooped ("h", 1, 1);
		SolbeRel.indicator_movement_x ("x", 1);
		SolbeRel.indicator_movement_y ("y", 1);
		SolbeRel.indicator_movement_xy ("xy", 1, 1, 1);
		// Set_Position needs no frame to pass, so it is checked before any wait.
		SolbeRel.Set_Position ("spot", 1, 2, 3);
		SolbeRel.Set_Position (Game.Named ("route"), 4, 5, 6);
		Game.Near (new Vector3 (1, 2, 3), Game.Position ("spot"));
		Game.Near (new Vector3 (4, 5, 6), Game.Position ("route"));
		Game.Play ("wait 0.5");
		// Halfway through its 1 s run, a has covered half of its 2 units.
		Assert.Equal (1f, Game.Position ("a").x, 3);
		// At 0.5 s, g is halfway to the first path node and x has covered a quarter of its 1 unit.
		Game.Near (new Vector3 (0.5f, 0, 0), Game.Position ("g"));
		Game.Near (new Vector3 (0.25f, 0, 0), Game.Position ("x"));
		Game.Play ("wait 0.6");
		Game.Near (new Vector3 (2, 0, 0), Game.Position ("a"));
		Game.Near (new Vector3 (-2, 0, 0), Game.Position ("b"));
		Game.Near (new Vector3 (0, 3, 0), Game.Position ("c"));
		Game.Near (new Vector3 (1, 2, 0), Game.Position ("d"));
		Game.Near (new Vector3 (4, 0, 0), Game.Position ("e"));
		Game.Near (new Vector3 (0, -4, 0), Game.Position ("f"));
		Game.Near (new Vector3 (5, 0, 0), Game.Position ("next"));
		// At 1.1 s the looped tween reads 0.1 and not its end value of 1.
		Assert.Equal (0.1f, Game.Position ("h").x, 3);
		Game.Play ("wait 0.9");
		// At 2 s both indicators have reached 1. The xy object moves equally on both axes and sits
		// between 0.5 and 0.7.
		Game.Near (new Vector3 (1, 0, 0), Game.Position ("x"));
		Game.Near (new Vector3 (0, 1, 0), Game.Position ("y"));
		Assert.Equal (Game.Position ("xy").x, Game.Position ("xy").y);
		Assert.InRange (Game.Position ("xy").x, 0.5f, 0.7f);
		Game.Play ("wait 1");
		Game.Near (new Vector3 (1, 1, 0), Game.Position ("g"));
		// By 3 s, g has reached the last node and x has gone back from 1 to 0.5, so the indicator
		// returns after reaching its end.
		Assert.Equal (0.5f, Game.Position ("x").x, 3);
	}

	[Fact]
	public void TheOtherHelpersScaleTurnFlipParentLayerFillColourAndPlay ()
	{
		Game.Play ("load Scene_7");
		foreach (string name in new[] { "a", "b", "c", "d", "e", "f", "g", "child", "parent", "shaker" })
			Make (name);
		GameObject body = Make ("body");
		// Gravity starts off so the test can see enable_gravity switch it on.
		body.AddComponent<Rigidbody> ().useGravity = false;
		// bar, button_sound and compl_sound need no sprite, because only their own component is
		// read.
		new GameObject ("bar").AddComponent<Image> ();
		new GameObject ("button_sound").AddComponent<AudioSource> ();
		new GameObject ("compl_sound").AddComponent<AudioSource> ();
		SolbeRel.ItweenSizeIncrease_xy ("a", 2, 1);
		SolbeRel.ItweenSizeIncrease_x ("b", 3, 1);
		// Scaling c to 0 on y leaves x and z at 1, giving (1, 0, 1).
		SolbeRel.ItweenSizeIncrease_y ("c", 0, 1);
		SolbeRel.rotation ("d", 90, 1);
		SolbeRel.RotateTo ("e", -30, 0.5f);
		SolbeRel.tyre_rotation ("f", 360, 0.5f);
		SolbeRel.Shake_Rotation ("shaker", 10);
		// child is parented before parent moves, so its world position follows parent to (2, 0,
		// 0).
		SolbeRel.change_Parent ("child", "parent");
		SolbeRel.HorizontalItween ("parent", 2, 0.5f);
		SolbeRel.flipX ("g");
		SolbeRel.flipY ("g");
		SolbeRel.change_Layer ("g", 5);
		// A value of 0.5 sets red, green and blue to 0.5 and leaves alpha at 1.
		SolbeRel.sprite_color ("a", 0.5f, 1);
		SolbeRel.change_color ("b", new Color32 (255, 0, 0, 255));
		Sprite sprite = new Sprite ();
		SolbeRel.change_sprite ("c", sprite);
		SolbeRel.enable_gravity ("body");
		SolbeRel.zero_fill_amount ("bar");
		// Fill changes happen at once, so zero is checked before one is set.
		Assert.Equal (0f, Game.Get<Image> ("bar").fillAmount);
		SolbeRel.one_fill_amount ("bar");
		SolbeRel.AddDrag ("g");
		SolbeRel.DestroyBoxCollider (Game.Named ("d"));
		SolbeRel.compl_sound_particle ();
		// AddDrag puts a Drag component on g with no frame needed.
		Assert.NotNull (Game.Get<Drag> ("g"));
		Game.Play ("wait 1.1");
		Game.Near (new Vector3 (2, 2, 1), Game.Named ("a").transform.localScale);
		Game.Near (new Vector3 (3, 1, 1), Game.Named ("b").transform.localScale);
		Game.Near (new Vector3 (1, 0, 1), Game.Named ("c").transform.localScale);
		// Rotations are read after 1.1 s, which is past the end of every 1 s and 0.5 s turn
		// started above.
		Assert.Equal (90f, Game.Named ("d").transform.localEulerAngles.z);
		Assert.Equal (-30f, Game.Named ("e").transform.localEulerAngles.z);
		Assert.Equal (180f, Game.Named ("f").transform.localEulerAngles.z);
		Game.Near (new Vector3 (2, 0, 0), Game.Position ("child"));
		SpriteRenderer g = Game.Get<SpriteRenderer> ("g");
		Assert.True (g.flipX && g.flipY);
		Assert.Equal (5, g.sortingOrder);
		Assert.Equal (new Color (0.5f, 0.5f, 0.5f, 1), Game.Get<SpriteRenderer> ("a").color);
		Assert.Equal (new Color (1, 0, 0, 1), Game.Get<SpriteRenderer> ("b").color);
		Assert.Same (sprite, Game.Get<SpriteRenderer> ("c").sprite);
		Assert.True (Game.Get<Rigidbody> ("body").useGravity);
		Assert.Equal (1f, Game.Get<Image> ("bar").fillAmount);
		Assert.Null (Game.Get<BoxCollider> ("d"));
		Assert.True (Game.Get<AudioSource> ("button_sound").isPlaying && Game.Get<AudioSource> ("compl_sound").isPlaying);
		// compl_sound_particle also starts the particle systems c_1 to c_8, which come from the
		// loaded scene.
		for (int i = 1; i <= 8; i++)
			Assert.True (Game.Get<ParticleSystem> ("c_" + i).isPlaying);
		// Unity removes a destroyed component only at the end of the frame. Drag is therefore
		// still found right after the call and gone after one more wait.
		SolbeRel.DestroyDrag (Game.Named ("g"));
		Assert.NotNull (Game.Get<Drag> ("g"));
		Game.Play ("wait 0.1");
		Assert.Null (Game.Get<Drag> ("g"));
		Game.Play ("wait 2.3");
		// Three and a half seconds after the shake began, the object is still turned away from
		// zero but stays within 10 degrees either way.
		Assert.InRange (Game.Named ("shaker").transform.localEulerAngles.z, -10f, 10f);
		Assert.NotEqual (0f, Game.Named ("shaker").transform.localEulerAngles.z);
	}
}
