/*
 * Runs a grinding step: one press starts the machine, brings the grain in, and grinds it into
 * flour; a second press stops the machine and rolls the flour away. When the flour is gone, the
 * next-level button appears. The blade rotations are created once in Start and paused, and the
 * grinding step then resumes them and pauses them again. The off button and Indicator_2 only
 * become active at the end of the grinding coroutine, so the two presses run in order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Scene_7 : MonoBehaviour {

	public GameObject machine_on,machine_off, grain_obj, flour, roller, Next_button,Indicator_1,Indicator_2,
	call_out;

	/// <summary>
	/// Indices 0-7 are all used for blades and grains; pos has six targets, so only grains 0-5 are
	/// moved.
	/// </summary>
	public GameObject[] blades = new GameObject[8];
	public GameObject[] grains = new GameObject[8];
	public GameObject[] pos = new GameObject[6];

	public ParticleSystem flour_par, hit_1, hit_2, hit_3;

	public AudioSource fantastic, click_sound, roller_sound, par_sound, machine_sound;

	// Use this for initialization
	void Start () 
	{
		DorbeVan.ShowAddBanner (DorbeVan.TeldetixAdPostion.Bottom);
		StartCoroutine (call_out_fun ());

		iTween.MoveTo (Indicator_1.gameObject, iTween.Hash ("x", -1.92f, "y", -1.234f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong,"time",0.5f));
		iTween.MoveTo (Indicator_2.gameObject, iTween.Hash ("x", 3.05f, "y", -1.234f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong,"time",0.5f));

		for (int i = 0; i < 8; i++) 
		{
			// Each rotation is created here and paused straight away, so that machine_on_but_fun
			// can resume it and pause it again.
			iTween.RotateBy (blades [i].gameObject, iTween.Hash ("z", -10f, "easetype", iTween.EaseType.linear, "speed", 500f));
			iTween.Pause (blades [i]);
		}

		Indicator_1.SetActive (true);
	}

	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel (1);
		}
	}

	IEnumerator call_out_fun()
	{	
		iTween.MoveTo (call_out.gameObject, iTween.Hash ("y", 1f, "easetype", iTween.EaseType.spring));
		yield return new WaitForSeconds (2f);
		iTween.MoveTo (call_out.gameObject, iTween.Hash ("y", 4f, "easetype", iTween.EaseType.spring));
	}

	IEnumerator machine_on_but_fun()
	{
		Indicator_1.SetActive (false);
		click_sound.Play ();
		hit_1.Play ();
		// Disabling the on button at once stops a second press from starting the sequence again.
		machine_on.gameObject.GetComponent<tk2dButton> ().enabled = false;
		roller.gameObject.GetComponent<Animator> ().enabled = true;
		for (int i = 0; i < 8; i++) 
		{
			iTween.Resume (blades [i]);
		}
		// GameObject.Find matches these exact names among active objects only; if one is renamed
		// or inactive, Find returns null and the GetComponent call throws.
		GameObject.Find ("light_bg").GetComponent<Animator> ().enabled = true;
		GameObject.Find ("light_bg (1)").GetComponent<Animator> ().enabled = true;
		GameObject.Find ("light_bg (2)").GetComponent<Animator> ().enabled = true;
		GameObject.Find ("light_bg (3)").GetComponent<Animator> ().enabled = true;
		roller_sound.Play ();
		iTween.MoveTo (grain_obj.gameObject, iTween.Hash ("x", -0.81f, "easetype", iTween.EaseType.linear, "time", 2f));
		yield return new WaitForSeconds (2f);
		roller_sound.Stop ();
		for (int i = 0; i < 6; i++) 
		{
			// Each grain i moves to pos[i] in 1 s; grains 6 and 7 stay where they are but still
			// shake and shrink below.
			iTween.MoveTo (grains[i].gameObject, iTween.Hash("position",pos[i].gameObject.transform.position, "easetype", iTween.EaseType.linear, "time", 1f));
		}
		flour_par.Play ();
		machine_sound.Play ();
		for (int i = 0; i < 8; i++) 
		{
			// The looped shake keeps going while the grains shrink to zero scale over the next 3
			// s.
			iTween.ShakeRotation (grains[i].gameObject, iTween.Hash ("z", 5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
		}
		yield return new WaitForSeconds (1f);
		for (int i = 0; i < 8; i++) 
		{
			iTween.ScaleTo (grains[i].gameObject, iTween.Hash ("x",0f,"y",0f,"easetype", iTween.EaseType.linear, "time", 3f));
		}
		// The flour grows to full height over the same 3 s that the grains take to shrink away.
		iTween.ScaleTo (flour.gameObject, iTween.Hash ("y", 1f,"easetype", iTween.EaseType.linear, "time", 3f));
		yield return new WaitForSeconds (3f);
		flour_par.Stop ();
		machine_sound.Stop ();
		for (int i = 0; i < 8; i++) 
		{
			// Pausing the blades here means they only spin during the grinding window.
			iTween.Pause (blades [i]);
		}
		machine_off.gameObject.GetComponent<tk2dButton> ().enabled = true;
		Indicator_2.SetActive (true);
	}

	IEnumerator machine_off_but_fun()
	{
		Indicator_2.SetActive (false);
		click_sound.Play ();
		hit_2.Play ();
		machine_off.gameObject.GetComponent<tk2dButton> ().enabled = false;

		GameObject.Find ("light_bg").GetComponent<Animator> ().enabled = false;
		GameObject.Find ("light_bg (1)").GetComponent<Animator> ().enabled = false;
		GameObject.Find ("light_bg (2)").GetComponent<Animator> ().enabled = false;
		GameObject.Find ("light_bg (3)").GetComponent<Animator> ().enabled = false;
		roller.gameObject.GetComponent<Animator> ().enabled = false;

		roller_sound.Play ();
		// Rolls the flour off to x 6.5 over 2 s, then shows the finish effects.
		iTween.MoveTo (flour.gameObject, iTween.Hash ("x", 6.5f, "easetype", iTween.EaseType.linear, "time", 2f));
		yield return new WaitForSeconds (2f);
		roller_sound.Stop ();
		appear_next_level_button ();
	}

	void appear_next_level_button()
	{
		for (int i = 1; i <= 8; i++) 
		{
			// Passes the names c_1 to c_8 to SolbeRel.play_particle.
			solberel_namespace.SolbeRel.play_particle ("c_" + i);
		}
		fantastic.Play ();
		par_sound.Play ();
		Next_button.gameObject.SetActive (true);
		iTween.ScaleTo (Next_button.gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}

	IEnumerator Next_level()
	{
		click_sound.Play ();
		hit_3.Play ();
		yield return new WaitForSeconds (0.5f);
		// After the 0.5 s wait for the click feedback, stores 7 in LoadingScene.SceneNumber and
		// loads the scene named LoadingScene.
		LoadingScene.SceneNumber = 7;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("LoadingScene");
	}
}
