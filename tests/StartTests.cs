/*
 * Covers the start-up path. This includes the loading screen that fills its bar and opens the
 * title page, the title page's intro moves and buttons, and its exit pop-up. It also covers the
 * loading screen's ads and scene choice, driven by the static LoadingScene.SceneNumber. Game.Start
 * and Game.Play return what the game printed, so scene changes, ads, opened pages and quitting are
 * all read as output lines. SceneNumber and loadNumber are static and carry over between loads, so
 * each loading test sets SceneNumber just before its load.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartFillsTheBarInAboutFiveSecondsThenOpensTheTitlePage ()
	{
		Assert.Contains ("scene LoadingScene", Game.Start ());
		// At 3.97 s the bar is close to 80 percent and the label shows 80, so it fills at about 20
		// percent a second.
		Game.Play ("wait 3.97");
		Image bar = Game.Get<Image> ("LoadingBar");
		Assert.InRange (bar.fillAmount, 0.795f, 0.805f);
		Assert.Equal ("80", Game.Get<Text> ("percentageText").text);
		// The title page must not open by 4.87 s, but must open by 5.17 s.
		Assert.DoesNotContain ("scene Scene_1", Game.Play ("wait 0.9"));
		Assert.Contains ("scene Scene_1", Game.Play ("wait 0.3"));
	}

	[Fact]
	public void TitleIntroMovesEverythingInAndKeepsThePlayButtonShaking ()
	{
		// Loading the title page itself prints a bottom banner ad.
		Assert.Contains ("ad banner Bottom", Game.Play ("load Scene_1"));
		// 8.2 s lets every intro move finish before any position is read.
		Game.Play ("wait 8.2");
		Assert.Equal (2.6f, Game.Position ("sun").y, 2);
		Assert.Equal (-3.03f, Game.Position ("character_1").x, 2);
		Assert.Equal (0f, Game.Position ("title").y, 2);
		Game.Near (new Vector3 (-0.83f, -2.69f, 0), Game.Position ("rate_us"));
		Game.Near (new Vector3 (3.42f, -2.69f, 0), Game.Position ("more_fun"));
		Assert.Equal (0.86f, Game.Position ("play_but").x, 2);
		// Five samples are taken 0.1 s apart. More than two distinct angles shows the button is
		// still moving, and every angle stays within 10 degrees of upright.
		float[] angles = Enumerable.Range (0, 5).Select (i => {
			Game.Play ("wait 0.1");
			return Game.Named ("play_but").transform.localEulerAngles.z;
		}).ToArray ();
		Assert.True (angles.Distinct ().Count () > 2);
		Assert.All (angles, z => Assert.InRange (z, -10f, 10f));
	}

	[Fact]
	public void PlayClicksDisablesItselfAndOpensScene2ThroughTheLoadingScreen ()
	{
		// The second click must do nothing, because the first one disables the button.
		Game.Play ("load Scene_1", "click play_but", "click play_but");
		Assert.True (Game.Get<AudioSource> ("click_sound").isPlaying);
		Assert.False (Game.Get<tk2dButton> ("play_but").enabled);
		string output = Game.Play ("wait 0.6", "wait 5.5");
		// Exactly one scene LoadingScene line proves the double click started only one load.
		Assert.Single (output.Split ('\n'), line => line == "scene LoadingScene");
		Assert.Contains ("scene Scene_2", output);
	}

	[Fact]
	public void RateUsAndMoreFunOpenTheirStorePagesAfterHalfASecond ()
	{
		Game.Play ("load Scene_1");
		// Nothing opens within 0.4 s of the click, and the store page opens by 0.5 s.
		Assert.DoesNotContain ("open", Game.Play ("click rate_us", "wait 0.4"));
		Assert.Contains ("open https://play.google.com/store/apps/details?id=com.example.millgame", Game.Play ("wait 0.1"));
		Assert.Contains ("open https://play.google.com/store/apps/developer?id=ExampleStudio", Game.Play ("click more_fun", "wait 0.5"));
	}

	[Fact]
	public void ExitPopUpOpensInAColourAndItsButtonsCloseRateMoreAndQuit ()
	{
		Game.Play ("load Scene_1");
		ExitPopUp pop = Game.Get<ExitPopUp> ("ExitPopUp");
		// Escape prints its message, shows the background in a colour taken from arrayOfColors and
		// hides the three title buttons.
		Assert.Contains ("Exit Button Pressed", Game.Play ("key escape"));
		Assert.True (Game.Named ("ExitPopBg").activeSelf);
		Assert.Contains (Game.Get<Image> ("ExitPopBg").color, pop.arrayOfColors);
		Assert.All (new[] { "play_but", "rate_us", "more_fun" }, name => Assert.False (Game.Named (name).activeSelf));
		// No resets the background to white, hides it and brings the buttons back.
		Game.Play ("click no");
		Assert.Equal (Color.white, Game.Get<Image> ("ExitPopBg").color);
		Assert.False (Game.Named ("ExitPopBg").activeSelf);
		Assert.All (new[] { "play_but", "rate_us", "more_fun" }, name => Assert.True (Game.Named (name).activeSelf));
		// The pop-up's rate and more buttons open the pages held in its Android fields.
		string output = Game.Play ("key escape", "click rate", "click more");
		Assert.Contains ("open " + pop.RateUs_Android, output);
		Assert.Contains ("open " + pop.MoreFun_Android, output);
		// Yes prints quit and sets the static Engine.quit flag.
		Assert.Contains ("quit", Game.Play ("click yes"));
		Assert.True (Engine.quit);
	}

	[Fact]
	public void ExitPopUpStaysInItsColourWhileEscapeIsPressedAgain ()
	{
		Game.Play ("load Scene_1", "key escape");
		Color colour = Game.Get<Image> ("ExitPopBg").color;
		// Further presses while the pop-up is open print nothing and keep the colour picked on the
		// first press.
		Assert.DoesNotContain ("Exit Button Pressed", Game.Play ("key escape", "key escape", "key escape"));
		Assert.Equal (colour, Game.Get<Image> ("ExitPopBg").color);
	}

	[Fact]
	public void LoadingScreenShowsItsAdAt80PercentAndOpensTheNextScene ()
	{
		// Scene 3 gives an interstitial, scene 5 a unity ad and scene 4 none. Any ad may appear
		// only between 3.9 s and 4.1 s, as the bar passes 80 percent.
		foreach ((int number, string ad) in new[] { (3, "ad interstitial"), (5, "ad unity"), (4, null) }) {
			LoadingScene.SceneNumber = number;
			int loads = LoadingScene.loadNumber;
			Game.Play ("load LoadingScene");
			string early = Game.Play ("wait 3.9");
			string atEighty = Game.Play ("wait 0.2");
			string rest = Game.Play ("wait 1.2");
			Assert.DoesNotContain ("ad ", early);
			// When no ad is expected, the check becomes an assertion that no ad line at all was
			// printed in that window.
			Assert.Equal (ad != null, atEighty.Contains (ad ?? "ad "));
			// Banner lines are removed first, because only other ads are barred after the 80
			// percent mark.
			Assert.DoesNotContain ("ad ", rest.Replace ("ad banner", ""));
			Assert.Contains ("scene Scene_" + (number + 1), rest);
			// loadNumber is static and must rise by exactly one per load.
			Assert.Equal (loads + 1, LoadingScene.loadNumber);
		}
	}

	[Fact]
	public void LoadingScreenWithASceneNumberOutOfRangeLoadsNothing ()
	{
		// With 11 there is no next scene to open, yet the bar still fills to 100.
		LoadingScene.SceneNumber = 11;
		Game.Play ("load LoadingScene");
		Assert.DoesNotContain ("scene", Game.Play ("wait 6"));
		Assert.Equal (1f, Game.Get<Image> ("LoadingBar").fillAmount);
		Assert.Equal ("100", Game.Get<Text> ("percentageText").text);
	}

	[Fact]
	public void MusicKeepsPlayingAcrossSceneLoads ()
	{
		Game.Play ("load Scene_1");
		AudioSource music = Game.Get<AudioSource> ("music");
		Game.Play ("load Scene_3", "load LoadingScene", "wait 1");
		// The same AudioSource instance is found after two loads, so the music object survives
		// scene changes.
		Assert.Same (music, Game.Get<AudioSource> ("music"));
		Assert.True (music.isPlaying);
	}

	[Fact]
	public void AMistypedLineOrAnUnknownNamePrintsOneLineAndTheGameGoesOn ()
	{
		Game.Play ("load Scene_1");
		// Each bad line prints exactly one message. Carriage returns are removed so the comparison
		// holds on every platform.
		Assert.Equal ("not an action: jump play_but\n", Game.Play ("jump play_but").Replace ("\r", ""));
		Assert.Equal ("no object named nobody\n", Game.Play ("click nobody").Replace ("\r", ""));
		Assert.Equal ("not an action: wait soon\n", Game.Play ("wait soon").Replace ("\r", ""));
		// After the errors, ordinary commands still work.
		Assert.Contains ("open", Game.Play ("click rate_us", "wait 0.5"));
	}
}
