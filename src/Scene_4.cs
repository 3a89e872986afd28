/*
 * Runs a fixed wheat-processing sequence, with a bouncing indicator marking each step. First three
 * bundles are dragged in one at a time, then the off button starts the machine, the on button
 * stops it, and the wheel button rolls the output away. Each handler ends by enabling the collider
 * or tk2dButton of the next step, so which components are switched on sets the order. count and
 * x_axis are shared between drags and pick the next bundle and where it lands. Finishing the roll
 * shows the next button, and Next_level passes scene number 4 to LoadingScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using solberel_namespace;

public class Scene_4 : MonoBehaviour {

	/// <summary>
	/// Bundles are dragged in index order; count indexes this array, so it needs three entries.
	/// </summary>
	public GameObject[] wheat_bundles= new GameObject[3];
	public GameObject[] wheat_2 = new GameObject[5];
	/// <summary>
	/// Revealed one at a time while the machine runs; the loop reads all 17 slots.
	/// </summary>
	public GameObject[] wheat_3 = new GameObject[17];
	public GameObject wheat_3_obj;
	public GameObject[] wheels = new GameObject[3];
	public GameObject funnel;
	public GameObject off_but;
	public GameObject on_but;
	public GameObject wheel;
	public GameObject red_ball;
	public GameObject Next_button;
	public GameObject Indicator_1, Indicator_2, Indicator_3;
	public AudioSource great_job;
	public AudioSource machine_sound;
	public AudioSource click_sound,drag_sound,roller_sound,par_sound;
	public ParticleSystem hit_1,hit_2,hit_3;
	public GameObject call_out;
	/// <summary>
	/// Number of bundles already placed, from 0 up to 3.
	/// </summary>
	int count;
	/// <summary>
	/// Landing x for the next bundle; it starts at the x of wheat_bundle_copy and grows by 0.3
	/// after each drop.
	/// </summary>
	float x_axis;
	// Use this for initialization
	void Start () {
		DorbeVan.ShowAddBanner (DorbeVan.TeldetixAdPostion.BopMedium);

		StartCoroutine (call_out_fun ());

		// All three indicators bounce from the start, but only Indicator_1 is shown, because the
		// other two belong to later steps.
		iTween.MoveTo (Indicator_1.gameObject, iTween.Hash ("x", -.63f,"y",.47f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,"time",1f));
		iTween.MoveTo (Indicator_2.gameObject, iTween.Hash ("x",1.69f,"y",.16f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,"time",.5f));
		iTween.MoveTo (Indicator_3.gameObject, iTween.Hash ("x",4.41f,"y",-1.2f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,"time",.5f));
		Indicator_1.SetActive (true);
		iTween.RotateBy (wheels [0].gameObject, iTween.Hash ("z", -10f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
		iTween.RotateBy (wheels [1].gameObject, iTween.Hash ("z", -10f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
		iTween.RotateBy (wheels [2].gameObject, iTween.Hash ("z", -10f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
		// The wheels loop forever but stay paused until the machine is started.
		iTween.Pause (wheels [0].gameObject);
		iTween.Pause (wheels [1].gameObject);
		iTween.Pause (wheels [2].gameObject);
		x_axis = GameObject.Find ("wheat_bundle_copy").gameObject.transform.position.x;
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
	/// Each call animates wheat_bundles[count] through three awaited legs lasting 0.2, 0.5 and 1 s.
	/// The bundle goes to new_pos, then to wheat_bundle_copy while tilting to -56 degrees, then
	/// shrinks to 0.6 while dropping to y=-1.6.
	/// </summary>
	public IEnumerator on_drag_fun ()
	{
		drag_sound.Play ();
		iTween.MoveTo (wheat_bundles[count].gameObject,iTween.Hash("position",GameObject.Find("new_pos").gameObject.transform.position,"time",.2f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (.2f);
		wheat_bundles [count].gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 4;
		iTween.MoveTo (wheat_bundles[count].gameObject,iTween.Hash("position",GameObject.Find("wheat_bundle_copy").gameObject.transform.position,"time",.5f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo (wheat_bundles[count].gameObject,iTween.Hash("z",-56f,"time",.5f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (.5f);
		iTween.ScaleTo(wheat_bundles[count].gameObject,iTween.Hash("x",.6f,"y",.6f,"time",.5f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo (wheat_bundles[count].gameObject,iTween.Hash("y",-1.6f,"time",1f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (1f);
		// This last slide is not awaited, so count moves on straight away. For example, if
		// wheat_bundle_copy is at x=2.0, the bundles land at 2.0, 2.3 and 2.6.
		iTween.MoveTo (wheat_bundles[count].gameObject,iTween.Hash("x",x_axis,"time",1f,"easetype",iTween.EaseType.linear));

		x_axis = x_axis + .3f;
		count = count + 1;
		// Only the next bundle's collider is turned on, which keeps the drags in order; after the
		// third bundle, control passes to the off button.
		if (count < 3) {
			wheat_bundles [count].gameObject.GetComponent<BoxCollider> ().enabled = true;
		} else if (count == 3) {
			Indicator_1.SetActive (false);
			Indicator_2.SetActive (true);
			off_but.gameObject.GetComponent<tk2dButton> ().enabled = true;
		}
	}

	/// <summary>
	/// Timeline from the tap: 1 s of shaking, then the three bundles vanish 1 s apart (3 s), a 0.5
	/// s pause, and the 17 wheat_3 pieces appear 0.3 s apart (5.1 s). on_but therefore unlocks
	/// about 9.6 s in, after red_ball's 8 s move.
	/// </summary>
	IEnumerator machine_off_but_fun ()
	{
		click_sound.Play ();
		hit_1.Play ();
		machine_sound.Play ();

		Indicator_2.SetActive (false);
		GameObject.Find ("light_bg").gameObject.GetComponent<Animator> ().enabled = true;
		GameObject.Find ("light_bg (1)").gameObject.GetComponent<Animator> ().enabled = true;
		off_but.gameObject.GetComponent<tk2dButton> ().enabled = false;
		off_but.SetActive (false);
		on_but.SetActive (true);
		iTween.Resume (wheels[0].gameObject);
		iTween.Resume (wheels[1].gameObject);
		iTween.Resume (wheels[2].gameObject);
		// islocal makes the target y relative to red_ball's parent.
		iTween.MoveTo (red_ball.gameObject, iTween.Hash ("y", .38f,"islocal",true,"easetype",iTween.EaseType.linear,"time",8f));
		for (int i = 0; i <3; i++)
			iTween.ShakeRotation (wheat_bundles [i].gameObject, iTween.Hash ("z", 5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
		yield return new WaitForSeconds (1f);

		// sub_fun runs alongside this routine. Its 2.5 + 0.5 + 5 = 8 s ends before the 8.6 s this
		// routine has left.
		StartCoroutine (sub_fun ());
		for (int i = 0; i < 3; i++) {
			wheat_bundles [i].gameObject.SetActive (false);
			yield return new WaitForSeconds (1f);
		}
		yield return new WaitForSeconds (.5f);
		for (int i = 0; i < 17; i++) {
			wheat_3 [i].gameObject.SetActive (true);
			yield return new WaitForSeconds (.3f);
		}
		on_but.gameObject.GetComponent<tk2dButton> ().enabled = true;
		Indicator_2.SetActive (true);
	}

	IEnumerator sub_fun ()
	{
		for (int i = 0; i < 5; i++) {
			// Each wheat_2 piece starts shaking before it is shown, so it appears already moving.
			iTween.ShakeRotation (wheat_2 [i].gameObject, iTween.Hash ("z", 5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));

			wheat_2 [i].gameObject.SetActive (true);
			yield return new WaitForSeconds (.5f);
		}
		yield return new WaitForSeconds (.5f);
		for (int i = 0; i < 5; i++) {
			wheat_2 [i].gameObject.SetActive (false);
			yield return new WaitForSeconds (1f);
		}
	}

	/// <summary>
	/// Stops the machine and passes control to the wheel button. The wheels are paused rather than
	/// stopped, so their looping spin tweens stay attached.
	/// </summary>
	void machine_on_but_fun ()
	{
		great_job.Play ();
		click_sound.Play ();
		hit_1.Play ();
		machine_sound.Stop ();
		Indicator_2.SetActive (false);
		GameObject.Find ("light_bg").gameObject.GetComponent<Animator> ().enabled = false;
		GameObject.Find ("light_bg (1)").gameObject.GetComponent<Animator> ().enabled = false;
		on_but.gameObject.GetComponent<tk2dButton> ().enabled = false;
		on_but.SetActive (false);
		off_but.SetActive (true);
		iTween.Pause (wheels[0]);
		iTween.Pause (wheels [1]);
		iTween.Pause (wheels [2]);
		wheel.gameObject.GetComponent<tk2dButton> ().enabled = true;
		Indicator_3.SetActive (true);
	}

	IEnumerator wheel_but_fun ()
	{
		click_sound.Play ();
		hit_2.Play ();
		roller_sound.Play ();
		Indicator_3.SetActive (false);
		wheel.gameObject.GetComponent<tk2dButton> ().enabled = false;
		// The wheel spins for 0.5 s and then stops. After that, wheat_3_obj slides to x=7.5, and
		// the 3 s wait matches that slide.
		iTween.RotateBy (wheel.gameObject, iTween.Hash ("z", -10f, "speed", 700f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
		yield return new WaitForSeconds (.5f);
		iTween.Stop (wheel.gameObject);
		iTween.MoveTo (wheat_3_obj.gameObject,iTween.Hash("x",7.5f,"easetype",iTween.EaseType.linear,"time",3f));
		yield return new WaitForSeconds (3f);
		roller_sound.Stop ();
		appear_next_level_button ();
	}

	void appear_next_level_button ()
	{
		for (int i = 1; i <= 8; i++)
			SolbeRel.play_particle ("c_" + i);		
		par_sound.Play ();
		great_job.Play ();
		Next_button.gameObject.SetActive (true);
		iTween.ScaleTo (Next_button.gameObject, iTween.Hash ("x", .6f, "y", .6f, "easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
	}

	IEnumerator Next_level ()
	{
		click_sound.Play ();
		hit_3.Play ();
		yield return new WaitForSeconds (.5f);
		// Static, so the value is still there after LoadingScene loads.
		LoadingScene.SceneNumber = 4;
		SceneManager.LoadScene ("LoadingScene");
	}
}
