/*
 * Drives the pause script on a built stage, through its public calls and the Escape key. Escape
 * presses the key and then steps one frame, because the engine clears the press at the end of
 * every Step. A level change shows up as the loading level 34 after one Step and as the target
 * level after the next.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PauseScriptTests : StageTest
{
	void Play (int level = 1)
	{
		Stage.Open (level);
		Stage.Run (2);
	}

	void Escape ()
	{
		Input.Press (KeyCode.Escape);
		Engine.Step ();
	}

	Transform Retire {
		get { return Stage.pauseRoot.transform.Find ("Retire"); }
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void EscapePausesTheGame (bool arcade)
	{
		StageArcade.ArcadeMode = arcade;
		Play ();
		Escape ();
		Assert.Equal (0f, Time.timeScale);
		Assert.True (AudioListener.pause);
		Assert.True (Stage.pauseRoot.activeInHierarchy);
		Assert.False (Stage.gameRoot.activeInHierarchy);
		Assert.Equal (arcade, Retire.gameObject.activeInHierarchy);
		Assert.Equal (arcade ? "RESTART" : "", Retire.Find ("Label").GetComponent<UILabel> ().text);
	}

	[Fact]
	public void RestoreGameResumes ()
	{
		Play ();
		Escape ();
		Stage.pause.RestoreGame ();
		Assert.Equal (1f, Time.timeScale);
		Assert.False (AudioListener.pause);
		Assert.False (Stage.pauseRoot.activeInHierarchy);
		Assert.True (Stage.gameRoot.activeInHierarchy);
	}

	[Fact]
	public void RetireRestartsTheSameStage ()
	{
		StageArcade.ArcadeMode = true;
		Play (5);
		Stage.pause.FreezeGame ();
		// Freezing twice still leaves a single click handler, because EventDelegate.Set clears the
		// list before adding.
		Stage.pause.FreezeGame ();
		List<EventDelegate> onClick = Retire.GetComponent<UIButton> ().onClick;
		Assert.Single (onClick);
		EventDelegate.Execute (onClick);
		// This Step loads level 34. On the next Step, the loading object's Start requests
		// loadHandler.LivelloDaCaricare and the same frame loads it, so reaching level 5 requires
		// that value to be 5.
		Engine.Step ();
		Assert.Equal (34, Application.loadedLevel);
		Assert.Equal (1f, Time.timeScale);
		Engine.Step ();
		Assert.Equal (5, Application.loadedLevel);
		Assert.NotNull (GameObject.Find ("Car"));
	}

	[Fact]
	public void EscapeWhilePausedGoesToTheMainMenu ()
	{
		Play ();
		Escape ();
		Escape ();
		Assert.Equal (34, Application.loadedLevel);
		Assert.Equal (1f, Time.timeScale);
		Engine.Step ();
		// Level 0 is the main menu, for which Stage builds nothing.
		Assert.Equal (0, Application.loadedLevel);
	}

	[Theory]
	[InlineData (1, false)]
	[InlineData (5, true)]
	public void ChangeCamCyclesChaseHoodCockpit (int level, bool flareListed)
	{
		Play (level);
		FlareLayer flare = Stage.chase.GetComponent<FlareLayer> ();
		GameObject rpm = Stage.gameRoot.transform.Find ("Rpm").gameObject;
		// cameraFav steps through 0, 1, 2 and back to 0: hood, then cockpit, then chase.
		Stage.pause.ChangeCam ();
		Assert.Equal (1, PlayerPrefs.GetInt ("cameraFav"));
		Assert.Same (Stage.hood.transform, Stage.chase.transform.parent);
		Assert.False (Stage.chase.GetComponent<CamSmoothFollow> ().enabled);
		Assert.False (Stage.chase.GetComponent<SphereCollider> ().enabled);
		Assert.Same (Stage.car.transform, Stage.rain.transform.parent);
		// Level 5 turns the chase camera's flare off on the hood view; level 1 leaves it on.
		Assert.Equal (!flareListed, flare.enabled);
		Stage.pause.ChangeCam ();
		Assert.Equal (2, PlayerPrefs.GetInt ("cameraFav"));
		Assert.True (Stage.cockpit.activeInHierarchy);
		Assert.False (Stage.chase.activeInHierarchy);
		Assert.False (rpm.activeInHierarchy);
		Stage.pause.ChangeCam ();
		Assert.Equal (0, PlayerPrefs.GetInt ("cameraFav"));
		Assert.False (Stage.cockpit.activeInHierarchy);
		Assert.True (Stage.chase.activeInHierarchy);
		Assert.True (rpm.activeInHierarchy);
		Assert.True (Stage.chase.GetComponent<CamSmoothFollow> ().enabled);
		Assert.Same (Stage.chase.transform, Stage.rain.transform.parent);
		Assert.True (flare.enabled);
	}

	[Theory]
	[InlineData (2, true)]
	[InlineData (0, false)]
	public void SavedCameraIsRestored (int saved, bool cockpit)
	{
		// Set before the stage opens, so the first frames apply the saved view.
		PlayerPrefs.SetInt ("cameraFav", saved);
		Play ();
		Assert.Equal (cockpit, Stage.cockpit.activeInHierarchy);
		Assert.Equal (!cockpit, Stage.chase.activeInHierarchy);
	}
}
