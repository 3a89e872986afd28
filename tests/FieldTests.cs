/*
 * Plays Scene_2's six stages in order — digging, rolling, seeding, watering, spraying and
 * harvesting — as host command strings, then checks positions, visibility and which objects are
 * active. Field replays every stage before the one under test, so each test starts where its stage
 * begins. Runs drives a machine pair with held controls, and Stage adds the waits between stages.
 * The last tests cover edge cases: the second machine ignoring input, a leg's end, a released
 * control and a short seeding drag.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Scene_2: each stage is played through the host after the stages before it.
/// </summary>
public class FieldTests
{
	/// <summary>
	/// Every name except seeding is a steering object and a hold target. Seeding is played with
	/// drags instead.
	/// </summary>
	static readonly string[] stages = {
		"d_t_stearing", "roller_stearing", "seeding", "water_stearing", "spray_stearing", "wheat_stearing"
	};

	static string[] Runs (string control)
	{
		// Two passes of four holds each. In the digging test the first pass ends with both trucks
		// back at their start points, and only the second pass ends the stage.
		return new[] { "2.1", "5.1", "2.1", "4.1", "2.1", "5.1", "2.1", "4.1" }.Select (s => "hold " + control + " " + s).ToArray ();
	}

	static string[] Stage (string stage)
	{
		if (stage != "seeding")
			return Runs (stage).Concat (new[] { "wait 8.1" }).ToArray ();
		// The first wait lets the packet reach (-3, 2.5) with its box on. The first drag runs
		// along y -1.5 from x -8 to 4 and back along y -2.5, covering the left seeds at x -8 to
		// 3.7. After the camera pans, the second drag covers the right seeds at x 7 to 15.7.
		return new[] { "wait 1.1", "drag seed-packet -8 -1.5 4 -1.5 4 -2.5 -8 -2.5", "wait 4.6", "drag seed-packet 15.9 -2.5 15.9 -1.5 6.8 -1.5", "wait 2.1" };
	}

	static void Field (int stagesBefore)
	{
		Game.Play ("load Scene_2");
		foreach (string stage in stages.Take (stagesBefore))
			Game.Play (Stage (stage));
	}

	static bool Shown (string name)
	{
		return Game.Get<SpriteRenderer> (name).enabled;
	}

	[Fact]
	public void DiggingDrivesEachMachineALegAPressWithTheCameraOnTheSecondHalfTwice ()
	{
		Field (0);
		Game.Play ("hold d_t_stearing 2.1");
		Assert.Equal (-0.3f, Game.Position ("digging_truck_1").x, 2);
		Assert.Equal (0f, Game.Position ("camera").x, 2);
		Assert.False (Shown ("digging_mud_10"));
		Game.Play ("hold d_t_stearing 5.1");
		// By the end of the leg the camera has followed to x 9.53, and every dug mud tile is
		// shown.
		Assert.Equal (18.89f, Game.Position ("digging_truck_1").x, 2);
		Assert.Equal (9.53f, Game.Position ("camera").x, 2);
		Assert.All (Enumerable.Range (0, 27), i => Assert.True (Shown ("digging_mud_" + i)));
		Game.Play ("hold d_t_stearing 2.1");
		Assert.Equal (9.72f, Game.Position ("digging_truck_2").x, 2);
		Assert.Equal (9.53f, Game.Position ("camera").x, 2);
		Game.Play ("hold d_t_stearing 4.1");
		Game.Near (new Vector3 (-9.62f, 0, 0), Game.Position ("digging_truck_1"));
		Game.Near (new Vector3 (19.3f, 0.8f, 0), Game.Position ("digging_truck_2"));
		Assert.Equal (0f, Game.Position ("camera").x, 2);
		Assert.False (Game.Named ("roller_truck_1").activeSelf);
		// Skip(4) plays only the second pass, which ends the stage and hands over to the roller.
		Assert.Contains ("ad interstitial", Game.Play (Runs ("d_t_stearing").Skip (4).ToArray ()));
		Assert.False (Game.Named ("d_t_stearing").activeSelf);
		Assert.False (Game.Named ("digging_truck_1").activeSelf);
		Assert.True (Game.Named ("roller_truck_1").activeSelf);
		Assert.True (Game.Named ("roller_stearing").activeSelf);
	}

	[Fact]
	public void LevellingShowsRolledMudRemovesDugMudAndBringsTheSeedPacket ()
	{
		Field (1);
		Game.Play (Runs ("roller_stearing"));
		Assert.All (Enumerable.Range (0, 27), i => Assert.True (Shown ("rollder_mud_" + i)));
		// The dug mud is gone after levelling, not just hidden.
		Assert.Null (Game.Named ("digging_mud_0"));
		Assert.False (Game.Named ("roller_stearing").activeSelf);
		Assert.False (Game.Get<BoxCollider> ("seed-packet").enabled);
		Game.Play ("wait 1.1");
		Game.Near (new Vector3 (-3, 2.5f, 0), Game.Position ("seed-packet"));
		Assert.True (Game.Get<BoxCollider> ("seed-packet").enabled);
		Assert.True (Shown ("arrow"));
		Assert.True (Game.Named ("Indicator_1").activeSelf);
	}

	[Fact]
	public void SeedingShowsTheSeedsLeftThenRightThenBringsTheWateringMachines ()
	{
		Field (2);
		// Take(2) is the wait and the left-hand drag, so only seeds 1 to 80 appear.
		Game.Play (Stage ("seeding").Take (2).ToArray ());
		Assert.All (Enumerable.Range (1, 80), i => Assert.True (Shown ("seed_" + i)));
		Assert.False (Shown ("seed_81"));
		Assert.False (Shown ("arrow"));
		Game.Play ("wait 4.6");
		Assert.Equal (9.53f, Game.Position ("camera").x, 2);
		Assert.Equal (6f, Game.Position ("seed-packet").x, 2);
		Assert.NotNull (Game.Get<Drag> ("seed-packet"));
		Assert.True (Game.Named ("Indicator_2").activeSelf);
		Game.Play (Stage ("seeding").Skip (3).ToArray ());
		Assert.All (Enumerable.Range (1, 140), i => Assert.True (Shown ("seed_" + i)));
		Assert.Null (Game.Get<Drag> ("seed-packet"));
		Assert.Equal (0f, Game.Position ("camera").x, 2);
		Assert.True (Game.Named ("water_machine_1").activeSelf);
		Assert.True (Game.Named ("water_stearing").activeSelf);
	}

	[Fact]
	public void WateringFadesTheWaterInOnSecondHalvesThenPlantsGrowAndInsectsCome ()
	{
		Field (3);
		Game.Play ("hold water_stearing 2.1");
		Assert.Equal (0f, Game.Get<SpriteRenderer> ("wl_1_0").color.a);
		Game.Play ("hold water_stearing 5.1");
		Assert.True (Game.Get<SpriteRenderer> ("wl_1_0").color.a >= 0.99f);
		Assert.Equal (0f, Game.Get<SpriteRenderer> ("wl_3_0").color.a);
		Game.Play ("hold water_stearing 2.1", "hold water_stearing 4.1");
		Assert.True (Game.Get<SpriteRenderer> ("wl_3_0").color.a >= 0.99f);
		Game.Play (Runs ("water_stearing").Skip (4).ToArray ());
		Assert.False (Game.Named ("water_stearing").activeSelf);
		// The plants are grown after 5.05 s, and then a new insect group appears each second
		// before the spray stage opens.
		Game.Play ("wait 5.05");
		Assert.Equal (1f, Game.Named ("s_plant_1").transform.localScale.y);
		Assert.True (Shown ("insect_1_1"));
		Assert.False (Shown ("insect_2_1"));
		Game.Play ("wait 1");
		Assert.True (Shown ("insect_2_1"));
		Assert.False (Shown ("insect_3_1"));
		Game.Play ("wait 1");
		Assert.True (Shown ("insect_3_1"));
		Assert.Contains ("ad interstitial", Game.Play ("wait 1"));
		Assert.True (Game.Named ("spray_stearing").activeSelf);
		Assert.True (Game.Named ("spray_machine_1").activeSelf);
	}

	[Fact]
	public void SprayingClearsTheInsectsAndThePlantsTurnIntoWheat ()
	{
		Field (4);
		Game.Play (Runs ("spray_stearing").Take (2).ToArray ());
		Assert.False (Shown ("insect_1_2"));
		Assert.True (Shown ("insect_2_2"));
		Game.Play (Runs ("spray_stearing").Skip (2).ToArray ());
		Assert.False (Shown ("insect_2_2"));
		Assert.False (Shown ("insect_3_2"));
		Game.Play ("wait 3.1");
		Assert.True (Game.Get<SpriteRenderer> ("wheat_5").color.a > 0.9f);
		Assert.True (Game.Get<SpriteRenderer> ("s_plant_5").color.a < 1);
		Assert.True (Game.Get<BoxCollider> ("wheat_5").enabled);
		Assert.True (Game.Named ("wheat_stearing").activeSelf);
	}

	[Fact]
	public void HarvestingPicksUpTheStalksThenNextOpensScene3 ()
	{
		Field (5);
		Game.Play (Runs ("wheat_stearing").Take (2).ToArray ());
		// The left stalks turn -90 and ride on wheat_cutter, the name Scenes.Field gives
		// wheat_cutter_1. The right stalks turn 90 and ride on wheat_cutter_2.
		Assert.All (Enumerable.Range (1, 12), i => Assert.Equal (-90f, Game.Named ("wheat_" + i).transform.localEulerAngles.z));
		Assert.All (Enumerable.Range (1, 12), i => Assert.Equal (Game.Named ("wheat_cutter").transform, Game.Named ("wheat_" + i).transform.parent));
		Game.Play (Runs ("wheat_stearing").Skip (2).Take (2).ToArray ());
		Assert.All (Enumerable.Range (13, 12), i => Assert.Equal (90f, Game.Named ("wheat_" + i).transform.localEulerAngles.z));
		Assert.All (Enumerable.Range (13, 12), i => Assert.Equal (Game.Named ("wheat_cutter_2").transform, Game.Named ("wheat_" + i).transform.parent));
		Game.Play (Runs ("wheat_stearing").Skip (4).ToArray ());
		Assert.All (Enumerable.Range (1, 8), i => Assert.True (Game.Get<ParticleSystem> ("c_" + i).isPlaying));
		Assert.True (Game.Named ("Next_button").activeSelf);
		string output = Game.Play ("click Next_button", "wait 6");
		// Next goes through LoadingScene with SceneNumber 2, and Scene_3 is loaded within the 6 s
		// wait.
		Assert.Equal (2, LoadingScene.SceneNumber);
		Assert.Contains ("scene LoadingScene", output);
		Assert.Contains ("scene Scene_3", output);
	}

	[Fact]
	public void TheSecondMachineStaysWhileTheFirstIsTheActiveOne ()
	{
		Field (0);
		Game.Play ("hold d_t_stearing 1");
		// Exact equality holds because x 19.3 is where Machine placed the second truck.
		Assert.Equal (19.3f, Game.Position ("digging_truck_2").x);
		// Sending the second truck's down message while the first truck is the active one must not
		// move it.
		Game.Named ("ScriptObject").SendMessage ("digging_tractor_2_pointer_down");
		Game.Play ("wait 1");
		Assert.Equal (19.3f, Game.Position ("digging_truck_2").x);
	}

	[Fact]
	public void ALegStopsAtItsEndAndAReleasedControlPausesTheMachineAndTheCamera ()
	{
		Field (0);
		// Holding for 4 s still stops at x -0.3, the end of the first leg, just as a 2.1 s hold
		// does.
		Game.Play ("hold d_t_stearing 4");
		Assert.Equal (-0.3f, Game.Position ("digging_truck_1").x, 2);
		Game.Play ("hold d_t_stearing 1");
		Vector3 truck = Game.Position ("digging_truck_1"), camera = Game.Position ("camera");
		Assert.True (camera.x > 0);
		// With no hold, both truck and camera stay put for 2 s, and the steering's Animator is
		// off.
		Game.Play ("wait 2");
		Assert.Equal (truck, Game.Position ("digging_truck_1"));
		Assert.Equal (camera, Game.Position ("camera"));
		Assert.False (Game.Get<Animator> ("d_t_stearing").enabled);
	}

	[Fact]
	public void SeedsCount80OnTheLeftBeforeTheCameraPans ()
	{
		Field (2);
		// The drag stops at x -7.5, short of seed_41, which is i = 40 at x -8 + 0.3 × 0 = -8 on y
		// -2.5. The packet returns to (-3, 2.5) and the camera stays at 0 until a second drag
		// reaches that seed.
		Game.Play ("wait 1.1", "drag seed-packet -8 -1.5 4 -1.5 4 -2.5 -7.5 -2.5", "wait 3");
		Assert.False (Shown ("seed_41"));
		Assert.Equal (0f, Game.Position ("camera").x);
		Game.Near (new Vector3 (-3, 2.5f, 0), Game.Position ("seed-packet"));
		Game.Play ("drag seed-packet -8 -2.5", "wait 2.6");
		Assert.Equal (9.53f, Game.Position ("camera").x, 2);
	}
}
