/*
 * Shares a screenshot. TakeScreen swaps mainRoot for picRoot and starts a coroutine that waits for
 * the frame to finish rendering, reads the whole screen into an RGB texture, restores the roots
 * and hands the texture to an Android share intent.
 */
using UnityEngine;
using System.Collections;

public class PhotoHandler : MonoBehaviour
{
	
	public GameObject mainRoot;
	public GameObject picRoot;
	
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void TakeScreen ()
	{
		
		StartCoroutine (ProcessPicture ());
		picRoot.SetActive (true);
		mainRoot.SetActive (false);
	}

	
	IEnumerator ProcessPicture ()
	{
		
		// Reading pixels before the end of the frame would capture an incomplete image.
		yield return new WaitForEndOfFrame();
		
		Texture2D tex = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		tex.ReadPixels (new Rect (0f, 0f, Screen.width, Screen.height), 0, 0);
		tex.Apply ();
		
		mainRoot.SetActive (true);
		picRoot.SetActive (false);


		AndroidSocialGate.StartShareIntent("Share this screen!", "Download M.U.D. Rally!", tex, string.Empty);
		Destroy (tex);
		
		
	}
	
	
}
