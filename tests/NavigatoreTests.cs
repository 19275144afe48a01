/*
 * Checks the co-driver script on a freshly built stage by sending it the events the engine would
 * send. Drive opens level 1 and runs two frames so that every Start has run, then takes the car's
 * AudioSource as the voice. Trigger sends OnTriggerEnter with a collider on an object of a given
 * tag and layer. Crash sends OnCollisionEnter with a wall's tag and layer, the touching collider's
 * layer and a speed along x. Timing checks count frames of 0.02 s against the 1.5 s clips.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NavigatoreTests : StageTest
{
	AudioSource voice;

	// The stage's first frames build the sign under "UI Root".
	void Drive ()
	{
		Stage.Open (1);
		Stage.Run (2);
		voice = Stage.car.GetComponent<AudioSource> ();
	}

	void Trigger (string tag, int layer = 15)
	{
		GameObject trigger = new GameObject ("Trigger") { tag = tag, layer = layer };
		Stage.car.SendMessage ("OnTriggerEnter", trigger.AddComponent<SphereCollider> ());
	}

	void Crash (float speed, string tag = "Untagged", int layer = 0, int contactLayer = 0)
	{
		GameObject contact = new GameObject ("Contact") { layer = contactLayer };
		Stage.car.SendMessage ("OnCollisionEnter", new Collision {
			gameObject = new GameObject ("Wall") { tag = tag, layer = layer },
			contacts = new[] { new ContactPoint { thisCollider = contact.AddComponent<SphereCollider> () } },
			relativeVelocity = new Vector3 (speed, 0, 0)
		});
	}

	[Theory]
	[InlineData (1, "NaviEs")]
	[InlineData (2, "NaviIt")]
	[InlineData (3, "NaviPr")]
	[InlineData (4, "NaviDe")]
	public void VoiceLanguageLoadsItsOwnDistinctClips (int language, string folder)
	{
		PlayerPrefs.SetInt ("naviLanguage", language);
		Drive ();
		// 13 calls, 4 crash lines, the slow-driving warning and the countdown make 19 clips.
		// Resources.Load returns one cached object per path, so Assert.Same holds only if the
		// script loaded that exact path.
		AudioClip[] clips = Stage.navi.inst.Concat (Stage.navi.cazzoFai).Append (Stage.navi.tooSlow).Append (Stage.navi.conto).ToArray ();
		Assert.All (clips, clip => Assert.Same (Resources.Load (folder + "/" + clip.name), clip));
		Assert.Equal (19, clips.Distinct ().Count ());
	}

	[Fact]
	public void UnsetLanguageKeepsTheInspectorClips ()
	{
		Drive ();
		Assert.Equal ("call 5", Stage.navi.inst [5].name);
		Assert.Equal ("weneedthecar", Stage.navi.cazzoFai [1].name);
	}

	[Fact]
	public void PaceNoteCallPlaysAndShowsItsSignForTwoSeconds ()
	{
		Drive ();
		Trigger ("5");
		UISprite sign = Stage.navi.delSegn;
		Assert.Same (Stage.navi.inst [5], voice.clip);
		Assert.True (voice.isPlaying);
		Assert.Equal (("three", UIBasicSprite.Flip.Horizontally, 1f), (sign.spriteName, sign.flip, sign.alpha));
		// 95 frames are 1.9 s, still within the two seconds; 10 more make 2.1 s, and by then the
		// sign's alpha is 0.
		Stage.Run (95);
		Assert.Equal (1f, sign.alpha);
		Stage.Run (10);
		Assert.Equal (0f, sign.alpha);
	}

	[Theory]
	[InlineData ("0", "One", UIBasicSprite.Flip.Nothing)]
	[InlineData ("3", "two", UIBasicSprite.Flip.Horizontally)]
	[InlineData ("4", "three", UIBasicSprite.Flip.Nothing)]
	[InlineData ("7", "four", UIBasicSprite.Flip.Horizontally)]
	[InlineData ("8", "five", UIBasicSprite.Flip.Nothing)]
	public void EachBendShowsItsSign (string note, string sprite, UIBasicSprite.Flip flip)
	{
		Drive ();
		Trigger (note);
		Assert.Equal ((sprite, flip, 1f), (Stage.navi.delSegn.spriteName, Stage.navi.delSegn.flip, Stage.navi.delSegn.alpha));
	}

	[Fact]
	public void AudioOnlyCallAndTwoCallsWhileBusy ()
	{
		Drive ();
		Trigger ("11");
		Assert.Same (Stage.navi.inst [11], voice.clip);
		Assert.Equal (0f, Stage.navi.delSegn.alpha);
		Trigger ("3");
		Trigger ("6");
		// 55 frames are 1.1 s, short of the 1.5 s clip, so call 11 still holds the voice. By 105
		// frames call 3 has taken over, and 120 more reach call 6, so queued calls play in the
		// order they arrived.
		Stage.Run (55);
		Assert.Same (Stage.navi.inst [11], voice.clip);
		Stage.Run (50);
		Assert.Same (Stage.navi.inst [3], voice.clip);
		Stage.Run (120);
		Assert.Same (Stage.navi.inst [6], voice.clip);
	}

	[Fact]
	public void WrongWayShowsTheWarningAndSilencesCalls ()
	{
		Drive ();
		Assert.False (Stage.navi.wway.activeInHierarchy);
		wrongWay.wrong = true;
		Stage.Run (1);
		Assert.True (Stage.navi.wway.activeInHierarchy);
		Trigger ("5");
		Assert.False (voice.isPlaying);
	}

	[Fact]
	public void FinishMutesTheVoice ()
	{
		Drive ();
		Trigger ("Finishsh", 0);
		Assert.Equal (0f, voice.volume);
	}

	[Fact]
	public void CountdownPlaysOnceAndIsReset ()
	{
		Drive ();
		TouchGestion touch = Stage.uiRoot.GetComponent<TouchGestion> ();
		touch.conta = true;
		Stage.Run (1);
		Assert.Same (Stage.navi.conto, voice.clip);
		Assert.True (voice.isPlaying);
		Assert.False (touch.conta);
	}

	[Fact]
	public void SlowDrivingWarningPlaysOnceAfterTheCountdownHold ()
	{
		Drive ();
		Stage.Run (1100);
		Assert.Null (voice.clip);
		Stage.uiRoot.GetComponent<TouchGestion> ().conta = true;
		// 1240 frames are 24.8 s after the tap and the next 20 reach 25.2 s, which pins the first
		// warning between those two points; the 1100 frames before the tap show that nothing plays
		// without it.
		Stage.Run (1240);
		Assert.Same (Stage.navi.conto, voice.clip);
		Stage.Run (20);
		Assert.Same (Stage.navi.tooSlow, voice.clip);
		Stage.Run (100);
		Assert.False (voice.isPlaying);
		Stage.car.GetComponent<CarDynamics> ().velo = 20;
		Stage.Run (1);
		// One frame at speed 20, then 1002 frames (20.04 s) standing still, brings the warning
		// back.
		Stage.car.GetComponent<CarDynamics> ().velo = 0;
		Stage.Run (1002);
		Assert.True (voice.isPlaying);
	}

	[Theory]
	[InlineData (27f, 0, 0)]
	[InlineData (35f, 13, 1)]
	[InlineData (45f, 0, 2)]
	[InlineData (55f, 13, 3)]
	public void CrashPlaysTheLineOfItsSpeedBand (float speed, int layer, int line)
	{
		Drive ();
		Crash (speed, layer: layer);
		Assert.Same (Stage.navi.cazzoFai [line], voice.clip);
	}

	[Fact]
	public void CrashesThatPlayNothing ()
	{
		Drive ();
		// Reads ProjectSettings/TagManager.asset from the output folder, so the check that the
		// index is above 0 fails when that file is not there.
		int wheel = LayerMask.NameToLayer ("Wheel");
		Assert.True (wheel > 0);
		Crash (35f, tag: "strada");
		Crash (35f, layer: 5);
		Crash (35f, contactLayer: wheel);
		Crash (20f);
		Assert.Null (voice.clip);
		// With a call playing, a crash at a band speed does not replace it.
		Trigger ("0");
		Crash (35f);
		Assert.Same (Stage.navi.inst [0], voice.clip);
	}
}
