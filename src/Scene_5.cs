/*
 * Runs a grinding scene driven by taps. The two handles can be used in either order, then the off
 * button unlocks, then tap_1. Each handle routine spins its handle, drops ten grains and adds 1 to
 * wheel_count; only the routine that brings it to 2 unlocks off_but, so both handles must finish
 * first. off_but_fun moves seven grain pairs to their matching pos_1 and pos_2 targets and unlocks
 * tap_1. tap_1's routine slides both grain sets away and shows the next button, and Next_level
 * passes scene number 5 to LoadingScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using solberel_namespace;

public class Scene_5 : MonoBehaviour {

	public GameObject[] grains_1 = new GameObject[10];
	public GameObject[] grains_2 = new GameObject[10];
	public GameObject[] grains_3 = new GameObject[7];
	public GameObject[] grains_4 = new GameObject[7];
	/// <summary>
	/// Targets for grains_3 and grains_4 at the same index; off_but_fun reads seven of each.
	/// </summary>
	public GameObject[] pos_1 = new GameObject[7];
	public GameObject[] pos_2 = new GameObject[7];
	public GameObject handle_1, handle_2,grain_set_3,grain_set_4;
	public GameObject on_but, off_but;
	public GameObject tap_1, tap_2;
	public GameObject Next_button;
	public AudioSource very_good;
	public AudioSource drag_sound,click_sound,par_sound,roller_sound;
	public ParticleSystem hit_1,hit_2,hit_3,hit_4,hit_5;
	public GameObject Indicator_1, Indicator_2, Indicator_3,Indicator_4;
	public GameObject call_out;
	/// <summary>
	/// Number of handles that have finished dropping grains; reaching 2 unlocks off_but.
	/// </summary>
	int wheel_count=0;
	// Use this for initialization
	void Start () {
		DorbeVan.ShowAddBanner (DorbeVan.TeldetixAdPostion.BopTop);

		StartCoroutine (call_out_fun ());

		iTween.MoveTo (Indicator_1.gameObject, iTween.Hash ("x", -.4f,"y",1.38f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,"time",.5f));
		iTween.MoveTo (Indicator_2.gameObject, iTween.Hash ("x",1.87f,"y",1.38f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,"time",.5f));
		iTween.MoveTo (Indicator_3.gameObject, iTween.Hash ("x",.61f,"y",.3f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,"time",.5f));
		iTween.MoveTo (Indicator_4.gameObject, iTween.Hash ("x",3.25f,"y",-2.34f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,"time",.5f));
		// Both handle indicators appear together because the handles can be used in either order.
		Indicator_1.SetActive (true);
		Indicator_2.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape))
			Application.LoadLevel (1);
	}

	IEnumerator call_out_fun ()
	{
		iTween.MoveTo (call_out.gameObject, iTween.Hash ("y", 1f, "easetype", iTween.EaseType.spring));
		yield return new WaitForSeconds (2f);
		iTween.MoveTo (call_out.gameObject, iTween.Hash ("y", 4f, "easetype", iTween.EaseType.spring));
	}

	/// <summary>
	/// Takes a 0.5 s spin plus ten grain drops 0.5 s apart, about 5.5 s before wheel_count rises.
	/// </summary>
	IEnumerator handle_1_but_fun ()
	{
		Indicator_1.SetActive (false);
		click_sound.Play ();
		hit_1.Play ();
		// The button is turned off first; wheel_count expects each handle to add 1 only once.
		handle_1.gameObject.GetComponent<tk2dButton> ().enabled = false;
		iTween.RotateBy (handle_1.gameObject, iTween.Hash ("z", -10f, "speed", 700f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
		yield return new WaitForSeconds (.5f);
		iTween.Stop (handle_1.gameObject);
		drag_sound.Play ();
		for (int i = 0; i < 10; i++) {
			iTween.MoveTo (grains_1 [i].gameObject, iTween.Hash ("y", -1f, "easetype", iTween.EaseType.linear, "time", .5f));
			yield return new WaitForSeconds (.5f);
		}
		drag_sound.Stop ();
		wheel_count = wheel_count + 1;
		// Checking for exactly 2 lets whichever handle finishes second unlock off_but. For
		// example, if handle_2 finishes first, the count becomes 1, and handle_1 then brings it to
		// 2.
		if (wheel_count == 2) {
			off_but.gameObject.GetComponent<tk2dButton> ().enabled = true;
			Indicator_3.SetActive (true);
		}
	}

	/// <summary>
	/// Same as handle_1_but_fun, but for the second handle and grains_2.
	/// </summary>
	IEnumerator handle_2_but_fun ()
	{
		Indicator_2.SetActive (false);
		click_sound.Play ();
		hit_2.Play ();
		handle_2.gameObject.GetComponent<tk2dButton> ().enabled = false;
		iTween.RotateBy (handle_2.gameObject, iTween.Hash ("z", -10f, "speed", 700f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
		yield return new WaitForSeconds (.5f);
		iTween.Stop (handle_2.gameObject);
		drag_sound.Play ();
		for (int i = 0; i < 10; i++) {
			iTween.MoveTo (grains_2 [i].gameObject, iTween.Hash ("y", -1f, "easetype", iTween.EaseType.linear, "time", .5f));
			yield return new WaitForSeconds (.5f);
		}
		drag_sound.Stop ();
		wheel_count = wheel_count + 1;
		if (wheel_count == 2) {
			off_but.gameObject.GetComponent<tk2dButton> ().enabled = true;
			Indicator_3.SetActive (true);
		}
	}

	IEnumerator off_but_fun ()
	{
		Indicator_3.SetActive (false);
		click_sound.Play ();
		hit_3.Play ();
		off_but.gameObject.GetComponent<tk2dButton> ().enabled = false;
		on_but.SetActive (true);
		off_but.SetActive (false);
		drag_sound.Play ();
		// The pairs start 0.5 s apart. Each grains_3 move takes 0.6 s, so it overlaps the next
		// pair by 0.1 s, while grains_4 finishes 0.1 s early; the last pair starts at 3.0 s.
		for (int i = 0; i < 7; i++) {
			iTween.MoveTo (grains_3 [i].gameObject, iTween.Hash ("position", pos_1 [i].gameObject.transform.position, "easetype", iTween.EaseType.linear, "time", .6f));
			iTween.MoveTo (grains_4 [i].gameObject, iTween.Hash ("position", pos_2 [i].gameObject.transform.position, "easetype", iTween.EaseType.linear, "time", .4f));
			yield return new WaitForSeconds (.5f);
		}
		drag_sound.Stop ();
		// The extra second lets the last grains_3 move, which ends at 3.6 s, finish before tap_1
		// unlocks.
		yield return new WaitForSeconds (1f);
		tap_1.gameObject.GetComponent<tk2dButton> ().enabled = true;
		Indicator_4.SetActive (true);
	}

	IEnumerator tap_1_fun ()
	{
		Indicator_4.SetActive (false);
		click_sound.Play ();
		hit_4.Play ();
		roller_sound.Play ();
		tap_1.gameObject.GetComponent<tk2dButton> ().enabled = false;
		// tap_1 is swapped for tap_2 so that it cannot be tapped again.
		tap_1.SetActive (false);
		tap_2.SetActive (true);
		iTween.MoveTo (grain_set_3.gameObject,iTween.Hash("x",10f,"easetype",iTween.EaseType.linear,"time",3f));
		iTween.MoveTo (grain_set_4.gameObject,iTween.Hash("x",10f,"easetype",iTween.EaseType.linear,"time",3f));
		// The wait matches the 3 s slide of both grain sets to x=10.
		yield return new WaitForSeconds (3f);
		roller_sound.Stop ();
		appear_next_level_button ();
	}

	void appear_next_level_button ()
	{
		for (int i = 1; i <=8; i++)
			SolbeRel.play_particle ("c_" + i);		
		par_sound.Play ();
		Next_button.gameObject.SetActive (true);
		iTween.ScaleTo (Next_button.gameObject, iTween.Hash ("x", .6f, "y", .6f, "easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
	}

	IEnumerator Next_level ()
	{
		click_sound.Play ();
		hit_5.Play ();
		// The half-second delay gives the click and particle time to play before the scene
		// changes; SceneNumber is static and survives the load.
		yield return new WaitForSeconds (.5f);
		LoadingScene.SceneNumber = 5;
		SceneManager.LoadScene ("LoadingScene");
	}
}
