using UnityEngine;

/// <summary>
/// Holds the start position of the drag in progress. There is one shared value, so a new drag
/// overwrites it.
/// </summary>
public class GameManager {

	public static GameManager Instance = new GameManager ();

	public Vector3 is_old_position;
}
