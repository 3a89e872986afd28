/*
 * Runs the title screen. It shows a banner and plays a timed iTween intro for the sun, the
 * character, the title and the buttons. It also holds coroutines for the play, rate and more-games
 * buttons. The play coroutine sets LoadingScene.SceneNumber to 1 and loads LoadingScene, which
 * then opens Scene_2.
 */
using UnityEngine;
using System.Collections;
using solberel_namespace;
using UnityEngine.SceneManagement;

public class Scene_1 : MonoBehaviour {
	public GameObject character_1,title,play_but,rate_us,more_fun,sun,play;
	public AudioSource par_sound,click_sound,nice_sound;
	public  ParticleSystem hit_1,hit_2,hit_3;

	// Use this for initialization
	void Start () {
		DorbeVan.ShowAddBanner (DorbeVan.TeldetixAdPostion.Bottom);
		StartCoroutine (Objects_coming ());
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Timeline: the sun and the character start at 0s, the title drops at 3s, the rate and
	/// more-fun buttons arrive at 4s, and the play button slides in and starts pulsing at 6s.
	/// </summary>
	IEnumerator Objects_coming(){
		iTween.RotateBy(sun.gameObject, iTween.Hash("z", 10f, "easetype", iTween.EaseType.linear, "speed", 50.0f, "looptype", iTween.LoopType.pingPong));
		iTween.ScaleTo(sun.gameObject, iTween.Hash("x", 0.8f,"y", 0.8f ,"easetype", iTween.EaseType.linear,"time", 0.5f, "looptype", iTween.LoopType.pingPong ));
		iTween.MoveTo (sun.gameObject, iTween.Hash ("y",2.6f, "time",1.0f , "easetype", iTween.EaseType.easeOutBounce));
		iTween.MoveTo (character_1.gameObject, iTween.Hash ("x",-3.03f, "time",2.0f , "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (3);
		iTween.MoveTo (title.gameObject, iTween.Hash ("y",0f, "time",2.0f , "easetype", iTween.EaseType.easeOutBounce));
		yield return new WaitForSeconds (1);
		// This is a single shake before the button moves; the looping shake at the end keeps it
		// wobbling after it arrives.
		iTween.ShakeRotation(play_but.gameObject, iTween.Hash("z", 5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (rate_us.gameObject, iTween.Hash ("x",-0.83f,"y",-2.69f, "time",2.0f , "easetype", iTween.EaseType.easeOutBounce));
		iTween.MoveTo (more_fun.gameObject, iTween.Hash ("x",3.42f,"y",-2.69f, "time",2.0f , "easetype", iTween.EaseType.easeOutBounce));
		yield return new WaitForSeconds (2);
		iTween.ScaleTo(play.gameObject, iTween.Hash("x", 0.8f,"y", 0.8f ,"easetype", iTween.EaseType.linear,"time", 0.5f, "looptype", iTween.LoopType.pingPong ));
		iTween.MoveTo (play_but.gameObject, iTween.Hash ("x",0.86f, "time",2.0f , "easetype", iTween.EaseType.spring));
		iTween.ShakeRotation(play_but.gameObject, iTween.Hash("z", 10f, "easetype", iTween.EaseType.linear , "looptype", iTween.LoopType.loop ));
	}
	IEnumerator play_but_fun()
	{
		click_sound.Play ();
		hit_1.Play ();
		// Disabling the button stops a second tap from starting another load during the
		// half-second wait.
		play_but.gameObject.GetComponent<tk2dButton> ().enabled = false;
		yield return new WaitForSeconds (0.5f);
		// LoadingScene maps 1 to Scene_2.
		LoadingScene.SceneNumber = 1;
		SceneManager.LoadScene("LoadingScene");
	}

	IEnumerator rate_us_but_fun()
	{
		click_sound.Play ();
		hit_2.Play ();
		// The half-second delay lets the click sound and the particle effect play before the link
		// opens.
		yield return new WaitForSeconds (0.5f);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.millgame");
	}

	IEnumerator more_games_but_fun()
	{
		click_sound.Play ();
		hit_3.Play ();
		yield return new WaitForSeconds (0.5f);
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=ExampleStudio");
	}
	
}
