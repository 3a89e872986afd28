/*
 * Handles trigger contacts between the dragged tools in Scene_2 and the field pieces they touch,
 * matching this object's tag or name against the other collider's tag. Mud and seed pieces are
 * revealed by turning on their sprite and turning off their collider, so each piece fires only
 * once. Wheat pieces only lose their collider and pass control to a Scene_2 coroutine.
 */
using UnityEngine;

public class TriggerEnterS2 : MonoBehaviour 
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
		if (col.gameObject.tag == "digging_mud" && gameObject.tag == "digging_truck")
		{
			col.gameObject.GetComponent<SpriteRenderer>().enabled = true;
			col.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
		else if (col.gameObject.tag == "rollder_mud" && gameObject.tag == "roller_truck")
		{
			col.gameObject.GetComponent<SpriteRenderer>().enabled = true;
			col.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
		else if (gameObject.name == "seed-packet" && col.gameObject.tag == "seeds")
		{
			col.gameObject.GetComponent<SpriteRenderer>().enabled = true;
			col.gameObject.GetComponent<BoxCollider>().enabled = false;
			StartCoroutine(GameObject.Find("ScriptObject").GetComponent<Scene_2>().seed_drag_fun());
		}
		else if (gameObject.name =="wheat_cutter" && col.gameObject.tag == "wheat")
        {
			col.gameObject.GetComponent<BoxCollider>().enabled = false;

			GameObject.Find("ScriptObject").GetComponent<Scene_2>().name = col.gameObject.name;

			// The coroutine runs on this component, so it stops if this object is disabled or
			// destroyed.
			StartCoroutine(GameObject.Find("ScriptObject").GetComponent<Scene_2>().wheat_trigger_fun());
        }
		else if (gameObject.name == "wheat_cutter_2" && col.gameObject.tag == "wheat")
		{
			col.gameObject.GetComponent<BoxCollider>().enabled = false;

			GameObject.Find("ScriptObject").GetComponent<Scene_2>().name = col.gameObject.name;

			StartCoroutine(GameObject.Find("ScriptObject").GetComponent<Scene_2>().wheat_trigger_fun_2());
        }
    }
}
