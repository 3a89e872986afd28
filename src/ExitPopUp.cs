/*
 * Shows an exit confirmation panel when Escape is held and hides the main page's play, rate and
 * more-fun objects while it is open. Each opening gives the panel background a random tint from
 * arrayOfColors. NoButton undoes this: it resets the tint to white, hides the panel and shows the
 * same objects again. YesButton quits the application. The panel's active state acts as the shared
 * flag that stops Update from reopening it on every frame while Escape stays held.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ExitPopUp : MonoBehaviour {

public GameObject ExitPopBg;
public GameObject playOfMainPage;
public GameObject rateOfMainPage;
public GameObject moreFunOfMainPage;
public AudioSource buttonAudioSource;
public AudioClip buttonClickSound;
public Color[] arrayOfColors = new Color[7];

public string RateUs_Android;
public string MoreFun_Android;
public string RateUs_iOS;
public string MoreFun_iOS;

	// Use this for initialization
	void Start ()
	{
		// The panel starts hidden, so the activeSelf check in Update lets the first Escape press
		// open it.
		ExitPopBg.SetActive(false);
	}

	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKey(KeyCode.Escape) && !ExitPopBg.activeSelf){
			// The integer overload of Random.Range excludes the upper bound, so the index runs
			// from 0 to Length-1; an empty array would throw here.
			ExitPopBg.GetComponent<Image>().color = arrayOfColors[Random.Range(0, arrayOfColors.Length)];
			Debug.Log("Exit Button Pressed");
			ExitPopBg.SetActive(true);
			if(playOfMainPage != null)
            {
				playOfMainPage.SetActive(false);
            }
			if(rateOfMainPage != null)
            {
				rateOfMainPage.SetActive(false);
            }
			if(moreFunOfMainPage != null)
            {
				moreFunOfMainPage.SetActive(false);
            }
		   }
		}

	 public void YesButton()
	{
		buttonAudioSource.PlayOneShot(buttonClickSound);
		Application.Quit();
	}

	public void	NoButton()
	{
		buttonAudioSource.PlayOneShot(buttonClickSound);
		// Resetting to white means the next opening always starts from a fresh random tint.
		ExitPopBg.GetComponent<Image>().color = Color.white;
		ExitPopBg.SetActive(false);
		if(playOfMainPage != null)
		{
			playOfMainPage.SetActive(true);
		}
		if(rateOfMainPage != null)
		{
			rateOfMainPage.SetActive(true);
		}
		if(moreFunOfMainPage != null)
		{
			moreFunOfMainPage.SetActive(true);
		}
	}

	public void rateButton()
	{
		buttonAudioSource.PlayOneShot(buttonClickSound);
		Application.OpenURL(RateUs_Android);
	}

	public void moreFunButton()
	{
		buttonAudioSource.PlayOneShot(buttonClickSound);
		Application.OpenURL(MoreFun_Android);
	}
}
