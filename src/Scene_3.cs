/*
 * Runs a hold-to-drive scene. Start creates the slide of back and the spins of the three tyres,
 * then pauses them at once. After that, pointer_down resumes them and pointer_up pauses them
 * again, so the 8-second slide advances only while the pointer is held. When the slide ends,
 * iTween calls on_complete_fun, which drives truck to x=8, stops the tyres and shows the pulsing
 * next button. Next_level plays click feedback, waits half a second and hands scene number 3 to
 * LoadingScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using solberel_namespace;


public class Scene_3 : MonoBehaviour {

	public GameObject tyre_1, tyre_2, tyre_3, truck, back, stearing;
	public ParticleSystem smoke;
	public GameObject Next_button;
	public AudioSource splendid, click_sound, tractor_sound, par_sound;
	public ParticleSystem hit_1,hit_2;
	public GameObject call_out;
	// Use this for initialization
	void Start () {
		DorbeVan.ShowAddBanner (DorbeVan.TeldetixAdPostion.BopMedium);

		// The callout springs down to y=1, stays for 2 s, then springs back up to y=4.
		StartCoroutine (call_out_fun ());

		// The 8 s is total held time, because pausing freezes the tween without restarting it; for
		// example, holding for 3 s and then 5 s reaches x=-38.24. oncompletetarget sends
		// on_complete_fun to this object.
		iTween.MoveTo (back.gameObject, iTween.Hash ("x", -38.24f, "easetype", iTween.EaseType.linear, "time", 8f, "oncomplete", "on_complete_fun", "oncompletetarget", gameObject));
		iTween.Pause (back.gameObject);
		iTween.RotateBy (tyre_1.gameObject, iTween.Hash ("z", -10f, "easetype", iTween.EaseType.linear, "speed", 400f, "looptype", iTween.LoopType.loop));
		iTween.RotateBy (tyre_2.gameObject, iTween.Hash ("z", -10f, "easetype", iTween.EaseType.linear, "speed", 400f, "looptype", iTween.LoopType.loop));
		iTween.RotateBy (tyre_3.gameObject, iTween.Hash ("z", -10f, "easetype", iTween.EaseType.linear, "speed", 400f, "looptype", iTween.LoopType.loop));
		// The tyres start paused so that they only turn while the slide is moving.
		iTween.Pause (tyre_1.gameObject);
		iTween.Pause (tyre_2.gameObject);
		iTween.Pause (tyre_3.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		// Escape returns to the scene at build index 1.
		if (Input.GetKeyDown (KeyCode.Escape))
			Application.LoadLevel (1);
	}

	IEnumerator call_out_fun ()
	{
		iTween.MoveTo (call_out.gameObject, iTween.Hash ("y", 1f, "easetype", iTween.EaseType.spring));
		yield return new WaitForSeconds (2f);
		iTween.MoveTo (call_out.gameObject, iTween.Hash ("y", 4f, "easetype", iTween.EaseType.spring));
	}

	public void pointer_down ()
	{
		click_sound.Play ();
		hit_1.Play ();
		tractor_sound.Play ();
		stearing.gameObject.GetComponent<Animator> ().enabled = true;
		smoke.Play ();
		iTween.Resume (tyre_1.gameObject);
		iTween.Resume (tyre_2.gameObject);
		iTween.Resume (tyre_3.gameObject);
		iTween.Resume (back.gameObject);
	}
	public void pointer_up ()
	{
		tractor_sound.Stop ();
		stearing.gameObject.GetComponent<Animator> ().enabled = false;
		// With the Animator off, the wheel would keep its last animated angle, so it is eased back
		// to z=0 over 0.3 s.
		iTween.RotateTo (stearing.gameObject, iTween.Hash ("z", 0f, "easetype", iTween.EaseType.linear, "time", 0.3f));
		smoke.Stop ();
		iTween.Pause (tyre_1.gameObject);
		iTween.Pause (tyre_2.gameObject);
		iTween.Pause (tyre_3.gameObject);
		iTween.Pause (back.gameObject);
	}

	IEnumerator on_complete_fun ()
	{
		
		tractor_sound.Play ();
		// The steering wheel is hidden because the drive-off that follows runs on its own.
		stearing.SetActive (false);
		smoke. Play ();
		iTween.Resume (tyre_1.gameObject);
		iTween.Resume (tyre_2.gameObject);
		iTween.Resume (tyre_3.gameObject);
		iTween.Resume (back.gameObject);
		iTween.MoveTo (truck.gameObject, iTween.Hash ("x", 8f, "easetype", iTween.EaseType.linear, "time", 3f));
		// The wait matches the truck's 3 s move, so the sound, smoke and tyres stop as it arrives.
		yield return new WaitForSeconds (3f);
		tractor_sound.Stop ();
		smoke.Stop ();
		iTween.Pause (tyre_1.gameObject);
		iTween.Pause (tyre_2.gameObject);
		iTween.Pause (tyre_3.gameObject);
		appear_next_level_button ();
	}

	void appear_next_level_button ()
	{
		splendid.Play ();
		// Plays the particles named c_1 through c_8; the loop is inclusive of 8.
		for (int i = 1; i <= 8; i++)
			SolbeRel.play_particle ("c_" + i);

		par_sound.Play ();
		Next_button.gameObject.SetActive (true);
		iTween.ScaleTo (Next_button.gameObject, iTween.Hash ("x", .6f, "y", .6f, "easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
	}

	IEnumerator Next_level ()
	{
		click_sound.Play ();
		hit_2.Play ();
		yield return new WaitForSeconds (.5f);
		// SceneNumber is static, so it keeps its value across the scene load.
		LoadingScene.SceneNumber = 3;
		SceneManager.LoadScene ("LoadingScene");
	}
}
