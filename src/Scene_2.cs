/*
 * Runs a farm sequence in which pairs of vehicles cross the field while the player holds a button,
 * stage after stage. Each movement tween is created and paused at once. Pointer-down handlers
 * resume the tweens of the machine that active_machine selects, and pointer-up handlers pause
 * everything, so vehicles advance only while a press lasts. Tween completion callbacks chain the
 * legs: machine 1 approaches, then crosses rightward with the camera; machine 2 approaches and
 * crosses back; each stage's ep_ flag either replays the pass once or starts the next stage. The
 * stages are digging, rolling, seed dragging, watering with plant growth and insects, spraying,
 * then wheat growth and cutting, ending with a pulsing Next button; Update runs the alpha fades
 * for wet soil and wheat.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using solberel_namespace;

public class Scene_2: MonoBehaviour {

	/// <summary>
	/// Panned between x = 0 and x = 9.53 by paused tweens. The pointer-down handlers resume these
	/// only while the stage's crossing flag is set, so the view follows the long crossing legs and
	/// stays still during the short approaches.
	/// </summary>
	public GameObject camera;

	public GameObject d_t_stearing;
	public GameObject digging_truck_1;
	public GameObject digging_truck_2;

	/// <summary>
	/// Wheels of the digging pair: tyre_1 and tyre_2 turn with the first truck (z step -10) and
	/// tyre_3 and tyre_4 with the second (z step +10). Each runs an endless 400-speed RotateBy loop
	/// that is paused and resumed rather than restarted.
	/// </summary>
	public GameObject tyre_1,tyre_2,tyre_3,tyre_4;

	public GameObject roller_stearing;
	public GameObject roller_truck_1;
	public GameObject roller_truck_2;

	public GameObject r_tyre_1,r_tyre_2,r_tyre_3,r_tyre_4,r_tyre_5,r_tyre_6;
	public GameObject roller_1,roller_2;

	/// <summary>
	/// Reused scratch array. In turn it holds the seeds, rollder_mud, digging_mud, s_plant and
	/// insect tag lookups. During the wheat crossfade it holds the s_plant sprites being faded out.
	/// </summary>
	public GameObject[] objs;
	/// <summary>
	/// Wheat sprites found in wheat_grow; Update fades these in while the sprites in objs fade out.
	/// </summary>
	public GameObject[] objs_2;

	public GameObject seed_packet;
	public GameObject water_machine_1;
	public GameObject water_machine_2;

	public GameObject water_stearing;

	public GameObject w_tyre_1,w_tyre_2,w_tyre_3,w_tyre_4,w_tyre_5,w_tyre_6;

	public GameObject spray_machine_1;
	public GameObject spray_machine_2;

	public GameObject spray_stearing;

	public GameObject s_tyre_1,s_tyre_2,s_tyre_3,s_tyre_4,s_tyre_5,s_tyre_6;


	public GameObject wheat_cutter_1;
	public GameObject wheat_cutter_2;

	public GameObject wheat_stearing;

	public GameObject c_tyre_1,c_tyre_2,c_tyre_3,c_tyre_4,c_tyre_5,c_tyre_6;

	public GameObject wheel_1;
	public GameObject wheel_2;

	/// <summary>
	/// Declaring this field hides the inherited name property inside this class.
	/// GameObject.Find(name) in the wheat trigger coroutines therefore looks up whatever stalk name
	/// this field holds, not this object's own name.
	/// </summary>
	public string name;
	public GameObject Next_button;

	public ParticleSystem water_par;
	public ParticleSystem water_par_2;

	public ParticleSystem spray_par;
	public ParticleSystem spray_par_2;

	public ParticleSystem digging_smoke;
	public ParticleSystem digging_smoke_2;

	public ParticleSystem roller_smoke;
	public ParticleSystem roller_smoke_2;


	public ParticleSystem wheat_smoke;
	public ParticleSystem wheat_smoke_2;



	public ParticleSystem seed_par;



	public AudioSource drag_sound;
	public AudioSource click_sound;
	public AudioSource tractor_sound;
	public AudioSource sand_digging;
	public AudioSource wheat_cutting;
	public AudioSource par_sound;
	public AudioSource seed_sound;
	public AudioSource spray_sound;
	public AudioSource amazing;
	public AudioSource fantastic;

	public AudioSource water_sound;

	public ParticleSystem hit_1;

	public ParticleSystem hit_2;

	public ParticleSystem spiral;

	public GameObject Indicator_1;
	public GameObject Indicator_2;

	/// <summary>
	/// Slid in and back out once by call_out_fun when the scene starts.
	/// </summary>
	public GameObject call_out;

	/// <summary>
	/// Four groups of three wet-soil sprites faded in during watering: machine 1 drives wl_1 and
	/// wl_2, machine 2 drives wl_3 and wl_4.
	/// </summary>
	public GameObject[] wl_1=new GameObject[3];
	public GameObject[] wl_2=new GameObject[3];
	public GameObject[] wl_3=new GameObject[3];
	public GameObject[] wl_4=new GameObject[3];

	public GameObject[] w_pos=new GameObject[7];

	public GameObject next_but_virtual;

	/// <summary>
	/// Selects which of the pair answers its pointer-down handler: 1 for the machine crossing
	/// rightward, 2 for the one crossing back. The completion callbacks set it to 2 when machine 1
	/// ends its crossing and back to 1 when machine 2 ends its own.
	/// </summary>
	private int active_machine=1;

	/// <summary>
	/// True during a crossing leg, set by the half callbacks and cleared by the tractor callbacks.
	/// While it is true, pointer-down also resumes the camera pan. While it is false, during the
	/// approach legs, the camera stays put.
	/// </summary>
	private bool digging_ch;

	/// <summary>
	/// Same role as digging_ch, for the roller pair.
	/// </summary>
	private bool roller_ch;

	/// <summary>
	/// Same role as digging_ch, for the water pair.
	/// </summary>
	private bool water_ch;

	/// <summary>
	/// Same role as digging_ch, for the wheat cutters.
	/// </summary>
	private bool wheat_ch;

	/// <summary>
	/// Pass flags for digging, rolling and watering. While a flag is false, the end of a pass
	/// replays the stage and sets it true, so the next end closes the stage.
	/// </summary>
	private bool ep_1=false;
	private bool ep_2=false;
	private bool ep_3=false;

	/// <summary>
	/// Counts seed_drag_fun calls. The first packet leg ends at 80 and the second at 60, and the
	/// count is zeroed after each.
	/// </summary>
	private int seed_num;
	/// <summary>
	/// False for the first seeding leg, over the left field; true for the second leg, after the
	/// camera has panned right.
	/// </summary>
	private bool seed_ch;

	/// <summary>
	/// Same role as digging_ch, for the spray pair.
	/// </summary>
	private bool sp_ch;
	/// <summary>
	/// Pass flags for spraying (ep_4) and wheat cutting (ep_5), used like ep_1.
	/// </summary>
	private bool ep_4=false;
	private bool ep_5=false;

	/// <summary>
	/// Fade flags for the wl groups. The water pointer-down handlers set them during a crossing,
	/// and pointer-up clears them all, so a fade only progresses while the button is held.
	/// </summary>
	private bool wl_ch_1;
	private bool wl_ch_2;
	private bool wl_ch_3;
	private bool wl_ch_4;

	/// <summary>
	/// Current alpha of each wl group, starting at 0.01. It persists across presses, so a fade
	/// resumes where it stopped.
	/// </summary>
	private float fill_1=0.01f;
	private float fill_2=0.01f;
	private float fill_3=0.01f;
	private float fill_4=0.01f;

	/// <summary>
	/// Keeps the wheat crossfade running in Update until fill_am reaches 1.
	/// </summary>
	private bool wheat_grow_ch;

	/// <summary>
	/// Alpha of the wheat sprites during their fade-in; every wheat sprite in a frame adds 0.005 to
	/// it.
	/// </summary>
	private float fill_am=0.01f;

	/// <summary>
	/// Alpha of the s_plant sprites during their fade-out; it starts at 1 and only decreases.
	/// </summary>
	private float reverse_am=1.0f;


	// Use this for initialization
	void Start ()
	{

		// Requests a banner at the bottom centre as soon as the scene starts.
		TeldetixAli.ShowAddBanner (TeldetixAli.TeldetixAdPostion.BOTTOM_CENTER);

		StartCoroutine (call_out_fun());

		// Both indicators bob toward the given target and back every second, ping-ponging forever.
		// The seeding steps later show and hide them.
		iTween.MoveTo (Indicator_1.gameObject, iTween.Hash ("x",3.18f,"y",-1.56f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,"time",1.0f));


		iTween.MoveTo (Indicator_2.gameObject, iTween.Hash ("x",13.3f,"y",-1.76f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,"time",1.0f));


		// Seeds stay invisible until the second seeding leg ends, but their colliders are enabled
		// from the start.
		objs=GameObject.FindGameObjectsWithTag ("seeds");

		foreach (GameObject obj in objs) {
			obj.GetComponent<SpriteRenderer> ().enabled = false;
			obj.GetComponent<BoxCollider> ().enabled = true;
		}

		// Queues truck 1's first approach to x = -0.3 over 2 s and pauses it at once, so the truck
		// moves only after digging_tractor_1_pointer_down resumes it. On arrival,
		// on_complete_g_t_half queues the crossing leg.
		iTween.MoveTo (digging_truck_1.gameObject, iTween.Hash ("x", -0.3f, "easetype", iTween.EaseType.linear, "time", 2.0f, "oncomplete", "on_complete_g_t_half", "oncompletetarget", gameObject));
		iTween.Pause (digging_truck_1);

		// Wheel loops for both trucks; the two pairs turn in opposite directions, matching the
		// opposite travel of the trucks.
		iTween.RotateBy (tyre_1.gameObject,iTween.Hash("z",-10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
		iTween.RotateBy (tyre_2.gameObject,iTween.Hash("z",-10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
		iTween.RotateBy (tyre_3.gameObject,iTween.Hash("z",10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
		iTween.RotateBy (tyre_4.gameObject,iTween.Hash("z",10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));

		d_t_stearing.SetActive (true);
		digging_truck_1.SetActive (true);
		digging_truck_2.SetActive (true);
	}

	// Update is called once per frame
	void Update ()
	{
		// Escape, which Unity also reports for the Android back button, loads build index 1.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel (1);
		}

		// Within a frame, the three sprites of the group get successive alphas, and fill_1 grows
		// by 0.015 per frame. From 0.01 it reaches about 1 after roughly 66 held frames, and at
		// that point the flag clears.
		if (wl_ch_1)
		{
			for (int i = 0; i < 3; i++)
			{
				wl_1 [i].gameObject.GetComponent<SpriteRenderer> ().color=new Color(1f,1f,1f,fill_1);
				fill_1=fill_1+0.005f;

				if (fill_1 >= 1f)
				{
					wl_ch_1=false;
				}
			}
		}

		// Same fade for wl_2, driven by fill_2.
		if (wl_ch_2)
		{
			for (int i = 0; i < 3; i++)
			{
				wl_2 [i].gameObject.GetComponent<SpriteRenderer> ().color=new Color(1f,1f,1f,fill_2);
				fill_2=fill_2+0.005f;

				if (fill_2 >= 1f)
				{
					wl_ch_2=false;
				}
			}
		}
		// Same fade for wl_3, driven by fill_3; machine 2 turns it on.
		if (wl_ch_3)
		{
			for (int i = 0; i < 3; i++)
			{
				wl_3 [i].gameObject.GetComponent<SpriteRenderer> ().color=new Color(1f,1f,1f,fill_3);
				fill_3=fill_3+0.005f;

				if (fill_3 >= 1f)
				{
					wl_ch_3=false;
				}
			}
		}
		// Same fade for wl_4, driven by fill_4.
		if (wl_ch_4)
		{
			for (int i = 0; i < 3; i++)
			{
				wl_4 [i].gameObject.GetComponent<SpriteRenderer> ().color=new Color(1f,1f,1f,fill_4);
				fill_4=fill_4+0.005f;

				if (fill_4 >= 1f)
				{
					wl_ch_4=false;
				}
			}
		}

		// Crossfade step: each s_plant sprite lowers reverse_am by 0.005 and each wheat sprite
		// raises fill_am by 0.005, so the step per frame scales with the object counts. With 20
		// wheat objects, fill_am climbs 0.1 per frame and reaches 1.01 after 10 frames.
		if (wheat_grow_ch)
		{
			foreach (GameObject obj in objs)
			{
				obj.gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, reverse_am);
				reverse_am=reverse_am-0.005f;
			}

			foreach (GameObject obj in objs_2)
			{
				obj.gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, fill_am);
				fill_am=fill_am+0.005f;

			}

			// Only fill_am ends the crossfade, so the plant fade-out stops whenever the wheat
			// fade-in finishes.
			if (fill_am >= 1f)
			{
				wheat_grow_ch=false;
			}

		}
	}


	/// <summary>
	/// Springs the callout down to y = 1, holds it there for 2 s, then springs it back up to y = 4.
	/// </summary>
	IEnumerator call_out_fun()
	{
		iTween.MoveTo (call_out.gameObject,iTween.Hash("y",1,"easetype",iTween.EaseType.spring));

		yield return new WaitForSeconds (2);

		iTween.MoveTo (call_out.gameObject,iTween.Hash("y",4,"easetype",iTween.EaseType.spring));

	}

	/// <summary>
	/// Resumes the paused tweens of truck 1's current leg. The two branches differ only in that the
	/// crossing leg (digging_ch true) also resumes the camera pan and re-enables the steering
	/// Animator.
	/// </summary>
	public void digging_tractor_1_pointer_down()
	{
		// Feedback sounds play on every press, even when active_machine blocks movement, so tapping
		// the wrong machine still gives audible feedback.
		click_sound.Play ();
		hit_1.Play ();
		tractor_sound.Play ();
		sand_digging.Play ();

		if (active_machine == 1)
		{
			digging_smoke.Play ();

			if (digging_ch)
			{
				iTween.Resume (tyre_1.gameObject);
				iTween.Resume (tyre_2.gameObject);
				iTween.Resume (camera.gameObject);
				d_t_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (digging_truck_1.gameObject);
			}
			else if(!digging_ch)
			{
				iTween.Resume (tyre_1.gameObject);
				iTween.Resume (tyre_2.gameObject);
				d_t_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (digging_truck_1.gameObject);
			}
		}
	}

	public void digging_tractor_2_pointer_down()
	{

		// This handler has no sounds of its own, so it relies on the same button also calling the
		// first machine's handler. That handler plays the sounds no matter what active_machine is.
		if (active_machine == 2)
		{
			// Mirrors truck 1's handler, using tyre_3, tyre_4 and digging_truck_2.
			digging_smoke_2.Play ();

			if (digging_ch)
			{
				iTween.Resume (tyre_3);
				iTween.Resume (tyre_4);
				iTween.Resume (camera.gameObject);
				d_t_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (digging_truck_2.gameObject);
			}
			else if(!digging_ch)
			{
				iTween.Resume (tyre_3);
				iTween.Resume (tyre_4);
				d_t_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (digging_truck_2.gameObject);
			}
		}

	}

	/// <summary>
	/// Release handler shared by both trucks: it stops every digging sound, smoke and wheel, and
	/// pauses the camera and both trucks, so any leg freezes where the press ended and continues on
	/// the next press. The steering wheel eases back to z = 0 over 0.2 s, and its Animator is
	/// turned off so its animation stops during that return.
	/// </summary>
	public void giiging_tractor_1_pointer_up()
	{
		tractor_sound.Stop ();
		sand_digging.Stop ();
		digging_smoke.Stop ();
		digging_smoke_2.Stop ();
		iTween.Pause (tyre_1);
		iTween.Pause (tyre_2);
		iTween.Pause (tyre_3);
		iTween.Pause (tyre_4);
		iTween.RotateTo (d_t_stearing.gameObject,iTween.Hash("z",0,"easetype",iTween.EaseType.linear,"time",0.2f));
		d_t_stearing.GetComponent<Animator> ().enabled = false;
		iTween.Pause (camera.gameObject);
		iTween.Pause (digging_truck_1.gameObject);
		iTween.Pause (digging_truck_2.gameObject);
	}

	/// <summary>
	/// Runs when truck 1 reaches x = -0.3. It queues a 4 s camera pan to x = 9.53 and a 5 s
	/// crossing to x = 18.89, both paused, and sets digging_ch so later presses drive both. Because
	/// the new tweens start paused, the player must press again to continue. Over equal held time
	/// the camera ends its pan 1 s before the truck arrives.
	/// </summary>
	void on_complete_g_t_half()
	{
		iTween.Pause (tyre_1);
		iTween.Pause (tyre_2);
		iTween.Pause (tyre_3);
		iTween.Pause (tyre_4);
		iTween.MoveTo (camera.gameObject, iTween.Hash ("x",9.53f,"easetype",iTween.EaseType.linear,"time",4.0f));
		iTween.Pause (camera.gameObject);
		iTween.MoveTo (digging_truck_1.gameObject, iTween.Hash ("x", 18.89f, "easetype", iTween.EaseType.linear, "time", 5, "oncomplete", "on_complete_digging_tractor_1", "oncompletetarget", gameObject));
		iTween.Pause (digging_truck_1);

		digging_ch = true;
		d_t_stearing.GetComponent<Animator> ().enabled = false;
	}

	/// <summary>
	/// Runs when truck 2 reaches x = 9.72. It queues a 3 s camera pan back to x = 0 and truck 2's 4
	/// s crossing to x = -9.17, both paused, and sets digging_ch for that crossing.
	/// </summary>
	void on_complete_g_t_half_2()
	{
		iTween.Pause (tyre_1);
		iTween.Pause (tyre_2);
		iTween.Pause (tyre_3);
		iTween.Pause (tyre_4);
		iTween.MoveTo (camera.gameObject, iTween.Hash ("x",0f,"easetype",iTween.EaseType.linear,"time",3.0f));
		iTween.Pause (camera.gameObject);
		iTween.MoveTo (digging_truck_2.gameObject, iTween.Hash ("x",-9.17f,"easetype",iTween.EaseType.linear,"time",4.0f,"oncomplete","on_complete_digging_tractor_2","oncompletetarget",gameObject));
		iTween.Pause (digging_truck_2);

		digging_ch = true;
		d_t_stearing.GetComponent<Animator> ().enabled = false;
	}

	/// <summary>
	/// End of the rightward run. It hands control to the second machine by setting active_machine
	/// to 2, queuing its 2 s approach and paused camera pan back to x = 0.
	/// </summary>
	void on_complete_digging_tractor_1()
	{
		d_t_stearing.GetComponent<Animator> ().enabled = false;
		iTween.Pause (camera.gameObject);
		iTween.Pause (digging_truck_1.gameObject);
		// Clearing digging_ch keeps the camera still while truck 2 makes its approach.
		digging_ch = false;
		iTween.MoveTo (digging_truck_2.gameObject,iTween.Hash("x",9.72f,"easetype",iTween.EaseType.linear,"time",2,"oncomplete","on_complete_g_t_half_2","oncompletetarget",gameObject));
		iTween.MoveTo (camera.gameObject,iTween.Hash("x",0f,"easetype",iTween.EaseType.linear,"time",4.0f));
		iTween.Pause (digging_truck_2);
		iTween.Pause (camera.gameObject);
		active_machine = 2;

	}

	/// <summary>
	/// Runs when truck 2 ends its crossing. It returns both trucks to their start spots and gives
	/// control back to truck 1. On the first pass it queues truck 1's approach again; on the second
	/// it closes the digging stage and sets up the roller pair.
	/// </summary>
	void on_complete_digging_tractor_2()
	{
		d_t_stearing.GetComponent<Animator> ().enabled = false;
		iTween.Pause (camera.gameObject);
		iTween.Pause (digging_truck_2.gameObject);
		digging_ch = false;
		iTween.Pause (digging_truck_2);
		iTween.Pause (camera.gameObject);

		// Positions are set directly, so the trucks jump back at once rather than driving there.
		digging_truck_1.gameObject.transform.position=new Vector3 (-9.62f,0f,0f);
		digging_truck_2.gameObject.transform.position=new Vector3 (19.3f,0.8f,0f);

		active_machine = 1;

		// ep_1 is false only after the first pass, so the stage runs exactly twice.
		if (!ep_1)
		{
			iTween.MoveTo (digging_truck_1.gameObject, iTween.Hash ("x", -0.3f, "easetype", iTween.EaseType.linear, "time", 2.0f, "oncomplete", "on_complete_g_t_half", "oncompletetarget", gameObject));
			iTween.Pause (digging_truck_1);

			ep_1 = true;
		}
		else if(ep_1)
		{
			// Closing step: shuts down every digging effect and object, then plays the success
			// burst and sounds.
			digging_smoke.Stop ();
			digging_smoke_2.Stop ();
			digging_truck_1.SetActive (false);
			digging_truck_2.SetActive (false);
			d_t_stearing.SetActive (false);
			sand_digging.Stop ();
			tractor_sound.Stop ();
			amazing.Play ();
			spiral.Play ();
			par_sound.Play ();
			// The rollder_mud colliders come on only now, after digging. This overwrites objs, so
			// the seed list from Start is no longer held.
			objs=GameObject.FindGameObjectsWithTag ("rollder_mud");

			foreach (GameObject obj in objs) {

				obj.GetComponent<BoxCollider> ().enabled = true;

			}

			// Shows an interstitial between the digging and roller stages.
			TeldetixAli.ShowInterstitial ();
			roller_truck_1.SetActive (true);
			roller_truck_2.SetActive (true);
			// Same paused-approach pattern as the digging stage, leading into
			// on_complete_roller_half.
			iTween.MoveTo (roller_truck_1.gameObject, iTween.Hash ("x", -0.3f, "easetype", iTween.EaseType.linear, "time", 2.0f, "oncomplete", "on_complete_roller_half", "oncompletetarget", gameObject));
			iTween.Pause (roller_truck_1);

			// All eight roller wheel loops are created and paused together. Each pointer-down
			// handler resumes three tyres and one roller drum of its own truck.
			iTween.RotateBy (r_tyre_1.gameObject,iTween.Hash("z",-10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
			iTween.RotateBy (r_tyre_2.gameObject,iTween.Hash("z",-10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
			iTween.RotateBy (r_tyre_3.gameObject,iTween.Hash("z",-10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
			iTween.RotateBy (r_tyre_4.gameObject,iTween.Hash("z",10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
			iTween.RotateBy (r_tyre_5.gameObject,iTween.Hash("z",10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
			iTween.RotateBy (r_tyre_6.gameObject,iTween.Hash("z",10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
			iTween.RotateBy (roller_1.gameObject,iTween.Hash("z",-10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
			iTween.RotateBy (roller_2.gameObject,iTween.Hash("z",10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));

			iTween.Pause (r_tyre_1.gameObject);
			iTween.Pause (r_tyre_2.gameObject);
			iTween.Pause (r_tyre_3.gameObject);
			iTween.Pause (r_tyre_4.gameObject);
			iTween.Pause (r_tyre_5.gameObject);
			iTween.Pause (r_tyre_6.gameObject);
			iTween.Pause (roller_1.gameObject);
			iTween.Pause (roller_2.gameObject);

			roller_stearing.SetActive (true);
		}

	}



	/// <summary>
	/// Same scheme as the digging handler: feedback plays on every press, truck 1 moves only when
	/// active_machine is 1, and the camera moves only on the crossing leg.
	/// </summary>
	public void Rollier_tractor_1_pointer_down()
	{
		click_sound.Play ();
		hit_1.Play ();
		tractor_sound.Play ();

		if (active_machine == 1)
		{
			roller_smoke.Play ();
			if (roller_ch)
			{
				iTween.Resume (r_tyre_1.gameObject);
				iTween.Resume (r_tyre_2.gameObject);
				iTween.Resume (r_tyre_3.gameObject);
				iTween.Resume (roller_1.gameObject);
				iTween.Resume (camera.gameObject);
				roller_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (roller_truck_1.gameObject);
			}
			else if(!roller_ch)
			{
				iTween.Resume (r_tyre_1.gameObject);
				iTween.Resume (r_tyre_2.gameObject);
				iTween.Resume (r_tyre_3.gameObject);
				iTween.Resume (roller_1.gameObject);
				roller_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (roller_truck_1.gameObject);

			}
		}

	}

	/// <summary>
	/// Truck 2 counterpart; it has no sounds of its own and moves only when active_machine is 2.
	/// </summary>
	public void Roller_tractor_2_pointer_down()
	{

		if (active_machine == 2)
		{
			roller_smoke_2.Play ();
			if (roller_ch)
			{
				iTween.Resume (r_tyre_4);
				iTween.Resume (r_tyre_5);
				iTween.Resume (r_tyre_6);
				iTween.Resume (roller_2.gameObject);
				iTween.Resume (camera.gameObject);
				roller_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (roller_truck_2.gameObject);
			}
			else if(!roller_ch)
			{
				iTween.Resume (r_tyre_4);
				iTween.Resume (r_tyre_5);
				iTween.Resume (r_tyre_6);
				iTween.Resume (roller_2.gameObject);
				roller_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (roller_truck_2.gameObject);
			}
		}

	}

	/// <summary>
	/// Release handler for both roller trucks; it pauses every roller wheel, drum and truck and the
	/// camera, and returns the steering wheel to z = 0.
	/// </summary>
	public void Roller_tractor_1_pointer_up()
	{
		tractor_sound.Stop ();
		roller_smoke.Stop ();
		roller_smoke_2.Stop ();
		iTween.Pause (r_tyre_1);
		iTween.Pause (r_tyre_2);
		iTween.Pause (r_tyre_3);
		iTween.Pause (r_tyre_4);
		iTween.Pause (r_tyre_5);
		iTween.Pause (r_tyre_6);
		iTween.Pause (roller_1);
		iTween.Pause (roller_2);
		iTween.RotateTo (roller_stearing.gameObject,iTween.Hash("z",0,"easetype",iTween.EaseType.linear,"time",0.2f));
		roller_stearing.GetComponent<Animator> ().enabled = false;
		iTween.Pause (camera.gameObject);
		iTween.Pause (roller_truck_1.gameObject);
		iTween.Pause (roller_truck_2.gameObject);
	}

	/// <summary>
	/// Runs at the end of roller truck 1's approach. It queues the paused camera pan and the 5 s
	/// crossing to x = 18.78, then sets roller_ch.
	/// </summary>
	void on_complete_roller_half()
	{
		iTween.Pause (r_tyre_1);
		iTween.Pause (r_tyre_2);
		iTween.Pause (r_tyre_3);
		iTween.Pause (r_tyre_4);
		iTween.Pause (r_tyre_5);
		iTween.Pause (r_tyre_6);
		iTween.MoveTo (camera.gameObject, iTween.Hash ("x",9.53f,"easetype",iTween.EaseType.linear,"time",4.0f));
		iTween.Pause (camera.gameObject);
		iTween.MoveTo (roller_truck_1.gameObject, iTween.Hash ("x", 18.78f, "easetype", iTween.EaseType.linear, "time", 5, "oncomplete", "on_complete_roller_tractor_1", "oncompletetarget", gameObject));
		iTween.Pause (roller_truck_1);

		roller_ch = true;
		roller_stearing.GetComponent<Animator> ().enabled = false;
	}

	/// <summary>
	/// Runs at the end of roller truck 2's approach. It queues the paused 3 s pan to x = 0 and the
	/// 4 s crossing to x = -9.17.
	/// </summary>
	void on_complete_roller_half_2()
	{
		iTween.Pause (r_tyre_1);
		iTween.Pause (r_tyre_2);
		iTween.Pause (r_tyre_3);
		iTween.Pause (r_tyre_4);
		iTween.Pause (r_tyre_5);
		iTween.Pause (r_tyre_6);
		iTween.MoveTo (camera.gameObject, iTween.Hash ("x",0f,"easetype",iTween.EaseType.linear,"time",3.0f));
		iTween.Pause (camera.gameObject);
		iTween.MoveTo (roller_truck_2.gameObject, iTween.Hash ("x",-9.17f,"easetype",iTween.EaseType.linear,"time",4.0f,"oncomplete","on_complete_roller_tractor_2","oncompletetarget",gameObject));
		iTween.Pause (roller_truck_2);

		roller_ch = true;
		roller_stearing.GetComponent<Animator> ().enabled = false;
	}

	/// <summary>
	/// Ends roller truck 1's crossing and hands control to truck 2, whose 2 s approach to x = 9.72
	/// waits paused.
	/// </summary>
	void on_complete_roller_tractor_1()
	{
		roller_stearing.GetComponent<Animator> ().enabled = false;
		iTween.Pause (camera.gameObject);
		iTween.Pause (roller_truck_1.gameObject);
		roller_ch = false;
		iTween.MoveTo (roller_truck_2.gameObject,iTween.Hash("x",9.72f,"easetype",iTween.EaseType.linear,"time",2,"oncomplete","on_complete_roller_half_2","oncompletetarget",gameObject));
		iTween.MoveTo (camera.gameObject,iTween.Hash("x",0f,"easetype",iTween.EaseType.linear,"time",4.0f));
		iTween.Pause (roller_truck_2);
		iTween.Pause (camera.gameObject);
		active_machine = 2;

	}

	/// <summary>
	/// Ends roller truck 2's crossing. It puts both trucks back at (-8.85, 0) and (18.21, 0.8) and
	/// gives control to truck 1, then replays the pass once or ends the stage.
	/// </summary>
	void on_complete_roller_tractor_2()
	{
		roller_stearing.GetComponent<Animator> ().enabled = false;
		iTween.Pause (camera.gameObject);
		iTween.Pause (roller_truck_2.gameObject);
		roller_ch = false;
		iTween.Pause (roller_truck_2);
		iTween.Pause (camera.gameObject);

		roller_truck_1.gameObject.transform.position=new Vector3 (-8.85f,0,0);
		roller_truck_2.gameObject.transform.position=new Vector3 (18.21f,0.8f,0);

		active_machine = 1;

		if (!ep_2)
		{
			iTween.MoveTo (roller_truck_1.gameObject, iTween.Hash ("x", -0.3f, "easetype", iTween.EaseType.linear, "time", 2.0f, "oncomplete", "on_complete_roller_half", "oncompletetarget", gameObject));
			iTween.Pause (roller_truck_1);

			ep_2 = true;
		}
		else if(ep_2)
		{
			tractor_sound.Stop ();
			roller_smoke.Stop ();
			roller_smoke_2.Stop ();
			roller_truck_1.SetActive (false);
			roller_truck_2.SetActive (false);
			roller_stearing.SetActive (false);
			fantastic.Play ();
			spiral.Play ();
			par_sound.Play ();
			// Removes every digging_mud object, then slides the seed packet to x = -3 over 1 s.
			objs=GameObject.FindGameObjectsWithTag ("digging_mud");

			foreach (GameObject obj in objs) {

				Destroy (obj.gameObject);
			}
			iTween.MoveTo (seed_packet.gameObject, iTween.Hash ("x", -3.0f, "easetype", iTween.EaseType.linear, "time", 1.0f));
			// The packet's collider waits for the slide to finish.
			StartCoroutine (seed_pack_collider_on ());
		}
	}

	/// <summary>
	/// Waits the 1 s that the packet slide takes, then enables the packet's collider, the sprite of
	/// the object named arrow, and Indicator_1, so the packet responds only once it is in place.
	/// </summary>
	IEnumerator seed_pack_collider_on()
	{
		yield return new WaitForSeconds (1.0f);
		seed_packet.gameObject.GetComponent<BoxCollider> ().enabled=true;
		GameObject.Find ("arrow").gameObject.GetComponent<SpriteRenderer>().enabled=true;
		Indicator_1.SetActive (true);
	}

	/// <summary>
	/// Advances seeding by one step per call. At 80 calls in the first leg, it stops the seed
	/// effects, removes the packet's Drag component, pans the camera to 9.53, waits 2.5 s and
	/// slides the packet to x = 6 over 2 s. After those 2 s it adds a new Drag and shows
	/// Indicator_2.
	/// </summary>
	public IEnumerator seed_drag_fun()
	{
		
		seed_num++;

		if(!seed_ch)
		{
			if (seed_num >= 80)
			{
				seed_par.Stop ();
				GameObject.Find ("arrow").gameObject.GetComponent<SpriteRenderer>().enabled=false;
				Indicator_1.SetActive (false);
				seed_sound.Stop ();
				// seed_num is zeroed before the waits.
				seed_num = 0;
				Destroy (seed_packet.gameObject.GetComponent<Drag>());
				seed_packet.gameObject.GetComponent<BoxCollider> ().enabled=false;
				iTween.MoveTo (camera.gameObject,iTween.Hash("x",9.53f,"easetype",iTween.EaseType.linear,"time",2.0f));
				yield return new WaitForSeconds (2.5f);
				iTween.MoveTo (seed_packet.gameObject, iTween.Hash ("x", 6f, "easetype", iTween.EaseType.linear, "time", 2.0f));
				yield return new WaitForSeconds (2.0f);
				seed_packet.gameObject.AddComponent<Drag> ();
				seed_packet.gameObject.GetComponent<BoxCollider> ().enabled=true;
				Indicator_2.SetActive (true);
				seed_ch = true;
				// The count is zeroed again after the waits, so calls made while the packet was
				// moving do not count toward the second leg's 60.
				seed_num = 0;
			}
		}

		else if (seed_ch)
		{
			// At 60 calls in the second leg, it reveals the seeds, removes Drag, pans the camera
			// home and sends the packet off to x = 18. After 2 s it starts the water stage.
			if (seed_num >= 60 )
			{
				Indicator_2.SetActive (false);
				seed_par.Stop ();
				seed_sound.Stop ();
				objs = GameObject.FindGameObjectsWithTag ("seeds");
				foreach (GameObject obj in objs) {
					obj.gameObject.GetComponent<SpriteRenderer> ().enabled = true;
				}

				Destroy (seed_packet.gameObject.GetComponent<Drag> ());
				iTween.MoveTo (camera.gameObject,iTween.Hash("x",0,"easetype",iTween.EaseType.linear,"time",2.0f));
				iTween.MoveTo (seed_packet.gameObject,iTween.Hash("x",18,"easetype",iTween.EaseType.linear,"time",4.0f));
				yield return new WaitForSeconds (2.0f);
				// Queues the paused water approach; on arrival on_complete_water_half queues the
				// crossing.
				iTween.MoveTo (water_machine_1.gameObject, iTween.Hash ("x", -0.3f, "easetype", iTween.EaseType.linear, "time", 2.0f, "oncomplete", "on_complete_water_half", "oncompletetarget", gameObject));
				iTween.Pause (water_machine_1);
				iTween.RotateBy (w_tyre_1.gameObject,iTween.Hash("z",-10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
				iTween.RotateBy (w_tyre_2.gameObject,iTween.Hash("z",-10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
				iTween.RotateBy (w_tyre_3.gameObject,iTween.Hash("z",-10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
				iTween.RotateBy (w_tyre_4.gameObject,iTween.Hash("z",10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
				iTween.RotateBy (w_tyre_5.gameObject,iTween.Hash("z",10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
				iTween.RotateBy (w_tyre_6.gameObject,iTween.Hash("z",10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
				// The camera pan is queued paused and starts only when a crossing-leg press
				// resumes it.
				iTween.MoveTo (camera.gameObject, iTween.Hash ("x",9.53,"easetype",iTween.EaseType.linear,"time",4.0f));
				iTween.Pause (camera.gameObject);

				water_stearing.SetActive (true);
				water_machine_1.SetActive (true);
				water_machine_2.SetActive (true);

				amazing.Play ();
				spiral.Play ();
				par_sound.Play ();
			}
		}
	}


	/// <summary>
	/// During the crossing leg, a press also starts the wl_1 and wl_2 fades in Update; on the
	/// approach leg only the machine moves.
	/// </summary>
	public void water_1_pointer_down()
	{
		click_sound.Play ();
		hit_1.Play ();
		tractor_sound.Play ();
		water_sound.Play ();
		if (active_machine == 1)
		{
			water_par.Play ();
			if (water_ch)
			{
				wl_ch_1 = true;
				wl_ch_2 = true;

				iTween.Resume (w_tyre_1.gameObject);
				iTween.Resume (w_tyre_2.gameObject);
				iTween.Resume (w_tyre_3.gameObject);
				iTween.Resume (camera.gameObject);
				water_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (water_machine_1.gameObject);
			}
			else if(!water_ch)
			{
				iTween.Resume (w_tyre_1.gameObject);
				iTween.Resume (w_tyre_2.gameObject);
				iTween.Resume (w_tyre_3.gameObject);
				water_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (water_machine_1.gameObject);
			}
		}

	}

	/// <summary>
	/// Machine 2 counterpart; on its crossing leg it starts the wl_3 and wl_4 fades.
	/// </summary>
	public void water_2_pointer_down()
	{

		if (active_machine == 2)
		{
			water_par_2.Play ();
			if (water_ch)
			{
				wl_ch_3 = true;
				wl_ch_4 = true;
				iTween.Resume (w_tyre_4);
				iTween.Resume (w_tyre_5);
				iTween.Resume (w_tyre_6);
				iTween.Resume (camera.gameObject);
				water_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (water_machine_2.gameObject);
			}
			else if(!water_ch)
			{
				iTween.Resume (w_tyre_4);
				iTween.Resume (w_tyre_5);
				iTween.Resume (w_tyre_6);
				water_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (water_machine_2.gameObject);
			}
		}
	}

	/// <summary>
	/// Clears every wl fade flag as well, so the wet-soil fade pauses with the machines and later
	/// resumes from its saved alpha.
	/// </summary>
	public void water_1_pointer_up()
	{
		tractor_sound.Stop ();
		water_sound.Stop ();
		water_par.Stop ();
		water_par_2.Stop ();
		 wl_ch_1 = false;
	 wl_ch_2 = false;
	 wl_ch_3 = false;
	 wl_ch_4 = false;

		iTween.Pause (w_tyre_1);
		iTween.Pause (w_tyre_2);
		iTween.Pause (w_tyre_3);
		iTween.Pause (w_tyre_4);
		iTween.Pause (w_tyre_5);
		iTween.Pause (w_tyre_6);
		iTween.RotateTo (water_stearing.gameObject,iTween.Hash("z",0,"easetype",iTween.EaseType.linear,"time",0.2f));
		water_stearing.GetComponent<Animator> ().enabled = false;
		iTween.Pause (camera.gameObject);
		iTween.Pause (water_machine_1.gameObject);
		iTween.Pause (water_machine_2.gameObject);
	}

	/// <summary>
	/// Runs at the end of water machine 1's approach. It queues the paused camera pan and the 5 s
	/// crossing to x = 16.9, then sets water_ch.
	/// </summary>
	void on_complete_water_half()
	{
		iTween.Pause (w_tyre_1);
		iTween.Pause (w_tyre_2);
		iTween.Pause (w_tyre_3);
		iTween.Pause (w_tyre_4);
		iTween.Pause (w_tyre_5);
		iTween.Pause (w_tyre_6);
		iTween.MoveTo (camera.gameObject, iTween.Hash ("x",9.53f,"easetype",iTween.EaseType.linear,"time",4.0f));
		iTween.Pause (camera.gameObject);
		iTween.MoveTo (water_machine_1.gameObject, iTween.Hash ("x", 16.9f, "easetype", iTween.EaseType.linear, "time", 5, "oncomplete", "on_complete_water_tractor_1", "oncompletetarget", gameObject));
		iTween.Pause (water_machine_1);

		water_ch = true;
		water_stearing.GetComponent<Animator> ().enabled = false;
	}

	/// <summary>
	/// Runs at the end of water machine 2's approach. It queues the paused 3 s pan to x = 0 and the
	/// 4 s crossing to x = -7.271.
	/// </summary>
	void on_complete_water_half_2()
	{
		iTween.Pause (w_tyre_1);
		iTween.Pause (w_tyre_2);
		iTween.Pause (w_tyre_3);
		iTween.Pause (w_tyre_4);
		iTween.Pause (w_tyre_5);
		iTween.Pause (w_tyre_6);
		iTween.MoveTo (camera.gameObject, iTween.Hash ("x",0f,"easetype",iTween.EaseType.linear,"time",3.0f));
		iTween.Pause (camera.gameObject);
		iTween.MoveTo (water_machine_2.gameObject, iTween.Hash ("x",-7.271f,"easetype",iTween.EaseType.linear,"time",4.0f,"oncomplete","on_complete_water_tractor_2","oncompletetarget",gameObject));
		iTween.Pause (water_machine_2);

		water_ch = true;
		water_stearing.GetComponent<Animator> ().enabled = false;
	}

	/// <summary>
	/// Ends water machine 1's crossing; control passes to machine 2, whose approach to x = 9.72
	/// waits paused.
	/// </summary>
	void on_complete_water_tractor_1()
	{
		water_stearing.GetComponent<Animator> ().enabled = false;
		iTween.Pause (camera.gameObject);
		iTween.Pause (water_machine_1.gameObject);
		water_ch = false;
		iTween.MoveTo (water_machine_2.gameObject,iTween.Hash("x",9.72f,"easetype",iTween.EaseType.linear,"time",2,"oncomplete","on_complete_water_half_2","oncompletetarget",gameObject));
		iTween.MoveTo (camera.gameObject,iTween.Hash("x",0f,"easetype",iTween.EaseType.linear,"time",4.0f));
		iTween.Pause (water_machine_2);
		iTween.Pause (camera.gameObject);
		active_machine = 2;

	}

	/// <summary>
	/// Ends water machine 2's crossing. It resets both machines to (-7.28, 0) and (16.88, 0.8),
	/// gives control to machine 1, then replays the pass once or ends the stage.
	/// </summary>
	void on_complete_water_tractor_2()
	{
		water_stearing.GetComponent<Animator> ().enabled = false;
		iTween.Pause (camera.gameObject);
		iTween.Pause (water_machine_2.gameObject);
		water_ch = false;
		iTween.Pause (water_machine_2);
		iTween.Pause (camera.gameObject);

		water_machine_1.gameObject.transform.position=new Vector3 (-7.28f,0,0);
		water_machine_2.gameObject.transform.position=new Vector3 (16.88f,0.8f,0);

		active_machine = 1;

		if (!ep_3)
		{
			iTween.MoveTo (water_machine_1.gameObject, iTween.Hash ("x", -0.3f, "easetype", iTween.EaseType.linear, "time", 2.0f, "oncomplete", "on_complete_water_half", "oncompletetarget", gameObject));
			iTween.Pause (water_machine_1);

			ep_3 = true;
		}
		else if(ep_3)
		{
			tractor_sound.Stop ();
			water_sound.Stop ();
			water_par.Stop ();
			water_par_2.Stop ();
			water_machine_1.SetActive (false);
			water_machine_2.SetActive (false);
			water_stearing.SetActive (false);

			fantastic.Play ();
			spiral.Play ();
			par_sound.Play ();
			// Plant growth and insects run as a timed coroutine that leads into the spray stage.
			StartCoroutine (growing_plants_insects ());



		}
	}

	/// <summary>
	/// Grows every s_plant to y scale 1 over 4 s and waits 5 s. It then shows the insect_1,
	/// insect_2 and insect_3 sprites one second apart. After one more second it shows an
	/// interstitial and sets up the paused spray approach, tyre loops and camera pan.
	/// </summary>
	IEnumerator growing_plants_insects()
	{
		objs=GameObject.FindGameObjectsWithTag ("s_plant");

		foreach (GameObject obj in objs) {
			iTween.ScaleTo (obj.gameObject,iTween.Hash("y",1,"time",4.0f,"easetype",iTween.EaseType.linear));
		}
		yield return new WaitForSeconds (5.0f);

		objs=GameObject.FindGameObjectsWithTag ("insect_1");

		foreach (GameObject obj in objs) {

			obj.gameObject.GetComponent<SpriteRenderer>().enabled=true;
		}
		yield return new WaitForSeconds (1.0f);

		objs=GameObject.FindGameObjectsWithTag ("insect_2");

		foreach (GameObject obj in objs) {

			obj.gameObject.GetComponent<SpriteRenderer>().enabled=true;
		}
		yield return new WaitForSeconds (1.0f);

		objs=GameObject.FindGameObjectsWithTag ("insect_3");

		foreach (GameObject obj in objs) {

			obj.gameObject.GetComponent<SpriteRenderer>().enabled=true;
		}
		yield return new WaitForSeconds (1.0f);

		TeldetixAli.ShowInterstitial ();

		iTween.MoveTo (spray_machine_1.gameObject, iTween.Hash ("x", -0.3f, "easetype", iTween.EaseType.linear, "time", 2.0f, "oncomplete", "on_complete_spray_half", "oncompletetarget", gameObject));
		iTween.Pause (spray_machine_1);

		iTween.RotateBy (s_tyre_1.gameObject,iTween.Hash("z",-10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
		iTween.RotateBy (s_tyre_2.gameObject,iTween.Hash("z",-10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
		iTween.RotateBy (s_tyre_3.gameObject,iTween.Hash("z",-10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
		iTween.RotateBy (s_tyre_4.gameObject,iTween.Hash("z",10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
		iTween.RotateBy (s_tyre_5.gameObject,iTween.Hash("z",10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
		iTween.RotateBy (s_tyre_6.gameObject,iTween.Hash("z",10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
		iTween.MoveTo (camera.gameObject, iTween.Hash ("x",9.53,"easetype",iTween.EaseType.linear,"time",4.0f));
		iTween.Pause (camera.gameObject);

		// The spray steering wheel and both machines appear only after their tweens are queued.
		spray_stearing.SetActive (true);
		spray_machine_1.SetActive (true);
		spray_machine_2.SetActive (true);

	}

	/// <summary>
	/// Same scheme as the other first-machine handlers, adding the spray sound and the spray
	/// particles of machine 1.
	/// </summary>
	public void spray_1_pointer_down()
	{
		tractor_sound.Play ();
		click_sound.Play ();
		hit_1.Play ();
		spray_sound.Play ();
		if (active_machine == 1)
		{
			spray_par.Play ();
			if (sp_ch)
			{
				iTween.Resume (s_tyre_1.gameObject);
				iTween.Resume (s_tyre_2.gameObject);
				iTween.Resume (s_tyre_3.gameObject);
				iTween.Resume (camera.gameObject);
				spray_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (spray_machine_1.gameObject);
			}
			else if(!sp_ch)
			{
				iTween.Resume (s_tyre_1.gameObject);
				iTween.Resume (s_tyre_2.gameObject);
				iTween.Resume (s_tyre_3.gameObject);
				spray_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (spray_machine_1.gameObject);
			}
		}

	}

	/// <summary>
	/// Machine 2 counterpart, moving only when active_machine is 2.
	/// </summary>
	public void spray_2_pointer_down()
	{

		if (active_machine == 2)
		{
			spray_par_2.Play ();
			if (sp_ch)
			{
				iTween.Resume (s_tyre_4);
				iTween.Resume (s_tyre_5);
				iTween.Resume (s_tyre_6);
				iTween.Resume (camera.gameObject);
				spray_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (spray_machine_2.gameObject);
			}
			else if(!sp_ch)
			{
				iTween.Resume (s_tyre_4);
				iTween.Resume (s_tyre_5);
				iTween.Resume (s_tyre_6);
				spray_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (spray_machine_2.gameObject);
			}
		}

	}

	/// <summary>
	/// Release handler for both spray machines; it stops the spray effects and pauses all six
	/// tyres, both machines and the camera.
	/// </summary>
	public void spray_1_pointer_up()
	{
		spray_sound.Stop ();
		spray_par.Stop ();
		spray_par_2.Stop ();
		tractor_sound.Stop ();
		iTween.Pause (s_tyre_1);
		iTween.Pause (s_tyre_2);
		iTween.Pause (s_tyre_3);
		iTween.Pause (s_tyre_4);
		iTween.Pause (s_tyre_5);
		iTween.Pause (s_tyre_6);
		iTween.RotateTo (spray_stearing.gameObject,iTween.Hash("z",0,"easetype",iTween.EaseType.linear,"time",0.2f));
		spray_stearing.GetComponent<Animator> ().enabled = false;
		iTween.Pause (camera.gameObject);
		iTween.Pause (spray_machine_1.gameObject);
		iTween.Pause (spray_machine_2.gameObject);
	}

	/// <summary>
	/// Runs at the end of spray machine 1's approach. It queues the paused camera pan and the 5 s
	/// crossing to x = 16.92, then sets sp_ch.
	/// </summary>
	void on_complete_spray_half()
	{
		iTween.Pause (s_tyre_1);
		iTween.Pause (s_tyre_2);
		iTween.Pause (s_tyre_3);
		iTween.Pause (s_tyre_4);
		iTween.Pause (s_tyre_5);
		iTween.Pause (s_tyre_6);
		iTween.MoveTo (camera.gameObject, iTween.Hash ("x",9.53f,"easetype",iTween.EaseType.linear,"time",4.0f));
		iTween.Pause (camera.gameObject);
		iTween.MoveTo (spray_machine_1.gameObject, iTween.Hash ("x", 16.92f, "easetype", iTween.EaseType.linear, "time", 5, "oncomplete", "on_complete_spray_tractor_1", "oncompletetarget", gameObject));
		iTween.Pause (spray_machine_1);

		sp_ch = true;
		spray_stearing.GetComponent<Animator> ().enabled = false;
	}

	/// <summary>
	/// Runs at the end of spray machine 2's approach. It queues the paused 3 s pan to x = 0 and the
	/// 4 s crossing to x = -7.31.
	/// </summary>
	void on_complete_spray_half_2()
	{
		iTween.Pause (s_tyre_1);
		iTween.Pause (s_tyre_2);
		iTween.Pause (s_tyre_3);
		iTween.Pause (s_tyre_4);
		iTween.Pause (s_tyre_5);
		iTween.Pause (s_tyre_6);
		iTween.MoveTo (camera.gameObject, iTween.Hash ("x",0f,"easetype",iTween.EaseType.linear,"time",3.0f));
		iTween.Pause (camera.gameObject);
		iTween.MoveTo (spray_machine_2.gameObject, iTween.Hash ("x",-7.31f,"easetype",iTween.EaseType.linear,"time",4.0f,"oncomplete","on_complete_spray_tractor_2","oncompletetarget",gameObject));
		iTween.Pause (spray_machine_2);

		sp_ch = true;
		spray_stearing.GetComponent<Animator> ().enabled = false;
	}

	/// <summary>
	/// Ends spray machine 1's crossing, hands control to machine 2 and hides the insect_1 sprites.
	/// </summary>
	void on_complete_spray_tractor_1()
	{
		spray_stearing.GetComponent<Animator> ().enabled = false;
		iTween.Pause (camera.gameObject);
		iTween.Pause (spray_machine_1.gameObject);
		sp_ch = false;
		iTween.MoveTo (spray_machine_2.gameObject,iTween.Hash("x",9.72f,"easetype",iTween.EaseType.linear,"time",2,"oncomplete","on_complete_spray_half_2","oncompletetarget",gameObject));
		iTween.MoveTo (camera.gameObject,iTween.Hash("x",0f,"easetype",iTween.EaseType.linear,"time",4.0f));
		iTween.Pause (spray_machine_2);
		iTween.Pause (camera.gameObject);
		active_machine = 2;

		objs=GameObject.FindGameObjectsWithTag ("insect_1");

		foreach (GameObject obj in objs) {

			obj.gameObject.GetComponent<SpriteRenderer>().enabled=false;
		}

	}

	/// <summary>
	/// Ends spray machine 2's crossing. It resets both machines to (-7.31, 0) and (16.92, 0.8),
	/// gives control to machine 1, then replays the pass once or ends the stage.
	/// </summary>
	void on_complete_spray_tractor_2()
	{
		spray_stearing.GetComponent<Animator> ().enabled = false;
		iTween.Pause (camera.gameObject);
		iTween.Pause (spray_machine_2.gameObject);
		sp_ch = false;
		iTween.Pause (spray_machine_2);
		iTween.Pause (camera.gameObject);

		spray_machine_1.gameObject.transform.position=new Vector3 (-7.31f,0,0);
		spray_machine_2.gameObject.transform.position=new Vector3 (16.92f,0.8f,0);

		active_machine = 1;

		if (!ep_4)
		{
			iTween.MoveTo (spray_machine_1.gameObject, iTween.Hash ("x", -0.3f, "easetype", iTween.EaseType.linear, "time", 2.0f, "oncomplete", "on_complete_spray_half", "oncompletetarget", gameObject));
			iTween.Pause (spray_machine_1);

			ep_4 = true;
		}
		else if(ep_4)
		{
			spray_sound.Stop ();
			tractor_sound.Stop ();
			spray_par.Stop ();
			spray_par_2.Stop ();
			spray_machine_1.SetActive (false);
			spray_machine_2.SetActive (false);
			spray_stearing.SetActive (false);
			// The insect_2 and insect_3 sprites disappear only when the second spray pass ends.
			objs=GameObject.FindGameObjectsWithTag ("insect_2");

			foreach (GameObject obj in objs) {

				obj.gameObject.GetComponent<SpriteRenderer>().enabled=false;
			}
			objs=GameObject.FindGameObjectsWithTag ("insect_3");

			foreach (GameObject obj in objs) {

				obj.gameObject.GetComponent<SpriteRenderer>().enabled=false;
			}
			StartCoroutine (wheat_grow ());
		}
	}

	/// <summary>
	/// Turns on the wheat colliders and starts the Update crossfade from s_plant to wheat. After 3
	/// s it sets up the paused cutter approach, tyre loops and camera pan.
	/// </summary>
	IEnumerator wheat_grow()
	{
		objs=GameObject.FindGameObjectsWithTag ("s_plant");
		objs_2=GameObject.FindGameObjectsWithTag ("wheat");

		foreach (GameObject obj in objs_2) {
			obj.gameObject.GetComponent<BoxCollider> ().enabled = true;
		}

		wheat_grow_ch = true;

		yield return new WaitForSeconds (3.0f);

		iTween.MoveTo (wheat_cutter_1.gameObject, iTween.Hash ("x", -0.3f, "easetype", iTween.EaseType.linear, "time", 2.0f, "oncomplete", "on_complete_wheat_half", "oncompletetarget", gameObject));
		iTween.Pause (wheat_cutter_1);

		iTween.RotateBy (c_tyre_1.gameObject,iTween.Hash("z",-10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
		iTween.RotateBy (c_tyre_2.gameObject,iTween.Hash("z",-10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
		iTween.RotateBy (c_tyre_3.gameObject,iTween.Hash("z",-10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
		iTween.RotateBy (c_tyre_4.gameObject,iTween.Hash("z",10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
		iTween.RotateBy (c_tyre_5.gameObject,iTween.Hash("z",10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
		iTween.RotateBy (c_tyre_6.gameObject,iTween.Hash("z",10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
		iTween.MoveTo (camera.gameObject, iTween.Hash ("x",9.53,"easetype",iTween.EaseType.linear,"time",4.0f));
		iTween.Pause (camera.gameObject);

		// Nothing in this class pauses wheel_1 and wheel_2, so they spin from here on.
		iTween.RotateBy (wheel_1.gameObject,iTween.Hash("z",-10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));
		iTween.RotateBy (wheel_2.gameObject,iTween.Hash("z",10,"easetype",iTween.EaseType.linear,"speed",400,"looptype",iTween.LoopType.loop));

		wheat_stearing.SetActive (true);
		wheat_cutter_1.SetActive (true);
		wheat_cutter_2.SetActive (true);


	}

	/// <summary>
	/// Knocks the stalk named by the name field over to the left: it turns to z = -90 and moves 5
	/// units left and 1 up over 0.5 s. It then becomes a child of cutter 1 and rides away with it.
	/// A stalk at (4, 0) ends near (-1, 1).
	/// </summary>
	public IEnumerator wheat_trigger_fun()
	{
		drag_sound.Play ();

		iTween.RotateTo (GameObject.Find (name), iTween.Hash ("z",-90f,"easetype",iTween.EaseType.linear,"time",0.5f));
		iTween.MoveTo (GameObject.Find (name), iTween.Hash ("x",GameObject.Find (name).gameObject.transform.position.x-5,"y",GameObject.Find (name).gameObject.transform.position.y+1,"easetype",iTween.EaseType.linear,"time",0.5f));
		// The next stalk may set name before this one resumes, so its object is kept here.
		GameObject stalk = GameObject.Find (name);
		yield return new WaitForSeconds (0.5f);
		stalk.transform.parent = wheat_cutter_1.gameObject.transform;

	}

	/// <summary>
	/// Mirror of wheat_trigger_fun: the stalk turns to z = 90, moves 5 units right and 1 up, then
	/// is parented to cutter 2.
	/// </summary>
	public IEnumerator wheat_trigger_fun_2()
	{
		drag_sound.Play ();
		iTween.RotateTo (GameObject.Find (name), iTween.Hash ("z",90f,"easetype",iTween.EaseType.linear,"time",0.5f));
		iTween.MoveTo (GameObject.Find (name), iTween.Hash ("x",GameObject.Find (name).gameObject.transform.position.x+5,"y",GameObject.Find (name).gameObject.transform.position.y+1,"easetype",iTween.EaseType.linear,"time",0.5f));
		GameObject stalk = GameObject.Find (name);
		yield return new WaitForSeconds (0.5f);
		stalk.transform.parent = wheat_cutter_2.gameObject.transform;
	}

	/// <summary>
	/// Same scheme as the other first-machine handlers, adding the cutting sound and the smoke of
	/// cutter 1.
	/// </summary>
	public void wheat_1_pointer_down()
	{
		click_sound.Play ();
		hit_1.Play ();
		tractor_sound.Play ();
		wheat_cutting.Play ();

		if (active_machine == 1)
		{
			wheat_smoke.Play ();
			if (wheat_ch)
			{
				iTween.Resume (c_tyre_1.gameObject);
				iTween.Resume (c_tyre_2.gameObject);
				iTween.Resume (c_tyre_3.gameObject);
				iTween.Resume (camera.gameObject);
				wheat_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (wheat_cutter_1.gameObject);
			}
			else if(!wheat_ch)
			{
				iTween.Resume (c_tyre_1.gameObject);
				iTween.Resume (c_tyre_2.gameObject);
				iTween.Resume (c_tyre_3.gameObject);
				wheat_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (wheat_cutter_1.gameObject);
			}
		}

	}

	/// <summary>
	/// Cutter 2 counterpart, moving only when active_machine is 2.
	/// </summary>
	public void wheat_2_pointer_down()
	{

		if (active_machine == 2)
		{
			wheat_smoke_2.Play ();
			if (wheat_ch)
			{
				iTween.Resume (c_tyre_4);
				iTween.Resume (c_tyre_5);
				iTween.Resume (c_tyre_6);
				iTween.Resume (camera.gameObject);
				wheat_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (wheat_cutter_2.gameObject);
			}
			else if(!wheat_ch)
			{
				iTween.Resume (c_tyre_4);
				iTween.Resume (c_tyre_5);
				iTween.Resume (c_tyre_6);
				wheat_stearing.GetComponent<Animator> ().enabled = true;
				iTween.Resume (wheat_cutter_2.gameObject);
			}
		}

	}

	/// <summary>
	/// Release handler for both cutters; it stops the cutting effects and pauses all six tyres,
	/// both cutters and the camera.
	/// </summary>
	public void wheat_1_pointer_up()
	{
		tractor_sound.Play ();
		wheat_cutting.Stop ();
		tractor_sound.Stop ();
		wheat_smoke.Stop ();
		wheat_smoke_2.Stop ();
		iTween.Pause (c_tyre_1);
		iTween.Pause (c_tyre_2);
		iTween.Pause (c_tyre_3);
		iTween.Pause (c_tyre_4);
		iTween.Pause (c_tyre_5);
		iTween.Pause (c_tyre_6);
		iTween.RotateTo (wheat_stearing.gameObject,iTween.Hash("z",0,"easetype",iTween.EaseType.linear,"time",0.2f));
		wheat_stearing.GetComponent<Animator> ().enabled = false;
		iTween.Pause (camera.gameObject);
		iTween.Pause (wheat_cutter_1.gameObject);
		iTween.Pause (wheat_cutter_2.gameObject);
	}

	/// <summary>
	/// Runs at the end of cutter 1's approach. It queues the paused camera pan and the 5 s crossing
	/// to x = 18.29, then sets wheat_ch.
	/// </summary>
	void on_complete_wheat_half()
	{
		iTween.Pause (c_tyre_1);
		iTween.Pause (c_tyre_2);
		iTween.Pause (c_tyre_3);
		iTween.Pause (c_tyre_4);
		iTween.Pause (c_tyre_5);
		iTween.Pause (c_tyre_6);
		iTween.MoveTo (camera.gameObject, iTween.Hash ("x",9.53f,"easetype",iTween.EaseType.linear,"time",4.0f));
		iTween.Pause (camera.gameObject);
		iTween.MoveTo (wheat_cutter_1.gameObject, iTween.Hash ("x", 18.29f, "easetype", iTween.EaseType.linear, "time", 5, "oncomplete", "on_complete_wheat_tractor_1", "oncompletetarget", gameObject));
		iTween.Pause (wheat_cutter_1);

		wheat_ch = true;
		wheat_stearing.GetComponent<Animator> ().enabled = false;
	}

	/// <summary>
	/// Runs at the end of cutter 2's approach. It queues the paused 3 s pan to x = 0 and the 4 s
	/// crossing to x = -8.61.
	/// </summary>
	void on_complete_wheat_half_2()
	{
		iTween.Pause (c_tyre_1);
		iTween.Pause (c_tyre_2);
		iTween.Pause (c_tyre_3);
		iTween.Pause (c_tyre_4);
		iTween.Pause (c_tyre_5);
		iTween.Pause (c_tyre_6);
		iTween.MoveTo (camera.gameObject, iTween.Hash ("x",0f,"easetype",iTween.EaseType.linear,"time",3.0f));
		iTween.Pause (camera.gameObject);
		iTween.MoveTo (wheat_cutter_2.gameObject, iTween.Hash ("x",-8.61f,"easetype", iTween.EaseType.linear, "time",4.0f, "oncomplete", "on_complete_wheat_tractor_2","oncompletetarget",gameObject));
		iTween.Pause (wheat_cutter_2);

		wheat_ch = true;
		wheat_stearing.GetComponent<Animator> ().enabled = false;
	}

	/// <summary>
	/// Ends cutter 1's crossing; control passes to cutter 2, whose approach to x = 9.72 waits
	/// paused.
	/// </summary>
	void on_complete_wheat_tractor_1()
	{
		wheat_stearing.GetComponent<Animator> ().enabled = false;
		iTween.Pause (camera.gameObject);
		iTween.Pause (wheat_cutter_1.gameObject);
		wheat_ch = false;
		iTween.MoveTo (wheat_cutter_2.gameObject,iTween.Hash("x",9.72f,"easetype",iTween.EaseType.linear,"time",2,"oncomplete","on_complete_wheat_half_2","oncompletetarget",gameObject));
		iTween.MoveTo (camera.gameObject,iTween.Hash("x",0f,"easetype",iTween.EaseType.linear,"time",4.0f));
		iTween.Pause (wheat_cutter_2);
		iTween.Pause (camera.gameObject);
		active_machine = 2;

	}

	/// <summary>
	/// Ends cutter 2's crossing. It resets both cutters to (-8.69, 0) and (18.36, 0.8) and gives
	/// control to cutter 1. It then replays the pass once, or hides the cutters and shows the Next
	/// button.
	/// </summary>
	void on_complete_wheat_tractor_2()
	{
		wheat_stearing.GetComponent<Animator> ().enabled = false;
		iTween.Pause (camera.gameObject);
		iTween.Pause (wheat_cutter_2.gameObject);
		wheat_ch = false;
		iTween.Pause (wheat_cutter_2);
		iTween.Pause (camera.gameObject);

		wheat_cutter_1.gameObject.transform.position=new Vector3 (-8.69f,0,0);
		wheat_cutter_2.gameObject.transform.position=new Vector3 (18.36f,0.8f,0);

		active_machine = 1;

		if (!ep_5)
		{
			iTween.MoveTo (wheat_cutter_1.gameObject, iTween.Hash ("x", -0.3f, "easetype", iTween.EaseType.linear, "time", 2.0f, "oncomplete", "on_complete_wheat_half", "oncompletetarget", gameObject));
			iTween.Pause (wheat_cutter_1);

			ep_5 = true;
		}
		else if(ep_5)
		{
			wheat_smoke.Stop ();
			wheat_smoke_2.Stop ();
			wheat_cutter_1.SetActive (false);
			wheat_cutter_2.SetActive (false);
			wheat_stearing.SetActive (false);

			appear_next_level_button ();
		}
	}


	/// <summary>
	/// Calls SolbeRel.play_particle for the names c_1 through c_8, eight calls in all, then plays
	/// the spiral burst and sounds. It shows Next_button and pulses its scale toward 0.6 and back
	/// forever.
	/// </summary>
	void appear_next_level_button()
	{
		tractor_sound.Stop ();
		for (int i = 1; i <= 8; i++)
		{
			SolbeRel.play_particle ("c_" +i);
		}

		spiral.Play ();
		par_sound.Play ();
		fantastic.Play ();
		Next_button.gameObject.SetActive (true);
		iTween.ScaleTo (Next_button.gameObject,iTween.Hash("x",0.6f,"y",0.6f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
	}

	/// <summary>
	/// Plays the click sound and hit_2, then waits 0.5 s so they can start before the scene
	/// changes. It stores 2 in LoadingScene.SceneNumber before loading the scene named
	/// LoadingScene.
	/// </summary>
	IEnumerator Next_level()
	{
		click_sound.Play ();
		hit_2.Play ();
		yield return new WaitForSeconds (0.5f);
		LoadingScene.SceneNumber = 2;
		SceneManager.LoadScene ("LoadingScene");
	}
}
