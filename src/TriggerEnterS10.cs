/*
 * When an object named cart enters its trigger, locks this dragged item in place, puts its sprite
 * on sorting order 7, and starts Scene_10.on_drag_fun on the ScriptObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TriggerEnterS10 : MonoBehaviour
{

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name == "cart") 
		{			
			Destroy ( gameObject.GetComponent<Drag> ());
			// Disabling the collider prevents further triggers, so on_drag_fun starts once per
			// item.
			gameObject.GetComponent<BoxCollider> ().enabled = false;
			gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 7;
			// The coroutine is started by this component, so it stops if this object is destroyed
			// or deactivated.
			StartCoroutine (GameObject.Find("ScriptObject").GetComponent<Scene_10>().on_drag_fun());
		}
	}
}
