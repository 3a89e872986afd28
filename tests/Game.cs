using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays action lines through the host, as the start command does, and gives back what it printed.
/// </summary>
static class Game
{
	static Game ()
	{
		Capture (Host.Start);
	}

	public static string Start ()
	{
		LoadingScene.SceneNumber = 0;
		return Capture (Host.Start);
	}

	public static string Play (params string[] lines)
	{
		Engine.quit = false;
		return Capture (() => {
			foreach (string line in lines)
				Host.Run (line);
		});
	}

	public static GameObject Named (string name)
	{
		return Host.Named (name);
	}

	public static T Get<T> (string name) where T : class
	{
		return Host.Named (name).GetComponent<T> ();
	}

	public static Vector3 Position (string name)
	{
		return Host.Named (name).transform.position;
	}

	/// <summary>
	/// The same point, to within a thousandth.
	/// </summary>
	public static void Near (Vector3 expected, Vector3 actual)
	{
		Assert.True ((expected - actual).magnitude < 0.001f, $"expected ({expected.x}, {expected.y}, {expected.z}), got ({actual.x}, {actual.y}, {actual.z})");
	}

	static string Capture (Action run)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			run ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}
}
