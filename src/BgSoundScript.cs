using UnityEngine;

public class BgSoundScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Keeps the music object alive across scene loads. It must be a root object.
		DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
