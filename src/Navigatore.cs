/*
 * Acts as a rally co-driver voice for the car it sits on. Start picks a language set of clips from
 * Resources according to the "naviLanguage" pref. Entering a layer-15 trigger whose tag is a
 * number plays that pace note through Parla and shows a matching sign sprite, which Update hides
 * two seconds later. Update also builds that sprite once "UI Root" exists and plays the countdown
 * when the touch controller raises its flag. It nags once when the car stays slow after the
 * countdown, and hard collisions play a reaction clip chosen by impact speed.
 */
using UnityEngine;
using System.Collections;

public class Navigatore : MonoBehaviour
{

	/// <summary>
	/// Created in Start and shared by every voice line, so its isPlaying state decides whether a
	/// pace note waits and whether a collision reaction is skipped.
	/// </summary>
	AudioSource Navivoice;

	/// <summary>
	/// When a language is selected, Start fills indices 0–9 with left/right pairs for grades one to
	/// five (even left, odd right), 10 with jump, 11 with finish and 12 with dontCut. The array is
	/// indexed but never created here, so it must already hold at least 13 slots.
	/// </summary>
	public AudioClip[] inst;
	public GameObject TouchGestion;
	TouchGestion TouchGestionCo;
	/// <summary>
	/// Impact reactions chosen by collision speed band in OnCollisionEnter; it must already hold at
	/// least four slots.
	/// </summary>
	public AudioClip[] cazzoFai;
	public AudioClip tooSlow;
	public AudioClip conto;
	string hitting;
	/// <summary>
	/// Index into inst shared by OnTriggerEnter, DelayVoice and Parla; Parla reads it rather than
	/// taking a parameter.
	/// </summary>
	int tonum;
	bool contoPartito;
	CarDynamics CarDynamicsCo;
	public GameObject CarDynamics;
	
	/// <summary>
	/// Counts consecutive frames spent below the speed threshold, so the nag delay depends on frame
	/// rate: at 60 fps, 1000 frames is about 16.7 seconds.
	/// </summary>
	int offtrig;
	/// <summary>
	/// Keeps the slow-speed nag to one play per slow spell; it is cleared as soon as speed
	/// recovers.
	/// </summary>
	bool cazziato;
	public UIAtlas cartelloAT;
	public GameObject segnale;
	public GameObject ParentRoot;
	public UISprite delSegn;
	public GameObject wway;
	/// <summary>
	/// Set once the sign sprite and wway have been set up; until then Update neither fades the sign
	/// nor mirrors the wrong-way flag.
	/// </summary>
	bool sistemato;
	/// <summary>
	/// Seconds since the last Parla call; the sign is hidden once this passes 2.
	/// </summary>
	float timerSegno;
	
	
	/// <summary>
	/// Holds off the slow-speed check until 5 seconds after the countdown clip starts.
	/// </summary>
	bool aspetta=true;
	
