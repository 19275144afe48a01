using UnityEngine;

/// <summary>
/// Script of the loading scene (level 34): loads the level that LivelloDaCaricare names.
/// </summary>
public class loadHandler : MonoBehaviour
{
	public static int LivelloDaCaricare;

	void Start ()
	{
		Application.LoadLevel (LivelloDaCaricare);
	}
}
