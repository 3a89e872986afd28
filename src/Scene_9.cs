/*
 * Sews three sacks in turn. The conveyor brings a sack in, and a handle press runs the needle
 * while the belt creeps forward. A shared count decides whether to attach the next sack or, after
 * the third, run a longer conveyor move and show the next-level button. Unlike the previous scene,
 * every belt move starts a new MoveTo on lines and later pauses it, rather than resuming one
 * stored tween.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Scene_9 : MonoBehaviour {

	public GameObject needle, lines, handle_1, handle_2, cotton, Indicator_1, Next_button, call_out;
	public ParticleSystem hit_1,hit_2;
	public AudioSource amazing, click_sound, conveyer, par_sound, sewing_machine;	
	/// <summary>
	/// count holds how many sacks are sewn and indexes sack; the finish branch runs when it reaches
	/// 3.
	/// </summary>
	int count;

	public GameObject[] sack = new GameObject[3];
	public GameObject[] bolts = new GameObject[20];

	// Use this for initialization
	IEnumerator Start ()
	{
		DorbeVan.ShowAddBanner (DorbeVan.TeldetixAdPostion.ManualPostion);
		StartCoroutine (call_out_fun ());
		iTween.MoveTo (Indicator_1.gameObject, iTween.Hash ("x", -3f, "y", 1.41f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong,"time",0.5f));

		// Only the parented sack moves with lines; the others wait until count reaches their
		// index.
		sack [0].gameObject.transform.parent = lines.gameObject.transform;
		for (int i = 0; i < 20; i++) 
		{
			iTween.RotateBy (bolts [i].gameObject, iTween.Hash ("z", -10f,"speed",400f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
			iTween.Pause (bolts [i].gameObject);
		}
		StartCoroutine (move_conveyer ());
		// The 2 s wait matches move_conveyer, so handle_1 is enabled only once the belt has
		// paused.
		yield return new WaitForSeconds (2f);
		handle_1.gameObject.GetComponent<tk2dButton> ().enabled = true;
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

	IEnumerator handle_1_but_fun()
	{
		click_sound.Play ();
		hit_1.Play ();
		handle_1.gameObject.GetComponent<tk2dButton> ().enabled = false;
		Indicator_1.SetActive (false);
		handle_1.SetActive (false);
		handle_2.SetActive (true);
		sewing_machine.Play ();
		needle.gameObject.GetComponent<Animator> ().enabled = true;
		cotton.gameObject.GetComponent<Animator> ().enabled = true;
		// At speed 0.5 for 5.5 s the belt creeps about 2.75 units while the needle and cotton
		// animate, unless it reaches x 35 first.
		iTween.MoveTo (lines.gameObject, iTween.Hash ("x", 35f, "easetype", iTween.EaseType.linear, "speed", 0.5f));
		yield return new WaitForSeconds (5.5f);
		iTween.Pause (lines.gameObject);
		handle_1.SetActive (true);
		handle_2.SetActive (false);
		sewing_machine.Stop ();
		needle.gameObject.GetComponent<Animator> ().enabled = false;
		cotton.gameObject.GetComponent<Animator> ().enabled = false;
		// Stop removes the paused sewing tween, so the next belt move starts from a fresh MoveTo.
		iTween.Stop (lines.gameObject);
		count++;
		if (count < 3) 
		{
			sack [count].gameObject.transform.parent = lines.gameObject.transform;
			StartCoroutine (move_conveyer ());
			yield return new WaitForSeconds (2f);
			handle_1.gameObject.GetComponent<tk2dButton> ().enabled = true;
			Indicator_1.SetActive (true);
		} else if (count == 3) 
		{
			// After the third sack, a 4 s belt move carries the sacks away; the 4 s wait keeps the
			// button hidden until it ends.
			StartCoroutine (move_conveyer_2 ());
			yield return new WaitForSeconds (4f);
			appear_next_level_button ();
		}
	}

	IEnumerator move_conveyer()
	{
		conveyer.Play ();
		// At speed 2 for 2 s the belt moves about 4 units per call before it is paused.
		iTween.MoveTo (lines.gameObject, iTween.Hash ("x", 35f, "easetype", iTween.EaseType.linear, "speed", 2f));
		for (int i = 0; i < 20; i++) 
		{
			iTween.Resume (bolts [i].gameObject);
		}
		yield return new WaitForSeconds (2f);
		conveyer.Stop ();
		iTween.Pause (lines.gameObject);
		for (int i = 0; i < 20; i++) 
		{
			iTween.Pause (bolts [i].gameObject);
		}
	}

	IEnumerator move_conveyer_2()
	{
		conveyer.Play ();
		// Same as move_conveyer but runs for 4 s, about 8 units at speed 2.
		iTween.MoveTo (lines.gameObject, iTween.Hash ("x", 35f, "easetype", iTween.EaseType.linear, "speed", 2f));
		for (int i = 0; i < 20; i++) 
		{
			iTween.Resume (bolts [i].gameObject);
		}
		yield return new WaitForSeconds (4f);
		conveyer.Stop ();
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
		par_sound.Play ();
		Next_button.gameObject.SetActive (true);
		iTween.ScaleTo (Next_button.gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f,"easetype",iTween.EaseType.linear,"time",0.5f, "looptype", iTween.LoopType.pingPong));
	}

	IEnumerator Next_level()
	{
		click_sound.Play ();
		hit_2.Play ();
		yield return new WaitForSeconds (0.5f);
		// After the 0.5 s wait for the click feedback, stores 9 in LoadingScene.SceneNumber and
		// loads the scene named LoadingScene.
		LoadingScene.SceneNumber = 9;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("LoadingScene");
	} 
}
