/*
 * Fills a loading bar over time and then loads the scene chosen by the static SceneNumber. Other
 * scenes set SceneNumber before they load "LoadingScene", so that static value is how they say
 * where to go next. With LoadingRate at 0.2 per second the bar fills in about 5 seconds. Near 80%
 * it may show one ad, depending on SceneNumber.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour {
	 
	
	// The scene we are loading
	public static int SceneNumber = 0;
	
	/// <summary>
	/// Incremented once per finished load in goToNextScene; this file never reads it.
	/// </summary>
	public static int loadNumber = 0;
	
	public Image LoadingBar;      					// The image we will use as our loading visual
	 float  LoadingRate;
	// Numbers that we will change by time
	private bool barFilled;
	public Text percentageText;

	private bool interstitialLoaded;

	
	void Start()
	{
		// Forces a 1.5 (3:2) aspect ratio on the main camera.
		Camera.main.aspect = 1.5f;
		
		
		LoadingBar.fillAmount = 0;
		LoadingRate = 0.2f;
		barFilled = false;

		interstitialLoaded = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(LoadingBar.fillAmount < 1f)
		{
			LoadingBar.fillAmount += LoadingRate * Time.deltaTime;
			// interstitialLoaded latches after the first ad, so only one ad shows per load.
			// SceneNumber values not listed here, such as 0, show no ad.
			if(LoadingBar.fillAmount * 100 >= 80 && interstitialLoaded == false)
			{
				if(SceneNumber == 3 || SceneNumber == 6 || SceneNumber == 8 || SceneNumber == 10)
				{
					Debug.Log(".....................Google Interstitial Showed.....................");
					interstitialLoaded = true;
					DorbeVan.ShowInterstitial();
				}
				else if(SceneNumber == 5)
				{
					Debug.Log(".....................Unity Interstitial Showed.....................");
					interstitialLoaded = true;
					DorbeVan.ShowUnityAd();
				}
			}
		}
		else if(LoadingBar.fillAmount >= 1 && barFilled == false)
		{
			barFilled = true;
			goToNextScene();
		}
		// "f0" rounds to a whole percent, e.g. a fill of 0.806 displays "81".
		percentageText.text = (LoadingBar.fillAmount * 100).ToString("f0");
	}
	
	void goToNextScene()
	{
		Debug.Log(".....................Loading The Desired Scene.....................");
    	loadNumber = loadNumber + 1;
    	// SceneNumber n loads "Scene_(n+1)", e.g. 10 loads Scene_11. Values outside 0 to 10 load
    	// nothing and leave the screen at 100%.
    	switch(SceneNumber) 
		{
      	case 0:
    		SceneManager.LoadScene("Scene_1");
     		break;
		case 1:
    		SceneManager.LoadScene("Scene_2");
     		break;
		case 2:
    		SceneManager.LoadScene("Scene_3");
     		break;
		case 3:
    		SceneManager.LoadScene("Scene_4");
     		break;
		case 4:
    		SceneManager.LoadScene("Scene_5");
     		break;
		case 5:
    		SceneManager.LoadScene("Scene_6");
     		break;
		case 6:
    		SceneManager.LoadScene("Scene_7");
     		break;
		case 7:
    		SceneManager.LoadScene("Scene_8");
     		break;
		case 8:
    		SceneManager.LoadScene("Scene_9");
     		break;
		case 9:
    		SceneManager.LoadScene("Scene_10");
     		break;
		case 10:
    		SceneManager.LoadScene("Scene_11");
     		break;
		default:
			break;
   		 }
   
	}
}