	// Use this for initialization
	void Start ()
	{
		// The inspector value is overwritten, so the CarDynamics component must sit on this same
		// object.
		CarDynamics = this.gameObject;
		CarDynamicsCo = CarDynamics.GetComponent<CarDynamics> ();
		
		// The voice is 2D (spatialBlend 0), so its volume does not change with distance from the
		// listener.
		Navivoice = gameObject.AddComponent<AudioSource> ();
		Navivoice.loop = false;
		Navivoice.volume = 1f;
		Navivoice.playOnAwake = false;
		Navivoice.spatialBlend = 0f;
		Navivoice.panStereo = 0f;
		
		// Values 1 to 4 each load the same clip names from their own folder. Any other value,
		// including a missing key, where GetInt returns 0, keeps the clips assigned in the
		// inspector.
		if (PlayerPrefs.GetInt ("naviLanguage") == 1) 
		{
			inst [0] = Resources.Load ("NaviEs/easyLeft") as AudioClip;
			inst [1] = Resources.Load ("NaviEs/easyRight") as AudioClip;
			inst [2] = Resources.Load ("NaviEs/twoLeft") as AudioClip;
			inst [3] = Resources.Load ("NaviEs/twoRight") as AudioClip;
			inst [4] = Resources.Load ("NaviEs/threeLeft") as AudioClip;
			inst [5] = Resources.Load ("NaviEs/threeRight") as AudioClip;
			inst [6] = Resources.Load ("NaviEs/fourLeft") as AudioClip;
			inst [7] = Resources.Load ("NaviEs/fourRight") as AudioClip;
			inst [8] = Resources.Load ("NaviEs/fiveLeft") as AudioClip;
			inst [9] = Resources.Load ("NaviEs/fiveRight") as AudioClip;
			conto = Resources.Load ("NaviEs/Countdown") as AudioClip;
			inst [10] = Resources.Load ("NaviEs/jump") as AudioClip;
			inst [11] = Resources.Load ("NaviEs/finish") as AudioClip;
			inst [12] = Resources.Load ("NaviEs/dontCut") as AudioClip;
			cazzoFai [0] = Resources.Load ("NaviEs/useBrakes") as AudioClip;
			cazzoFai [1] = Resources.Load ("NaviEs/weneedthecar") as AudioClip;
			cazzoFai [2] = Resources.Load ("NaviEs/whogaveyoulic") as AudioClip;
			cazzoFai [3] = Resources.Load ("NaviEs/westillalive") as AudioClip;
			tooSlow = Resources.Load ("NaviEs/push") as AudioClip;
		}
			
		if (PlayerPrefs.GetInt ("naviLanguage") == 2) {
			inst [0] = Resources.Load ("NaviIt/easyLeft") as AudioClip;
			inst [1] = Resources.Load ("NaviIt/easyRight") as AudioClip;
			inst [2] = Resources.Load ("NaviIt/twoLeft") as AudioClip;
			inst [3] = Resources.Load ("NaviIt/twoRight") as AudioClip;
			inst [4] = Resources.Load ("NaviIt/threeLeft") as AudioClip;
			inst [5] = Resources.Load ("NaviIt/threeRight") as AudioClip;
			inst [6] = Resources.Load ("NaviIt/fourLeft") as AudioClip;
			inst [7] = Resources.Load ("NaviIt/fourRight") as AudioClip;
			inst [8] = Resources.Load ("NaviIt/fiveLeft") as AudioClip;
			inst [9] = Resources.Load ("NaviIt/fiveRight") as AudioClip;
			conto = Resources.Load ("NaviIt/Countdown") as AudioClip;
			inst [10] = Resources.Load ("NaviIt/jump") as AudioClip;
			inst [11] = Resources.Load ("NaviIt/finish") as AudioClip;
			inst [12] = Resources.Load ("NaviIt/dontCut") as AudioClip;
			cazzoFai [0] = Resources.Load ("NaviIt/useBrakes") as AudioClip;
			cazzoFai [1] = Resources.Load ("NaviIt/weneedthecar") as AudioClip;
			cazzoFai [2] = Resources.Load ("NaviIt/whogaveyoulic") as AudioClip;
			cazzoFai [3] = Resources.Load ("NaviIt/westillalive") as AudioClip;
			tooSlow = Resources.Load ("NaviIt/push") as AudioClip;
		}
		if (PlayerPrefs.GetInt ("naviLanguage") == 3) {
			inst [0] = Resources.Load ("NaviPr/easyLeft") as AudioClip;
			inst [1] = Resources.Load ("NaviPr/easyRight") as AudioClip;
			inst [2] = Resources.Load ("NaviPr/twoLeft") as AudioClip;
			inst [3] = Resources.Load ("NaviPr/twoRight") as AudioClip;
			inst [4] = Resources.Load ("NaviPr/threeLeft") as AudioClip;
			inst [5] = Resources.Load ("NaviPr/threeRight") as AudioClip;
			inst [6] = Resources.Load ("NaviPr/fourLeft") as AudioClip;
			inst [7] = Resources.Load ("NaviPr/fourRight") as AudioClip;
			inst [8] = Resources.Load ("NaviPr/fiveLeft") as AudioClip;
			inst [9] = Resources.Load ("NaviPr/fiveRight") as AudioClip;
			conto = Resources.Load ("NaviPr/Countdown") as AudioClip;
			inst [10] = Resources.Load ("NaviPr/jump") as AudioClip;
			inst [11] = Resources.Load ("NaviPr/finish") as AudioClip;
			inst [12] = Resources.Load ("NaviPr/dontCut") as AudioClip;
			cazzoFai [0] = Resources.Load ("NaviPr/useBrakes") as AudioClip;
			cazzoFai [1] = Resources.Load ("NaviPr/weneedthecar") as AudioClip;
			cazzoFai [2] = Resources.Load ("NaviPr/whogaveyoulic") as AudioClip;
			cazzoFai [3] = Resources.Load ("NaviPr/westillalive") as AudioClip;
			tooSlow = Resources.Load ("NaviPr/push") as AudioClip;
		}
		if (PlayerPrefs.GetInt ("naviLanguage") == 4) {
			inst [0] = Resources.Load ("NaviDe/easyLeft") as AudioClip;
			inst [1] = Resources.Load ("NaviDe/easyRight") as AudioClip;
			inst [2] = Resources.Load ("NaviDe/twoLeft") as AudioClip;
			inst [3] = Resources.Load ("NaviDe/twoRight") as AudioClip;
			inst [4] = Resources.Load ("NaviDe/threeLeft") as AudioClip;
			inst [5] = Resources.Load ("NaviDe/threeRight") as AudioClip;
			inst [6] = Resources.Load ("NaviDe/fourLeft") as AudioClip;
			inst [7] = Resources.Load ("NaviDe/fourRight") as AudioClip;
			inst [8] = Resources.Load ("NaviDe/fiveLeft") as AudioClip;
			inst [9] = Resources.Load ("NaviDe/fiveRight") as AudioClip;
			conto = Resources.Load ("NaviDe/Countdown") as AudioClip;
			inst [10] = Resources.Load ("NaviDe/jump") as AudioClip;
			inst [11] = Resources.Load ("NaviDe/finish") as AudioClip;
			inst [12] = Resources.Load ("NaviDe/dontCut") as AudioClip;
			cazzoFai [0] = Resources.Load ("NaviDe/useBrakes") as AudioClip;
			cazzoFai [1] = Resources.Load ("NaviDe/weneedthecar") as AudioClip;
			cazzoFai [2] = Resources.Load ("NaviDe/whogaveyoulic") as AudioClip;
			cazzoFai [3] = Resources.Load ("NaviDe/westillalive") as AudioClip;
			tooSlow = Resources.Load ("NaviDe/push") as AudioClip;
		}
	
	}
	
	
	/// <summary>
	/// Started by Update when the countdown plays; after 5 seconds it enables the slow-speed check.
	/// </summary>
	IEnumerator Aspetta ()
	{
		yield return new WaitForSeconds (5f);
		aspetta = false;
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		
		// Runs only once the sign exists; Parla resets timerSegno, so the sign stays up for 2
		// seconds after the latest note.
		if (sistemato) {
			timerSegno = timerSegno + Time.deltaTime;
			if (timerSegno > 2f) {
				delSegn.alpha = 0;
			}

			// Mirrors the static wrongWay.wrong flag onto the wway indicator every frame.
			if (wrongWay.wrong) {
				wway.SetActive (true);
			} else {
				wway.SetActive (false);
			}


		}
		
		// UI Root may not exist yet, so the lookup is retried each frame. The early return also
		// skips the speed and countdown checks below until it is found.
		if (ParentRoot == null) {
			
			ParentRoot = GameObject.Find ("UI Root");
			if (ParentRoot == null) {
				return;
			}
			
			if (!sistemato) {
			
				// GameObject.Find only returns active objects, so wway is found before it is
				// deactivated; later frames reuse the stored reference.
				wway = GameObject.Find ("wway");
				wway.SetActive (false);
			
				cartelloAT = Resources.Load ("pacenote", typeof(UIAtlas)) as UIAtlas;

			
				// The sign is a new sprite child of UI Root that uses the "pacenote" atlas. It
				// starts invisible and sits 230 units above the root's centre.
				segnale = NGUITools.AddChild (ParentRoot);
				segnale.AddComponent<UISprite> ();
				delSegn = segnale.GetComponent<UISprite> ();
				delSegn.alpha = 0; 

				delSegn.atlas = cartelloAT;

				segnale.transform.localPosition = new Vector3 (0, 230, 0);

				sistemato = true;

			
			}
		}

		
		// The check is skipped while aspetta is still true. When velo is below 10, the frame
		// counter grows; after more than 1000 such frames the push clip plays once.
		if (CarDynamicsCo.velo < 10f && !aspetta) {
			offtrig++;
			if (offtrig > 1000 && !cazziato) {
				Navivoice.clip = tooSlow;
				Navivoice.Play ();
				Debug.Log ("and pla");
				cazziato = true;
			}
		} else {
			// Any frame at speed 10 or above restarts the count and re-arms the nag.
			offtrig = 0;
			cazziato = false;
		}

		
		// The touch controller is taken from the same "UI Root" object, which must carry a
		// TouchGestion component.
		if (TouchGestion == null) {
			
			TouchGestion = GameObject.Find ("UI Root");
			if (TouchGestion != null) {
				TouchGestionCo = TouchGestion.GetComponent<TouchGestion> ();
			}
		} else {
			
			// The conta flag is consumed here, so each raise plays the countdown and starts the
			// 5-second wait only once.
			if (TouchGestionCo.conta) {
				
				StartCoroutine (Aspetta ());
				Navivoice.clip = conto;
				Navivoice.Play ();
				
				
				TouchGestionCo.conta = false;
				
			}
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		
		// Triggers are ignored while driving the wrong way.
		if (!wrongWay.wrong) {
			if (other.gameObject.tag == "Finishsh") {
				// Entering the "Finishsh" trigger mutes the voice, and nothing in this class
				// raises the volume again.
				Navivoice.volume = 0;
			}

			// Pace-note triggers on layer 15 carry their inst index as their tag; int.Parse throws
			// on a non-numeric tag. For example, tag "3" gives tonum 3, the twoRight clip.
			if (other.gameObject.layer == 15) {
				if (this.gameObject.tag == "Car") {
					hitting = other.gameObject.tag;
					tonum = int.Parse (hitting);
					Parla ();
				}
			}
		}
		
	}
	
	/// <summary>
	/// Retry path for a note that arrived while the voice was busy. It restores the captured index,
	/// so a newer trigger in the meantime is overridden. If the voice is still playing, Parla
	/// schedules another retry a second later.
	/// </summary>
	IEnumerator DelayVoice (int call)
	{
		yield return new WaitForSeconds (1f);
		
		tonum = call;
		Parla ();
	}
	
	void Parla ()
	{
		// Reset even when the note is deferred, so the sign's 2-second fade restarts on every
		// attempt.
		timerSegno = 0f;
		if (!Navivoice.isPlaying) {
			
			Navivoice.clip = inst [tonum];
			// Only grade notes 0–9 touch the flip: odd (right) indices mirror the sprite
			// horizontally and even ones clear it.
			if (tonum < 10) {
				if (tonum % 2 != 0) {
					delSegn.flip = UIBasicSprite.Flip.Horizontally;
				} else {
					delSegn.flip = UIBasicSprite.Flip.Nothing;
				}
				
			}
			
			// Each pair of indices maps to one sprite: 0–1 "One", 2–3 "two", 4–5 "three", 6–7
			// "four", 8–9 "five". For example, tonum 7 shows "four" mirrored. Indices 10–12 play
			// audio without changing the sign.
			if (tonum < 2) {
				delSegn.spriteName = "One";
				delSegn.alpha = 1f;
			}
			if (tonum > 1 && tonum < 4) {
				delSegn.spriteName = "two";
				delSegn.alpha = 1f;
			}
			if (tonum > 3 && tonum < 6) {
				delSegn.spriteName = "three";
				delSegn.alpha = 1f;
			}
			if (tonum > 5 && tonum < 8) {
				delSegn.spriteName = "four";
				delSegn.alpha = 1f;
			}
			if (tonum > 7 && tonum < 10) {
				delSegn.spriteName = "five";
				delSegn.alpha = 1f;
			}
			
			Navivoice.Play ();
		} else {
			StartCoroutine (DelayVoice (tonum));
		}
		
	}
	
	/// <summary>
	/// Reacts only to objects not tagged "strada" on layer 0 or 13, and only while the voice is
	/// idle. Only the first contact is checked, and it is skipped when this car's collider in that
	/// contact is on the Wheel layer.
	/// </summary>
	void OnCollisionEnter (Collision hitting)
	{
		Debug.Log (hitting.gameObject.tag);		
		if (hitting.gameObject.tag != "strada") {
			if (hitting.gameObject.layer == 0 || hitting.gameObject.layer == 13) {
				if (!Navivoice.isPlaying) {
					if (hitting.contacts.Length > 0) {
						if (hitting.contacts [0].thisCollider.gameObject.layer != LayerMask.NameToLayer("Wheel")) {
							// Bands are exclusive by speed: 25–30, 30–40, 40–50 and above 50.
							// Exactly 30, 40 or 50 play nothing.
							if (hitting.relativeVelocity.magnitude > 25) {
								if (hitting.relativeVelocity.magnitude < 30) {
									Navivoice.clip = cazzoFai [0];
									Navivoice.Play ();
								}
							}
							if (hitting.relativeVelocity.magnitude > 30) {
								if (hitting.relativeVelocity.magnitude < 40) {
									Navivoice.clip = cazzoFai [1];
									Navivoice.Play ();
								}
							}
							
							// For example, a relative speed of 45 passes only this band and plays
							// cazzoFai[2].
							if (hitting.relativeVelocity.magnitude > 40) {
								if (hitting.relativeVelocity.magnitude < 50) {
									Navivoice.clip = cazzoFai [2];
									Navivoice.Play ();
								}
							}
							if (hitting.relativeVelocity.magnitude > 50) {
								Navivoice.clip = cazzoFai [3];
								Navivoice.Play ();
							}
						}
					}					
				}		
			}		
		}	
	}
}
