/*
 * Checks Drag through the host. The Scene_2 seed packet tilts and sprinkles while held, follows
 * the pointer at its grab offset, and goes back upright to its start when released. In Scene_4, a
 * wheat bundle dropped away from the funnel at (2, 2) returns to its place, while one dropped on
 * the funnel stays put and loses its Drag.
 */
using UnityEngine;
using Xunit;

public class DragTests
{
	[Fact]
	public void TheSeedPacketFollowsThePointerTiltedAndSprinklingThenGoesBackUpright ()
	{
		Game.Play ("load Scene_2");
		GameObject packet = Game.Named ("seed-packet");
		Vector3 start = packet.transform.position;
		// The grab point sits (0.2, 0.1) off the packet, so the packet keeps that offset from the
		// pointer. Dragging to (-5, 0) puts it at (-5 - 0.2, 0 - 0.1) = (-5.2, -0.1).
		Input.mousePosition = start + new Vector3 (0.2f, 0.1f, 0);
		packet.SendMessage ("OnMouseDown");
		Game.Play ("wait 0.6");
		Assert.Equal (start, GameManager.Instance.is_old_position);
		Assert.Equal (-45f, packet.transform.localEulerAngles.z);
		Assert.True (Game.Get<ParticleSystem> ("seed_par").isPlaying);
		Assert.True (Game.Get<AudioSource> ("seed_sound").isPlaying);
		Input.mousePosition = new Vector3 (-5, 0, 0);
		packet.SendMessage ("OnMouseDrag");
		Game.Near (new Vector3 (-5.2f, -0.1f, 0), packet.transform.position);
		packet.SendMessage ("OnMouseUp");
		Assert.Equal (start, packet.transform.position);
		Game.Play ("wait 0.6");
		Assert.Equal (0f, packet.transform.localEulerAngles.z);
		Assert.False (Game.Get<ParticleSystem> ("seed_par").isPlaying);
		Assert.False (Game.Get<AudioSource> ("seed_sound").isPlaying);
	}

	[Fact]
	public void AnItemDroppedOffItsTargetGoesBackAndOneDroppedOnItStays ()
	{
		// The drag ends at (1, -1), away from the funnel, so the bundle snaps back to (-5, -2).
		// The second bundle's box, off since Scenes.Threshing, stays off.
		Game.Play ("load Scene_4", "drag wheat_bundles_0 0 0 1 -1");
		Game.Near (new Vector3 (-5, -2, 0), Game.Position ("wheat_bundles_0"));
		Assert.NotNull (Game.Get<Drag> ("wheat_bundles_0"));
		Assert.False (Game.Get<BoxCollider> ("wheat_bundles_1").enabled);
		Game.Play ("drag wheat_bundles_0 2 2");
		Assert.Null (Game.Get<Drag> ("wheat_bundles_0"));
		Assert.NotEqual (new Vector3 (-5, -2, 0), Game.Position ("wheat_bundles_0"));
	}
}
