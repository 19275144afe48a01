using UnityEngine;

// The start: loads the stage as the menu leaves it, taps for the countdown, drives through a few
// pace notes and pauses, printing what plays and what changes.
PlayerPrefs.SetString ("nome", "Mario Rossi");
PlayerPrefs.SetString ("nomeCo", "Luca Bianchi");
PlayerPrefs.SetInt ("DriverFlag", 12);
PlayerPrefs.SetInt ("CoDriverFlag", 7);
Stage.Open (1);
Stage.Run (2);
Debug.Log ("Crew: " + Stage.crew.Driver.text + " (flag " + Stage.crew.DriverFlag.spriteName + "), "
	+ Stage.crew.CoDriver.text + " (flag " + Stage.crew.CoDriverFlag.spriteName + ")");

Debug.Log ("Tap to go");
Stage.uiRoot.GetComponent<TouchGestion> ().conta = true;
Stage.Run (300);
Stage.car.GetComponent<CarDynamics> ().velo = 80;
UISprite sign = Stage.navi.delSegn;
foreach (string note in new[] { "5", "2", "11" }) {
	GameObject trigger = new GameObject ("Pace note " + note) { tag = note, layer = 15 };
	Stage.car.SendMessage ("OnTriggerEnter", trigger.AddComponent<SphereCollider> ());
	Debug.Log ("Sign: " + sign.spriteName + ", flip " + sign.flip + ", alpha " + sign.alpha);
	Stage.Run (150);
}

Debug.Log ("Escape");
Input.Press (KeyCode.Escape);
Engine.Step ();
Debug.Log ("Time scale " + Time.timeScale + ", audio paused " + AudioListener.pause + ", pause menu shown "
	+ Stage.pauseRoot.activeInHierarchy + ", game HUD shown " + Stage.gameRoot.activeInHierarchy);
