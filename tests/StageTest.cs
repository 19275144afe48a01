using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh game: no saved prefs, time running, the flags of the last run cleared.
/// </summary>
public abstract class StageTest
{
	protected StageTest ()
	{
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		AudioListener.pause = false;
		wrongWay.wrong = false;
		StageArcade.ArcadeMode = false;
	}
}
