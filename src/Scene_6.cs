/*
 * Runs one scripted step of a grain-processing scene as a chain of timed coroutines: start the
 * rollers, wash the grain with water, dry it, then roll it off and show the next-level button.
 * Each step disables its own tk2dButton and hides its indicator, plays its sounds and tweens, then
 * enables the next control's button and shows its indicator, so the player can only go forward in
 * this order. The washing step and the drying step share the fade flags that Update reads each
 * frame to fade the water drops in and then out. Next_level records the scene number and loads the
 * loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class Scene_6 : MonoBehaviour {


	public GameObject nob_on, nob_off, grain_obj, water_machine_on, water_machine_off, water_anim, red_ball, Next_button, 
	dry_on, dry_off, drops, lights, wheel_light_1, wheel_light_2, Indicator_1, Indicator_2, Indicator_3, call_out;

	public ParticleSystem smoke, water_1, water_2, hit_1, hit_2, hit_3, hit_4;

	public AudioSource outstanding, splendid, click_sound, spray_sound, roller_sound, par_sound, pour_sound;

    /// <summary>
    /// Update reads these each frame: fill_am and reverse_am hold the current drop alpha, and each
    /// is reset once its fade finishes so the fade can run again.
    /// </summary>
    bool fade_in_ch, fade_out_ch;
    float fill_am = 0.01f, reverse_am = 1f;

    // Use this for initialization
    void Start () 
	{
		DorbeVan.ShowAddBanner (DorbeVan.TeldetixAdPostion.Top);
		StartCoroutine (call_out_fun ());

		// Each indicator moves back and forth between its start and these x/y points every 0.5 s;
		// only Indicator_1 is shown at first, and the others appear as earlier steps finish.
		iTween.MoveTo (Indicator_1.gameObject, iTween.Hash ("x", -2.864f, "y", -0.109f, "easetype", iTween.EaseType.linear, "time", 0.5f, "looptype", iTween.LoopType.pingPong));
		iTween.MoveTo (Indicator_2.gameObject, iTween.Hash ("x", -1.713f, "y", 0.91f, "easetype", iTween.EaseType.linear, "time", 0.5f, "looptype", iTween.LoopType.pingPong));
		iTween.MoveTo (Indicator_3.gameObject, iTween.Hash ("x", 3.23f, "y", 0.17f, "easetype", iTween.EaseType.linear, "time", 0.5f, "looptype", iTween.LoopType.pingPong));

		Indicator_1.SetActive (true);

	}

	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape loads build index 1 at any point, which ends any coroutine still running in
			// this scene.
			Application.LoadLevel (1);
		}
		// Fade-in takes priority: while fade_in_ch is set, the fade-out waits. At 0.01 per frame the
		// drops reach full alpha after about 100 frames.
		if (fade_in_ch == true) {
			drops.gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, fill_am);
			fill_am = fill_am + 0.01f;
			if (fill_am >= 1f) {
				fade_in_ch = false;
				fill_am = 0.01f;
			}
		} else if (fade_out_ch == true) {
			// Fade-out is slower: stepping down by 0.007 from 1 takes about 143 frames to reach
			// zero.
			drops.gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, reverse_am);
			reverse_am = reverse_am - 0.007f;
			if (reverse_am <= 0f) {
				fade_out_ch = false;
				reverse_am = 1f;
			}
		}
	}

	/// <summary>
	/// Springs the call_out object to y 1, holds it there for 2 s, then springs it up to y 4.
	/// </summary>
	IEnumerator call_out_fun()
	{	
		iTween.MoveTo (call_out.gameObject, iTween.Hash ("y", 1f, "easetype", iTween.EaseType.spring));
		yield return new WaitForSeconds (2f);
		iTween.MoveTo (call_out.gameObject, iTween.Hash ("y", 4f, "easetype", iTween.EaseType.spring));
	}

	IEnumerator nob_off_fun()
	{
		click_sound.Play ();
		hit_1.Play ();
		Indicator_1.SetActive (false);
		// The water button is enabled only after the 2 s grain move has finished, so the washing
		// step can't start while the grain is still rolling in.
		nob_off.gameObject.GetComponent<tk2dButton> ().enabled = false;
		nob_on.SetActive (true);
		nob_off.SetActive (false);
		lights.gameObject.GetComponent<Animator> ().enabled = true;
		wheel_light_1.gameObject.GetComponent<Animator> ().enabled = true;
		wheel_light_2.gameObject.GetComponent<Animator> ().enabled = true;
		roller_sound.Play ();
		iTween.MoveTo (grain_obj.gameObject, iTween.Hash ("x", -2.12f, "easetype", iTween.EaseType.linear, "time", 2f));
		yield return new WaitForSeconds (2f);
		roller_sound.Stop ();
		water_machine_off.gameObject.GetComponent<tk2dButton> ().enabled = true;
		Indicator_2.SetActive (true);
	}

	IEnumerator water_off_but_fun()
	{
		click_sound.Play ();
		hit_2.Play ();
		Indicator_2.SetActive (false);
		water_machine_off.gameObject.GetComponent<tk2dButton> ().enabled = false;
		pour_sound.Play ();
		water_1.Play ();
		water_2.Play ();
		// Timeline from the press: water starts at 0 s, the drops begin fading in at 2.35 s, the
		// water stops at 3.35 s, the grain rolls on at 5.35 s and the dry button is enabled at
		// 7.35 s.
		yield return new WaitForSeconds (0.35f);
		iTween.MoveTo (red_ball.gameObject, iTween.Hash ("y", 0.258f, "islocal",true,"easetype", iTween.EaseType.linear, "time", 5f));
		iTween.ScaleTo (water_anim.gameObject, iTween.Hash ("y", 1f, "easetype", iTween.EaseType.linear, "time", 3f));
		yield return new WaitForSeconds (2f);
		fade_in_ch = true;
		yield return new WaitForSeconds (1f);
		water_1.Stop ();
		water_2.Stop ();
		yield return new WaitForSeconds (2f);
		roller_sound.Play ();
		iTween.MoveTo (grain_obj.gameObject, iTween.Hash ("x", 1.94f, "easetype", iTween.EaseType.linear, "time", 2f));
		yield return new WaitForSeconds (2f);
		roller_sound.Stop ();
		dry_off.gameObject.GetComponent<tk2dButton> ().enabled = true;
		Indicator_3.SetActive (true);
		splendid.Play ();
	}

	IEnumerator dry_off_but_fun()
	{
		click_sound.Play ();
		hit_3.Play ();
		Indicator_3.SetActive (false);
		dry_off.gameObject.GetComponent<tk2dButton> ().enabled = false;
		dry_off.SetActive (false);
		dry_on.SetActive (true);
		smoke.Play ();
		spray_sound.Play ();
		// Starts the drop fade-out. It only runs once the fade-in from washing has cleared
		// fade_in_ch, because Update checks fade_in_ch first.
		fade_out_ch = true;
		yield return new WaitForSeconds (3f);
		smoke.Stop ();
		spray_sound.Stop ();
		// dry_on is already visible, but its button is enabled only after the 3 s spray has ended.
		dry_on.gameObject.GetComponent<tk2dButton> ().enabled = true;
		Indicator_3.SetActive (true);
	}

	IEnumerator dry_on_but_fun()
	{
		click_sound.Play ();
		hit_3.Play ();
		Indicator_3.SetActive (false);
		dry_on.gameObject.GetComponent<tk2dButton> ().enabled = false;
		dry_off.SetActive (true);
		dry_on.SetActive (false);
		roller_sound.Play ();
		// Rolls the grain off to x 6.5 over 2 s before the finish effects.
		iTween.MoveTo (grain_obj.gameObject, iTween.Hash ("x", 6.5f, "easetype", iTween.EaseType.linear, "time", 2f));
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
		outstanding.Play ();
		par_sound.Play ();
		Next_button.gameObject.SetActive (true);
		// The button keeps scaling back and forth between its current scale and 0.6 until the
		// scene changes.
		iTween.ScaleTo (Next_button.gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}

	IEnumerator Next_level()
	{
		click_sound.Play ();
		hit_4.Play ();
		// The 0.5 s wait lets the click sound and hit_4 play before the scene is replaced.
		yield return new WaitForSeconds (0.5f);
		// Stores 6 in LoadingScene.SceneNumber before loading the scene named LoadingScene.
		LoadingScene.SceneNumber = 6;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("LoadingScene");
	}


}
