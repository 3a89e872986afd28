using UnityEngine;

public class TriggerEnterS4 : MonoBehaviour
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
        if(col.gameObject.name == "funnel")
        {    
		   // With Drag removed, OnMouseUp no longer runs, so the piece stays at the funnel instead
		   // of snapping back.
		   Destroy(gameObject.GetComponent<Drag>());
		   gameObject.GetComponent<BoxCollider>().enabled = false;
           StartCoroutine(GameObject.Find("ScriptObject").gameObject.GetComponent<Scene_4>().on_drag_fun());
        }
    }
}
