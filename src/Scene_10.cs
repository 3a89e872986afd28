/*
 * Runs the conveyor level. Three sacks arrive one at a time on a conveyor (lines), and each drag
 * carries the current sack past the "new_pos" object to its slot on the trolley. count indexes the
 * current sack and is shared by Start and on_drag_fun. The belt is one long iTween move that
 * move_conveyer resumes and pauses in 2-second bursts. After the third sack the trolley drives off
 * and the Next button appears.
 */
using UnityEngine;
using System.Collections;
using solberel_namespace;
using UnityEngine.SceneManagement;

public class Scene_10 : MonoBehaviour {
	public GameObject lines,trolly,Next_button;
	public AudioSource amazing,drag,click_sound,par_sound,conveyer;
	public GameObject[] bolts = new GameObject[8];
	public GameObject[] sack = new GameObject[3];
	public GameObject[] pos = new GameObject[3];
	public GameObject Indicator_1,call_out;
	int count;

	// Use this for initialization
	IEnumerator Start () {
		DorbeVan.ShowAddBanner (DorbeVan.TeldetixAdPostion.Top );
		StartCoroutine (call_out_fun ());
		iTween.MoveTo(Indicator_1.gameObject, iTween.Hash("x", 1.68f,"y", -0.27f ,"easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong ,"time",1f));
		// This is a single 10-second move to x=14 that stays paused. Each move_conveyer call
		// advances it 2 seconds, so three sacks use 6 of the 10 seconds.
		iTween.MoveTo(lines.gameObject, iTween.Hash("x", 14f  , "easetype", iTween.EaseType.linear , "time",10f));
		iTween.Pause (lines.gameObject);
		for (int i = 0; i < 8; i++) 
		{
			// The bolts spin on an endless loop but stay paused, so they turn only while the belt
			// moves.
			iTween.RotateBy(bolts[i].gameObject, iTween.Hash("z", -10f , "speed",400f , "easetype", iTween.EaseType.linear , "looptype", iTween.LoopType.loop ));
			iTween.Pause (bolts[i].gameObject);
                
		}

		// Parenting the sack to the belt makes it ride along with the belt's tween.
		sack [0].gameObject.transform.parent = lines.gameObject.transform;
		StartCoroutine (move_conveyer ());

		yield return new WaitForSeconds (2);
		// The collider is enabled after 2 seconds, which matches how long move_conveyer runs.
		sack [0].gameObject.GetComponent<BoxCollider> ().enabled = true;
		Indicator_1.SetActive (true);
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape) ) {
			// Escape loads build index 1 through the older Application.LoadLevel API.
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
		Indicator_1.SetActive (false);
		drag.Play ();
		// Looks up "new_pos" by name on every call; without such an object, .gameObject throws.
		iTween.MoveTo(sack[count].gameObject, iTween.Hash("position",GameObject.Find("new_pos").gameObject.transform.position, "time", 0.5f));
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo(sack[count].gameObject, iTween.Hash("position",pos[count].gameObject.transform.position, "time", 1.0f));
		yield return new WaitForSeconds (1f);
		// Reparenting to the trolley makes the sack leave with the trolley's tween at the end.
		sack [count].gameObject.transform.parent = trolly.gameObject.transform;

		// count goes 0, 1, 2, 3. Once it reaches 3, no sack remains, and another call would index
		// sack[3] outside the array.
		count++;
		if (count < 3) 
		{
			sack [count].gameObject.transform.parent = lines.gameObject.transform;
			StartCoroutine (move_conveyer ());
			yield return new WaitForSeconds (2);
			sack [count].gameObject.GetComponent<BoxCollider> ().enabled = true;
			Indicator_1.SetActive (true);
		}
		else if(count == 3)
		{
			iTween.MoveTo(trolly.gameObject, iTween.Hash("x",7.15f  , "easetype", iTween.EaseType.linear , "time",2f));
			yield return new WaitForSeconds (2);
			appear_next_level_button ();
		}
	}
    
	IEnumerator move_conveyer()
	{
		conveyer.Play ();
		iTween.Resume (lines.gameObject);
		for (int i = 0; i < 8; i++) 
		{
		iTween.Resume (bolts[i].gameObject);
		}
		yield return new WaitForSeconds (2);
		conveyer.Stop ();
		iTween.Pause (lines.gameObject);
		for (int i = 0; i < 8; i++) 
		{
			iTween.Pause (bolts[i].gameObject);
		}
	}

	void appear_next_level_button()
	{
		amazing.Play ();
		for (int i = 1; i <= 8; i++) 
		{
			
			// Passes the names c_1 through c_8, one per call.
			SolbeRel.play_particle("c_"+i);
		}

		par_sound.Play ();
		Next_button.gameObject.SetActive (true);
		iTween.ScaleTo(Next_button.gameObject, iTween.Hash("x", 0.6f,"y", 0.6f ,"easetype", iTween.EaseType.linear,"time", 0.5f, "looptype", iTween.LoopType.pingPong ));

	}
	IEnumerator Next_level()
	{
		click_sound.Play ();
		yield return new WaitForSeconds (0.5f);
		// LoadingScene maps 10 to Scene_11.
		LoadingScene.SceneNumber = 10;
		SceneManager.LoadScene("LoadingScene");
	}
}
