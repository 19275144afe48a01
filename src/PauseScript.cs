/*
 * Runs the in-race pause menu and the camera modes. Start finds the car, HUD, hood anchor and
 * cockpit camera, and marks ten specific levels in which the exterior camera's flare is toggled
 * with the camera mode. Update applies the saved camera preference once the chase camera's follow
 * script is active, and maps Escape to pause or, when already paused, to leaving for the menu.
 * Leaving or restarting stores the target level in loadHandler.LivelloDaCaricare and loads scene
 * 34. ChangeCam cycles chase, hood, cockpit and back, saving the mode in "cameraFav" as 0, 1 or 2.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour
{
	
	public GameObject PauseRoot;
	public GameObject rain;
	public GameObject GameRoot;
	public GameObject cameraExt;
	public GameObject cameraInt;
	public Transform carParent;
	public Transform hoodCam;
	/// <summary>
	/// True whenever a rain object is assigned; ChangeCam then moves the rain with the active view.
	/// </summary>
	private bool ItsRaining;
	public Transform retire;
	private GameObject hud;
	private Transform resumeButt;
	private UILabel resumeLb;
	private UIButton retireBut;
	private UILabel retirelb;
	private Transform MainMenuButt;
	private UILabel menuLb;
	bool soloUno;
	/// <summary>
	/// 0 while the exterior camera is in chase mode and 1 once it has been moved to the hood. It
	/// stays 1 while the cockpit is shown, and the return to chase resets it.
	/// </summary>
	int ExtCamCon;
	public CamSmoothFollow instance;
	public SphereCollider sfera;
	public FlareLayer abbaglioExt;
	
	bool NonMiAbb;
	bool firstChange;
	
	void Start ()
	{
		
		
		
		// This level list is repeated, negated, in the cockpit flare check below; the two must be
		// kept in step.
		if (Application.loadedLevel == 5 || Application.loadedLevel ==6 
			|| Application.loadedLevel == 11 || Application.loadedLevel== 12
			|| Application.loadedLevel == 17 || Application.loadedLevel== 18 
			|| Application.loadedLevel == 23 || Application.loadedLevel== 24 
			|| Application.loadedLevel == 29 || Application.loadedLevel== 30) {
			NonMiAbb = true;
		}
		
		if (rain == null) {
			
			ItsRaining = false;
		} else {
			
			ItsRaining = true;
		}
		
		carParent = GameObject.FindGameObjectWithTag ("Car").transform;
		hud = getChildGameObject (GameRoot, "Rpm");
		hoodCam = GameObject.FindGameObjectWithTag ("hoodCam").transform;
		sfera = cameraExt.GetComponent<SphereCollider> ();
		instance = cameraExt.GetComponent<CamSmoothFollow> ();
		abbaglioExt = cameraExt.GetComponent<FlareLayer> ();
		
		// When not assigned, the cockpit camera is found by tag before being deactivated, since
		// FindGameObjectWithTag skips inactive objects. It copies the exterior camera's clear
		// flags, background and far plane so both views match.
		if (cameraInt == null) {
			cameraInt = GameObject.FindGameObjectWithTag ("CockpitCam");
			cameraInt.GetComponent<Camera> ().enabled = true;
			cameraInt.SetActive (false);
			cameraInt.GetComponent<Camera> ().clearFlags = cameraExt.GetComponent<Camera> ().clearFlags;
			cameraInt.GetComponent<Camera> ().backgroundColor = cameraExt.GetComponent<Camera> ().backgroundColor;
			cameraInt.GetComponent<Camera> ().farClipPlane = cameraExt.GetComponent<Camera> ().farClipPlane;
			
			
			if (Application.loadedLevel != 5 && Application.loadedLevel != 6 && 
				Application.loadedLevel != 11 && Application.loadedLevel != 12 && 
				Application.loadedLevel != 17 && Application.loadedLevel != 18 && 
				Application.loadedLevel != 23 && Application.loadedLevel != 24 &&
				Application.loadedLevel != 29 && Application.loadedLevel != 30) {
				
				FlareLayer abbaglioInt = cameraInt.GetComponent<FlareLayer> ();
				abbaglioInt.enabled = true;
			}
			
		}
		cameraExt.AddComponent<TFCameraHelper> ();
		cameraInt.AddComponent<TFCameraHelper> ();
		
		
	}
	
	
	/// <summary>
	/// Searches the object and its active descendants, itself included, and returns the first with
	/// the exact name, or null.
	/// </summary>
	public static GameObject getChildGameObject (GameObject fromGameObject, string withName)
	{
		Transform[] ts = fromGameObject.transform.GetComponentsInChildren<Transform> ();
		foreach (Transform t in ts) {
			if (t.gameObject.name == withName) {
				return t.gameObject;
			}
		}
		return null;
	}
	
	
	
	/// <summary>
	/// Replays the saved mode from the chase view by calling ChangeCam 0, 1 or 2 times. For
	/// example, pref 2 goes to hood (pref 1), then to cockpit (pref 2). firstChange is set first so
	/// this runs only once.
	/// </summary>
	private void ChangeMyCam ()
	{
		firstChange = true;
		int prefs = PlayerPrefs.GetInt ("cameraFav");
		if (prefs == 0)
			return;
		if (prefs == 1) {
			this.ChangeCam (); 
			return;
		}
		
		if (prefs == 2) {
			this.ChangeCam (); 
			this.ChangeCam (); 
		}
		
	}

	
	private void Update ()
	{
		// The preference is applied only after the follow script is active and enabled.
		if (instance.isActiveAndEnabled && !firstChange) {
			ChangeMyCam ();				
		}

		// Escape pauses while playing, but while paused it goes to the main menu instead of
		// resuming.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (PauseRoot.activeInHierarchy) {
				ToMainMenu ();
			} else {
				FreezeGame ();
			}
		}
	}
	
	
	public void FreezeGame ()
	{
		
		
		// The buttons are looked up by child name on every pause; each needs a "Label" child.
		resumeButt = PauseRoot.transform.Find ("Resume");
		resumeLb = resumeButt.Find ("Label").GetComponent<UILabel> ();
		
		
		MainMenuButt = PauseRoot.transform.Find ("MainMenu");
		menuLb = MainMenuButt.Find ("Label").GetComponent<UILabel> ();
		
		menuLb.color = Color.white;
		resumeLb.color = Color.white;
		
		
		retire = PauseRoot.transform.Find ("Retire");
		retireBut = retire.GetComponent<UIButton> ();
		// EventDelegate.Set replaces earlier handlers, so repeated pauses do not stack restart
		// calls.
		EventDelegate.Set (retireBut.onClick, delegate ()
		                   {
			ResetGame ();
			});
		
		
		if (StageArcade.ArcadeMode) {

			
			retirelb = retire.Find ("Label").GetComponent<UILabel> ();
			retirelb.text = "RESTART";
			retirelb.color = Color.white;
		} else {
			retire.gameObject.SetActive (false);
		}
			
		
		
		// A time scale of 0 stops scaled time and physics, and pausing the listener silences all
		// audio until RestoreGame or a level load resets both.
		Time.timeScale = 0;
		AudioListener.pause = true;
		PauseRoot.SetActive (true);
		GameRoot.SetActive (false);
		
	}
	
	public void ResetGame ()
	{
		
		// Time scale and audio pause persist across scene loads, so they are restored before
		// loading.
		Time.timeScale = 1;
		AudioListener.pause = false;
		
		loadHandler.LivelloDaCaricare = Application.loadedLevel;
		Application.LoadLevel (34);
	}
	
	public void ToMainMenu ()
	{
		Time.timeScale = 1;
		AudioListener.pause = false;
		loadHandler.LivelloDaCaricare = 0;
		
		Application.LoadLevel (34);
		
	}
	
	public void RestoreGame ()
	{
		Time.timeScale = 1;
		AudioListener.pause = false;
		PauseRoot.SetActive (false);
		GameRoot.SetActive (true);
	}
	
	
	public void ChangeCam ()
	{
		// Leaving the cockpit returns to chase: the HUD shows again, the rain is placed 15 units
		// above the exterior camera, and the follow script and collider are re-enabled.
		if (cameraInt.activeInHierarchy) {
			hud.SetActive (true);
			if (ItsRaining) {
				rain.transform.parent = cameraExt.transform;
				rain.transform.localEulerAngles = new Vector3 (0, 0, 0);
				rain.transform.localPosition = new Vector3 (0, 15, 0);
			}
			cameraInt.GetComponent<TFCameraHelper> ().enabled = false;
			cameraExt.GetComponent<TFCameraHelper> ().enabled = true;
			cameraInt.SetActive (false);
			cameraExt.SetActive (true);
			
			if (NonMiAbb) {
				abbaglioExt.enabled = true;
			}
			instance.enabled = true;
			sfera.enabled = true;
			
			
			ExtCamCon = 0;
			PlayerPrefs.SetInt ("cameraFav", 0);
		} else {
			if (ItsRaining) {
				rain.transform.parent = carParent.transform;
				
				rain.transform.localPosition = new Vector3 (0, 10, 20);
				rain.transform.localEulerAngles = new Vector3 (0, 0, 0);
			}
			
			// From hood to cockpit: the HUD is hidden and the exterior camera is detached from the
			// hood before it is deactivated.
			if (ExtCamCon == 1) {
				PlayerPrefs.SetInt ("cameraFav", 2);
				hud.SetActive (false);
				cameraInt.GetComponent<TFCameraHelper> ().enabled = true;
				cameraExt.GetComponent<TFCameraHelper> ().enabled = false;
				cameraInt.SetActive (true);
				cameraExt.SetActive (false);
				cameraExt.transform.parent = null;
				
				
				
			} else if (ExtCamCon == 0) {
				// From chase to hood: the exterior camera is parented to hoodCam at its exact
				// pose, and the follow script and sphere collider are disabled so they do not pull
				// it back.
				PlayerPrefs.SetInt ("cameraFav", 1);
				cameraExt.transform.parent = hoodCam;
				
				cameraExt.transform.position = hoodCam.position;
				cameraExt.transform.rotation = hoodCam.rotation;
				instance.enabled = false;
				sfera.enabled = false;
				if (NonMiAbb) {
					abbaglioExt.enabled = false;
				}
					
				ExtCamCon = 1;
				
				
			}
		}
	}
	
	
}
