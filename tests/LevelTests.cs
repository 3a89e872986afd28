/*
 * Plays each level from Scene_3 to Scene_11 through text commands given to Game.Play, which
 * returns the lines the game printed. The test then checks positions, active flags and component
 * state at chosen moments. Each level test loads its scene and drives it with click, drag, hold
 * and wait steps. It then hands over to Next, whose output must name the following scene and, in
 * some levels, an ad. Each wait runs a little past the move it follows, so positions are read
 * after the move has ended. The last two tests cover presses made too early and the escape key in
 * every level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Scene_3 to Scene_11, each played from its load to the next scene.
/// </summary>
public class LevelTests
{
	/// <summary>
	/// True when the named object is itself active; activeSelf ignores whether a parent is
	/// inactive.
	/// </summary>
	static bool Active (string name)
	{
		return Game.Named (name).activeSelf;
	}

	/// <summary>
	/// Reads whether the named object's tk2dButton component is enabled, which is separate from
	/// whether the object is active.
	/// </summary>
	static bool Enabled (string name)
	{
		return Game.Get<tk2dButton> (name).enabled;
	}

	/// <summary>
	/// Every level ends this way. The next button must already be showing, then a click and six
	/// seconds of play give the output that callers search for the ad and scene lines.
	/// </summary>
	static string Next ()
	{
		Assert.True (Active ("Next_button"));
		return Game.Play ("click Next_button", "wait 6");
	}

	[Fact]
	public void Scene3MovesTheLoadOnlyWhileTheWheelIsHeldThenTheTruckDrivesOff ()
	{
		// The wheel is held 3 s and then left for 2 s. The load must still be where 3 s of holding
		// put it, so waiting alone does not move it.
		Game.Play ("load Scene_3", "hold stearing 3", "wait 2");
		// The expected x is three eighths of -38.24, that is -14.34, compared to one decimal
		// place.
		Assert.Equal (-38.24f * 3 / 8, Game.Position ("back").x, 1);
		// A further 5.1 s of holding brings the held total to 8.1 s, and after that the wheel is
		// hidden.
		Game.Play ("hold stearing 5.1");
		Assert.False (Active ("stearing"));
		Game.Play ("wait 3.1");
		Assert.Equal (8f, Game.Position ("truck").x, 2);
		string output = Next ();
		Assert.Contains ("ad interstitial", output);
		Assert.Contains ("scene Scene_4", output);
	}

	[Fact]
	public void Scene4FeedsTheBundlesRunsAndStopsTheMachineAndTurnsTheWheel ()
	{
		// Bundles are fed one at a time, each given 2.7 s before the next drag. After two bundles
		// the off button is still disabled.
		Game.Play ("load Scene_4", "drag wheat_bundles_0 2 2", "wait 2.7", "drag wheat_bundles_1 2 2", "wait 2.7");
		Assert.False (Enabled ("off_but"));
		Game.Play ("drag wheat_bundles_2 2 2", "wait 2.7");
		Game.Near (new Vector3 (2.6f, -1.6f, 0), Game.Position ("wheat_bundles_2"));
		Game.Play ("click off_but");
		Assert.True (Game.Get<Animator> ("light_bg (1)").enabled);
		Assert.True (Active ("on_but"));
		// Ten seconds of running empties the first bundle and swaps the stage 2 wheat pieces for
		// stage 3 ones.
		Game.Play ("wait 10");
		Assert.False (Active ("wheat_bundles_0"));
		Assert.False (Active ("wheat_2_4"));
		Assert.True (Active ("wheat_3_16"));
		Game.Play ("click on_but");
		Assert.False (Game.Get<Animator> ("light_bg").enabled);
		// Turning the wheel carries the finished wheat right to x 7.5 within 3.6 s.
		Game.Play ("click wheel", "wait 3.6");
		Assert.Equal (7.5f, Game.Position ("wheat_3_obj").x, 2);
		Assert.Contains ("scene Scene_5", Next ());
	}

	[Fact]
	public void Scene5DropsTheGrainsFromBothHandlesMovesThemAndPoursThemOut ()
	{
		// Both handles are clicked a second apart, and 5.6 s later the last grain of the first set
		// has dropped to y -1.
		Game.Play ("load Scene_5", "click handle_2", "wait 1", "click handle_1", "wait 5.6");
		Assert.Equal (-1f, Game.Position ("grains_1_9").y, 2);
		Game.Play ("click off_but", "wait 5");
		// Set 3 grains land exactly on their marker objects, so the two positions are equal
		// without a tolerance.
		Assert.Equal (Game.Position ("pos_1_6"), Game.Position ("grains_3_6"));
		Assert.True (Enabled ("tap_1"));
		Game.Play ("click tap_1", "wait 3.1");
		Assert.True (Active ("tap_2"));
		Assert.Equal (10f, Game.Position ("grain_set_4").x, 2);
		string output = Next ();
		Assert.Contains ("ad unity", output);
		Assert.Contains ("scene Scene_6", output);
	}

	[Fact]
	public void Scene6WashesTheGrainThenDriesIt ()
	{
		// The tap is opened before the water machine, and 8 s of washing leaves the drops fully
		// opaque and the water at full height.
		Game.Play ("load Scene_6", "click nob_off", "wait 2.1", "click water_machine_off", "wait 8");
		Assert.True (Game.Get<SpriteRenderer> ("drops").color.a > 0.99f);
		Assert.Equal (1f, Game.Named ("water_anim").transform.localScale.y);
		Game.Play ("click dry_off", "wait 3.1");
		// Drying for 3.1 s fades the drops only partway, so alpha sits strictly between nearly
		// clear and nearly opaque.
		Assert.InRange (Game.Get<SpriteRenderer> ("drops").color.a, 0.01f, 0.9f);
		Game.Play ("click dry_on", "wait 2.1");
		Assert.Equal (6.5f, Game.Position ("grain_obj").x, 2);
		string output = Next ();
		Assert.Contains ("ad interstitial", output);
		Assert.Contains ("scene Scene_7", output);
	}

	[Fact]
	public void Scene7GrindsTheGrainIntoFlourAndMovesItOut ()
	{
		// After 6.1 s of grinding, the flour is at full height and the grains have shrunk to zero
		// width.
		Game.Play ("load Scene_7", "click machine_on", "wait 6.1");
		Assert.Equal (1f, Game.Named ("flour").transform.localScale.y);
		Assert.Equal (0f, Game.Named ("grains_7").transform.localScale.x);
		Game.Play ("click machine_off", "wait 2.1");
		Assert.Equal (6.5f, Game.Position ("flour").x, 2);
		Assert.Contains ("scene Scene_8", Next ());
	}

	[Fact]
	public void Scene8FillsThreeSacksOnTheConveyor ()
	{
		// Each turn of the wheel gets 6.6 s to fill a sack and pass the next sack to the lines
		// object as its parent.
		Game.Play ("load Scene_8", "wait 2.4", "click machine_wheel", "wait 6.6");
		Assert.Equal (1f, Game.Named ("sack_flour_0").transform.localScale.y);
		Assert.Equal (Game.Named ("lines").transform, Game.Named ("sack_1").transform.parent);
		// The last turn needs only 4.1 s before the third sack is full.
		Game.Play ("click machine_wheel", "wait 6.6", "click machine_wheel", "wait 4.1");
		Assert.Equal (1f, Game.Named ("sack_flour_2").transform.localScale.y);
		string output = Next ();
		Assert.Contains ("ad interstitial", output);
		Assert.Contains ("scene Scene_9", output);
	}

	[Fact]
	public void Scene9SewsEachSackAsTheLineMovesItsThreadsPastTheNeedle ()
	{
		// Clicking the first handle brings up the second handle at once.
		Game.Play ("load Scene_9", "wait 2.1", "click handle_1");
		Assert.True (Active ("handle_2"));
		Game.Play ("wait 5.6");
		// After one pass the first sack's threads are shown, while the second sack's threads are
		// still hidden.
		Assert.True (Game.Get<SpriteRenderer> ("thread_1_5").enabled);
		Assert.False (Game.Get<SpriteRenderer> ("thread_2_1").enabled);
		Game.Play ("wait 2.1", "click handle_1", "wait 7.7", "click handle_1", "wait 7.7", "wait 4.1");
		// All five threads of the third sack must be shown by the end.
		Assert.All (Enumerable.Range (1, 5), k => Assert.True (Game.Get<SpriteRenderer> ("thread_3_" + k).enabled));
		Assert.Contains ("scene Scene_10", Next ());
	}

	[Fact]
	public void Scene10PutsThreeSacksOnTheTrolleyWhichThenLeaves ()
	{
		// Sacks are dragged to (3, 0) one at a time, 3.6 s apart. With two sacks on, the trolley
		// is still parked at x 3.
		Game.Play ("load Scene_10", "wait 2", "drag sack_0 3 0", "wait 3.6", "drag sack_1 3 0", "wait 3.6");
		Game.Near (new Vector3 (3, 0.5f, 0), Game.Position ("sack_1"));
		Assert.Equal (3f, Game.Position ("trolly").x);
		Game.Play ("drag sack_2 3 0", "wait 3.6");
		// The third sack sends the trolley to x 7.15, with the sack riding 0.5 further right at
		// 7.65.
		Assert.Equal (7.15f, Game.Position ("trolly").x, 2);
		Assert.Equal (7.65f, Game.Position ("sack_2").x, 2);
		string output = Next ();
		Assert.Contains ("ad interstitial", output);
		Assert.Contains ("scene Scene_11", output);
	}

	[Fact]
	public void Scene11LoadsTheTruckDrivesItAndGoesBackToTheTitlePage ()
	{
		// The steering wheel appears only once all three sacks are in.
		Game.Play ("load Scene_11", "drag sack_0 3 0", "wait 1.1", "drag sack_1 3 0", "wait 1.1", "drag sack_2 3 0", "wait 3.1");
		Assert.True (Active ("stearing"));
		// Two holds of 4 s and 4.1 s add up to 8.1 s, which finishes the drive and hides the
		// wheel.
		Game.Play ("hold stearing 4", "hold stearing 4.1");
		Assert.False (Active ("stearing"));
		Game.Play ("wait 3.1");
		Assert.Equal (10f, Game.Position ("truck").x, 2);
		Assert.Equal (10.5f, Game.Position ("sack_2").x, 2);
		string output = Next ();
		Assert.Contains ("ad unity", output);
		// The last level returns to Scene_1 instead of going on to a higher scene number.
		Assert.Contains ("scene Scene_1", output);
	}

	[Fact]
	public void ButtonsPressedBeforeTheirTurnDoNothing ()
	{
		// Clicks sent straight after load, before nob_off, must be ignored: the dryer never shows
		// its on button and the water never starts.
		Game.Play ("load Scene_6", "click dry_off", "click water_machine_off", "click dry_on", "wait 3");
		Assert.False (Active ("dry_on"));
		Assert.False (Game.Get<ParticleSystem> ("water_1").isPlaying);
		// The wheel is held before any sack is loaded, and sack_1 is dragged ahead of sack_0.
		// Neither the load nor the sack moves.
		Game.Play ("load Scene_11", "hold stearing 3", "drag sack_1 3 0");
		Assert.Equal (0f, Game.Position ("back").x);
		Game.Near (new Vector3 (-5, -2, 0), Game.Position ("sack_1"));
	}

	[Fact]
	public void BackKeyInEveryLevelReturnsToTheTitlePage ()
	{
		// Skip(2) leaves out the first two build entries. Carriage returns are removed so the
		// output ends in a bare newline on every platform.
		foreach (string scene in Scenes.build.Skip (2))
			Assert.EndsWith ("scene Scene_1\n", Game.Play ("load " + scene, "key escape").Replace ("\r", ""));
	}
}
