// Stand-in for the phone's share sheet (the Android social plug-in): it records and prints what it
// was given.
using UnityEngine;

public static class AndroidSocialGate
{
	public static string caption, message, packageName;
	public static Texture2D image;

	public static void StartShareIntent (string caption, string message, Texture2D image, string packageName)
	{
		AndroidSocialGate.caption = caption;
		AndroidSocialGate.message = message;
		AndroidSocialGate.image = image;
		AndroidSocialGate.packageName = packageName;
		Debug.Log ("Share sheet: \"" + caption + "\", \"" + message + "\", " + image.width + "x" + image.height + " picture");
	}
}
