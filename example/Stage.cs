/*
 * Builds and steps the stage that the game's scripts run in. Open installs Load as the engine's
 * scene builder, asks for a level and steps one frame; at the end of that frame the engine clears
 * the scene and calls Load. Run then steps further frames. Load gives level 34 a loading object,
 * level 0 nothing, and any other level the stage that Build assembles, whose key objects go into
 * the static fields for callers to reach.
 */
using UnityEngine;

/// <summary>
/// The engine's part: the stage scene as its scene file holds it, the loading scene (level 34),
/// and nothing for the main menu (level 0), which is not part of these scripts.
/// </summary>
public static class Stage
{
	public static GameObject car, uiRoot, pauseRoot, gameRoot, chase, hood, cockpit, rain;
	public static Navigatore navi;
	public static PauseScript pause;
	public static PilotiSovraImpr crew;
	public static PhotoHandler photo;

	/// <summary>
	/// Loads a level as the game does, and runs the frame that replaces the scene.
	/// </summary>
	public static void Open (int level)
	{
		// Set before the request, because the engine calls loadScene whenever a level is pending
		// at the end of a frame.
		Application.loadScene = Load;
		Application.LoadLevel (level);
		// After this frame the scene exists, but no Start has run yet; that takes one more Step.
		Engine.Step ();
	}

	/// <summary>
	/// Each frame is 0.02 s of game time at time scale 1, so Run (100) covers 2 s.
	/// </summary>
	public static void Run (int frames)
	{
		for (int i = 0; i < frames; i++) {
			Engine.Step ();
		}
	}

	static void Load (int level)
	{
		// The loading object's Start runs on the next frame and requests the level in
		// loadHandler.LivelloDaCaricare.
		if (level == 34) {
			new GameObject ("Loading").AddComponent<loadHandler> ();
		} else if (level != 0) {
			Build ();
		}
	}

	static GameObject Child (GameObject parent, string name)
	{
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}

	// The Inspector clips: 1.5 s of silence each.
	static AudioClip Clip (string name)
	{
		return AudioClip.Create (name, 66150, 1, 44100, false);
	}

	static void Build ()
	{
		car = new GameObject ("Car") { tag = "Car" };
		car.AddComponent<CarDynamics> ();
		navi = car.AddComponent<Navigatore> ();
		// Thirteen call clips, named "call 0" to "call 12", so each clip's index shows in its
		// name.
		navi.inst = new AudioClip[13];
		for (int i = 0; i < 13; i++) {
			navi.inst [i] = Clip ("call " + i);
		}
		navi.cazzoFai = new[] { Clip ("useBrakes"), Clip ("weneedthecar"), Clip ("whogaveyoulic"), Clip ("westillalive") };
		navi.tooSlow = Clip ("push");
		navi.conto = Clip ("Countdown");
		hood = Child (car, "hoodCam");
		hood.tag = "hoodCam";
		cockpit = Child (car, "CockpitCam");
		cockpit.tag = "CockpitCam";
		cockpit.AddComponent<Camera> ();
		cockpit.AddComponent<FlareLayer> ();

		uiRoot = new GameObject ("UI Root");
		uiRoot.AddComponent<TouchGestion> ();
		Child (uiRoot, "wway");

		pauseRoot = new GameObject ("PauseRoot");
		// Each button gets a child named "Label" with a UILabel; only Retire also gets a UIButton.
		foreach (string button in new[] { "Resume", "MainMenu", "Retire" }) {
			Child (Child (pauseRoot, button), "Label").AddComponent<UILabel> ();
		}
		pauseRoot.transform.Find ("Retire").gameObject.AddComponent<UIButton> ();
		// Starts hidden, so it and its children drop out of GameObject.Find and report
		// activeInHierarchy as false.
		pauseRoot.SetActive (false);
		gameRoot = new GameObject ("GameRoot");
		Child (gameRoot, "Rpm");

		chase = new GameObject ("Main Camera") { tag = "MainCamera" };
		chase.AddComponent<Camera> ();
		chase.AddComponent<SphereCollider> ();
		chase.AddComponent<CamSmoothFollow> ();
		chase.AddComponent<FlareLayer> ();
		rain = Child (chase, "Rain");
		pause = new GameObject ("PauseScript").AddComponent<PauseScript> ();
		pause.PauseRoot = pauseRoot;
		pause.GameRoot = gameRoot;
		pause.cameraExt = chase;
		pause.rain = rain;

		crew = new GameObject ("Piloti").AddComponent<PilotiSovraImpr> ();
		crew.gameObject.AddComponent<TweenPosition> ();
		crew.DriverFlag = Child (crew.gameObject, "DriverFlag").AddComponent<UISprite> ();
		crew.CoDriverFlag = Child (crew.gameObject, "CoDriverFlag").AddComponent<UISprite> ();
		// Placeholder values; after the first frame the tests expect the saved crew, or "" and
		// "0", in their place.
		crew.DriverFlag.spriteName = crew.CoDriverFlag.spriteName = "0";
		crew.Driver = Child (crew.gameObject, "Driver").AddComponent<UILabel> ();
		crew.CoDriver = Child (crew.gameObject, "CoDriver").AddComponent<UILabel> ();
		crew.Driver.text = crew.CoDriver.text = "Name";
		new GameObject ("ContenitoreInfo").AddComponent<TweenPosition> ();
		Child (new GameObject ("TapToGo"), "Label").AddComponent<UILabel> ();

		photo = new GameObject ("PhotoHandler").AddComponent<PhotoHandler> ();
		photo.mainRoot = new GameObject ("MainRoot");
		photo.picRoot = new GameObject ("PicRoot");
		photo.picRoot.SetActive (false);
	}
}
