/*
 * Runs the truck level. The player drags three sacks onto the truck; each drag tweens sack[count]
 * to pos[count] and parents it to the truck. After the third sack, main slides over and the
 * steering control appears. Holding it (pointer_down and pointer_up) resumes and pauses the tyres
 * and the background scroll, so the 8-second background tween moves only while it is held. When
 * that tween completes, oncomplete_fun stops everything, the truck drives off and the Next button
 * appears. Next_level sets SceneNumber to 0, which returns to Scene_1.
 */
using UnityEngine;
using System.Collections;
using solberel_namespace;
using UnityEngine.SceneManagement;

public class Scene_11 : MonoBehaviour {
	public GameObject truck,tyre_1,tyre_2,tyre_3,back,main,stearing,Next_button,indicator;
	public GameObject[] sack = new GameObject[3];
	public GameObject[] pos = new GameObject[3];
	public ParticleSystem smoke;
	public AudioSource great,click,truck_sound,par_sound,drag;
	public  ParticleSystem hit_1,hit_2;
	public GameObject call_out;
	int count;


	// Use this for initialization
	void Start () {
		DorbeVan.ShowAddBanner (DorbeVan.TeldetixAdPostion.Top);
		StartCoroutine (call_out_fun ());
		iTween.MoveTo(indicator.gameObject, iTween.Hash("x", 1.97f,"y", -0.25f ,"easetype", iTween.EaseType.linear,"time", 0.5f, "looptype", iTween.LoopType.pingPong ));
		// The tyres spin on an endless loop but are paused at once, so they turn only while the
		// steering is held.
		iTween.RotateBy(tyre_1.gameObject, iTween.Hash("z", -10.0f, "easetype", iTween.EaseType.linear, "speed", 700f, "looptype", iTween.LoopType.loop));
		iTween.RotateBy(tyre_2.gameObject, iTween.Hash("z", -10.0f, "easetype", iTween.EaseType.linear, "speed", 700f, "looptype", iTween.LoopType.loop));
		iTween.RotateBy(tyre_3.gameObject, iTween.Hash("z", -10.0f, "easetype", iTween.EaseType.linear, "speed", 700f, "looptype", iTween.LoopType.loop));
		iTween.Pause (tyre_1.gameObject);
		iTween.Pause (tyre_2.gameObject);
		iTween.Pause (tyre_3.gameObject);
		// The background needs 8 seconds of total hold time. When it finishes, iTween calls
		// oncomplete_fun on this GameObject.
		iTween.MoveTo (back.gameObject, iTween.Hash ("x",-38f, "easetype",iTween.EaseType.linear, "time", 8.0f ,"oncomplete","oncomplete_fun","oncompletetarget", this.gameObject));
		iTween.Pause (back.gameObject);
		indicator.SetActive (true);
	}
		
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape) ) {
			Application.LoadLevel(1);
		}
	}

	IEnumerator call_out_fun()
	{
		iTween.MoveTo(call_out.gameObject, iTween.Hash("y",1.0f, "easetype", iTween.EaseType.spring ));
		yield return new WaitForSeconds (2);
		iTween.MoveTo(call_out.gameObject, iTween.Hash("y",4.0f, "easetype", iTween.EaseType.spring ));
	}

	public IEnumerator on_drag_fun()
	{
		drag.Play ();
		iTween.MoveTo(sack[count].gameObject, iTween.Hash("position",pos[count].gameObject.transform.position, "easetype", iTween.EaseType.linear,"time", 1.0f));
		yield return new WaitForSeconds (1f);

		// Parenting makes the truck's tween at the end carry the loaded sacks.
		sack [count].gameObject.transform.parent = truck.gameObject.transform;

		count++;
		if (count < 3) 
		{
			// The next sack becomes draggable only after the previous one has landed, one second
			// later.
			sack [count].gameObject.GetComponent<BoxCollider> ().enabled = true;
			indicator.SetActive (true);
		}
		else if(count == 3)
		{
			indicator.SetActive (false);
			iTween.MoveTo(main.gameObject, iTween.Hash("x", -5.0f, "easetype", iTween.EaseType.linear,"time", 2.0f));
			yield return new WaitForSeconds (2f);
			// The steering appears only after main's 2-second slide.
			stearing.SetActive (true);
		}
	}

	public void pointer_down()
	{
		truck_sound.Play ();
		click.Play ();
		hit_1.Play ();
		smoke.Play ();
		// The Animator moves the steering only while it is held. pointer_up disables it and turns
		// the steering back to z=0 over 0.1 seconds.
		stearing.gameObject.GetComponent<Animator> ().enabled = true;
		iTween.Resume (tyre_1.gameObject);
		iTween.Resume (tyre_2.gameObject);
		iTween.Resume (tyre_3.gameObject);
		iTween.Resume (back.gameObject);
	}

	public void pointer_up()
	{
		truck_sound.Stop ();
		smoke.Stop ();
		stearing.gameObject.GetComponent<Animator> ().enabled = false;
		iTween.RotateTo(stearing.gameObject, iTween.Hash("z", 0f, "easetype", iTween.EaseType.linear , "time", 0.1f));
		iTween.Pause (tyre_1.gameObject);
		iTween.Pause (tyre_2.gameObject);
		iTween.Pause (tyre_3.gameObject);
		// Pausing back freezes the remaining travel; for example, holding for 3 seconds and then
		// releasing leaves 5 seconds to go.
		iTween.Pause (back.gameObject);
	}
		
	void oncomplete_fun()
	{
		// The background has arrived. Stop the held-input effects and hide the steering so it
		// can't be pressed again.
		smoke.Stop ();
		truck_sound.Stop ();
		stearing.SetActive (false);
		iTween.Pause (tyre_1.gameObject);
		iTween.Pause (tyre_2.gameObject);
		iTween.Pause (tyre_3.gameObject);
		iTween.Pause (back.gameObject);
		StartCoroutine (appear_next_level_button());
	}

	IEnumerator appear_next_level_button()
	{
		for (int i = 1; i <= 8; i++) 
		{

			SolbeRel.play_particle("c_"+i);
		}
		par_sound.Play ();
		great.Play ();
		truck_sound.Play ();
		// The truck drives for 3 seconds, and the tyres and the background are paused again after
		// the same 3-second wait.
		iTween.MoveTo(truck.gameObject, iTween.Hash("x", 10f, "easetype", iTween.EaseType.linear,"time", 3.0f));
		iTween.Resume (tyre_1.gameObject);
		iTween.Resume (tyre_2.gameObject);
		iTween.Resume (tyre_3.gameObject);
		iTween.Resume (back.gameObject);
		yield return new WaitForSeconds (3f);
		truck_sound.Stop ();
		iTween.Pause (tyre_1.gameObject);
		iTween.Pause (tyre_2.gameObject);
		iTween.Pause (tyre_3.gameObject);
		iTween.Pause (back.gameObject);
		Next_button.gameObject.SetActive (true);
		iTween.ScaleTo(Next_button.gameObject, iTween.Hash("x", 0.6f,"y", 0.6f ,"easetype", iTween.EaseType.linear,"time", 0.5f, "looptype", iTween.LoopType.pingPong ));
	}

	IEnumerator Next_level()
	{
		click.Play ();
		hit_2.Play ();
		yield return new WaitForSeconds (0.5f);
		// Shows an ad, then loads LoadingScene with 0, which goes to Scene_1.
		DorbeVan.ShowUnityAd ();
		LoadingScene.SceneNumber = 0;
		SceneManager.LoadScene("LoadingScene");
	}
}
