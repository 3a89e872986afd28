using UnityEngine;

public class TriggerEnterS9 : MonoBehaviour 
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
		if(col.gameObject.tag == "thread")
		{
			// Turning the collider off keeps each thread from triggering again.
			col.gameObject.GetComponent<BoxCollider>().enabled = false;
		    col.gameObject.GetComponent<SpriteRenderer>().enabled = true;
		}
	}
}
