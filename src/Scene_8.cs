/*
 * Fills three flour sacks one at a time on a conveyor. A single conveyor tween is created in Start
 * and paused; each call to move_conveyer resumes it for 2.3 s and pauses it again. Each press of
 * the machine wheel fills sack_flour[count]. The shared count then picks the next sack to attach
 * to the belt, and after the third sack the next-level button appears.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Scene_8 : MonoBehaviour {

	public GameObject lines, machine_wheel,Next_button, Indicator_1, call_out;

	public ParticleSystem flour_par, hit_1, hit_2;

	public AudioSource great, click_sound, powder_sound, conveyer_sound, par_sound;

	/// <summary>
	/// count holds how many sacks are filled; it indexes sack and sack_flour, so it stays in 0-2
	/// while filling and ends at 3.
	/// </summary>
	int count;

	public GameObject[] sack = new GameObject[3];
	public GameObject[] sack_flour = new GameObject[3];
	public GameObject[] bolts = new GameObject[20];

	// Use this for initialization
	IEnumerator Start ()
	{
		DorbeVan.ShowAddBanner (DorbeVan.TeldetixAdPostion.ManualPostion);
		StartCoroutine (call_out_fun ());

		iTween.MoveTo (Indicator_1.gameObject, iTween.Hash ("x", -0.79f, "y", 1.36f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong,"time",0.5f));

		// One 15 s tween towards x 35 serves all three belt moves; each move uses 2.3 s of it,
		// about 6.9 s in total.
		iTween.MoveTo (lines.gameObject, iTween.Hash ("x", 35f, "easetype", iTween.EaseType.linear, "time", 15f));
		iTween.Pause (lines.gameObject);

		for (int i = 0; i < 20; i++) 
		{
			iTween.RotateBy (bolts [i].gameObject, iTween.Hash ("z", -10f,"speed",400f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
			iTween.Pause (bolts [i].gameObject);
		}
		// A sack parented to lines travels with the belt; filled sacks stay parented, so they keep
		// moving along on later runs.
		sack [0].gameObject.transform.parent = lines.gameObject.transform;
		StartCoroutine (move_conveyer ());
		yield return new WaitForSeconds (2.3f);
		// The 2.3 s wait matches move_conveyer, so the wheel is enabled only once the belt has
		// stopped.
		machine_wheel.gameObject.GetComponent<tk2dButton> ().enabled = true;
		Indicator_1.SetActive (true);
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			Application.LoadLevel (1);
		}
	}

	IEnumerator call_out_fun()
	{	
		iTween.MoveTo (call_out.gameObject, iTween.Hash ("y", 1f, "easetype", iTween.EaseType.spring));
		yield return new WaitForSeconds (2f);
		iTween.MoveTo (call_out.gameObject, iTween.Hash ("y", 4f, "easetype", iTween.EaseType.spring));
	}

	IEnumerator machine_wheel_fun()
	{
		click_sound.Play ();
		hit_1.Play ();
		machine_wheel.gameObject.GetComponent<tk2dButton> ().enabled = false;
		Indicator_1.SetActive (false);

		iTween.RotateBy (machine_wheel.gameObject, iTween.Hash ("z", -10f,"speed",500f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
		yield return new WaitForSeconds (0.5f);
		// iTween.Stop ends every tween on the wheel, so the looped spin lasts only 0.5 s.
		iTween.Stop (machine_wheel.gameObject);
		flour_par.Play ();
		powder_sound.Play ();
		iTween.ScaleTo (sack_flour[count].gameObject, iTween.Hash ("y", 1f,"easetype", iTween.EaseType.linear, "time", 3f));
		yield return new WaitForSeconds (3f);
		flour_par.Stop ();
		powder_sound.Stop ();
		yield return new WaitForSeconds (0.5f);
		// Example: after the first fill count becomes 1, so sack[1] is attached and the belt
		// moves; after the third fill count is 3 and the finish runs.
		count++;
		if (count < 3) 
		{
			sack [count].gameObject.transform.parent = lines.gameObject.transform;
			StartCoroutine (move_conveyer ());
			// This waits 2.5 s, longer than the 2.3 s belt move, so the wheel returns after the
			// belt stops.
			yield return new WaitForSeconds (2.5f);
			machine_wheel.gameObject.GetComponent<tk2dButton> ().enabled = true;
			Indicator_1.SetActive (true);
		} 
		else if(count == 3)
		{
			appear_next_level_button ();
		}
	}

	IEnumerator move_conveyer()
	{
		conveyer_sound.Play ();
		iTween.Resume (lines.gameObject);
		for (int i = 0; i < 20; i++) 
		{
			iTween.Resume (bolts [i].gameObject);
		}
		yield return new WaitForSeconds (2.3f);
		conveyer_sound.Stop ();
		iTween.Pause (lines.gameObject);
		for (int i = 0; i < 20; i++) 
		{
			iTween.Pause (bolts [i].gameObject);
		}
	}

	void appear_next_level_button()
	{
		for (int i = 1; i <= 8; i++) 
		{
			// Passes the names c_1 to c_8 to SolbeRel.play_particle.
			solberel_namespace.SolbeRel.play_particle ("c_" + i);
		}
		great.Play ();
		par_sound.Play ();
		Next_button.gameObject.SetActive (true);
		iTween.ScaleTo (Next_button.gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}

	IEnumerator Next_level()
	{
		click_sound.Play ();
		hit_2.Play ();
		yield return new WaitForSeconds (0.5f);
		// After the 0.5 s wait for the click feedback, stores 8 in LoadingScene.SceneNumber and
		// loads the scene named LoadingScene.
		LoadingScene.SceneNumber = 8;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("LoadingScene");
	} 
}
