/*
 * When an object named truck enters its trigger, removes this item's Drag, switches off its
 * collider, puts its sprite on sorting order 6, and starts Scene_11.on_drag_fun.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TriggerEnterS11 : MonoBehaviour {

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
		if (col.gameObject.name == "truck") 
		{			
			Destroy ( gameObject.GetComponent<Drag> ());
			// Disabling the collider stops later trigger entries, so on_drag_fun starts once per
			// item.
			gameObject.GetComponent<BoxCollider> ().enabled = false;
			gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 6;
			StartCoroutine (GameObject.Find ("ScriptObject").gameObject.GetComponent<Scene_11> ().on_drag_fun ());
		}
	}
}
