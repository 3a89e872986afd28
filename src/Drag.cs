/*
 * Makes the attached object follow the mouse while it is held, then puts it back where the press
 * began when it is released. OnMouseDown saves the start position in the shared GameManager slot
 * and works out an offset. OnMouseDrag moves the object every frame, and OnMouseUp restores the
 * saved position. Each handler then raises its own event. An object named seed-packet also tilts
 * and plays Scene_2's seed particles and sound while it is held.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Drag : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	
	public event Action ActionDownEvent;
	public event Action ActionMoveEvent;
	public event Action ActionUpEvent;
	
	void OnMouseDown ()
	{
		GameManager.Instance.is_old_position = gameObject.transform.position;
		
		if (gameObject.name == "seed-packet") {
			iTween.RotateTo (gameObject, iTween.Hash ("z", -45f, "easetype", iTween.EaseType.linear, "time", 0.5f));
			
			GameObject.Find ("ScriptObject").GetComponent <Scene_2> ().seed_par.Play ();
			GameObject.Find ("ScriptObject").GetComponent <Scene_2> ().seed_sound.Play ();
		}	
		
		// The offset keeps the grab point under the cursor, so the object's pivot does not jump to
		// the cursor.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		Cursor.visible = true;
		
		if (ActionDownEvent != null) {
			ActionDownEvent ();
		}
	}
	
	void OnMouseDrag ()
	{
		Vector3 mousePositionVec3 = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 pos = Camera.main.ScreenToWorldPoint (mousePositionVec3) + offset;
		transform.position = pos;

		if (ActionMoveEvent != null) {
			ActionMoveEvent ();
		}
	}
	
	void OnMouseUp ()
	{
		gameObject.transform.position = GameManager.Instance.is_old_position;
		
		if (gameObject.name == "seed-packet") {
			iTween.RotateTo (gameObject, iTween.Hash ("z", 0f, "easetype", iTween.EaseType.linear, "time", 0.5f));
			GameObject.Find ("ScriptObject").GetComponent <Scene_2> ().seed_par.Stop ();
			GameObject.Find ("ScriptObject").GetComponent <Scene_2> ().seed_sound.Stop ();
		}	
		
		Cursor.visible = true;
		
		if (ActionUpEvent != null) {
			ActionUpEvent ();
		}
	}
}
