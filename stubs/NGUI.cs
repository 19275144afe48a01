// Stand-in for NGUI, the user-interface package: widgets keep the values the scripts give them,
// nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : Object
{
}

public class UIBasicSprite : MonoBehaviour
{
	/// <summary>
	/// NGUI's Flip also has Vertically and Both; this stub has only these two.
	/// </summary>
	public enum Flip
	{
		Nothing,
		Horizontally
	}

	public Flip flip;
	public float alpha = 1f;
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate> ();
}

public class TweenPosition : MonoBehaviour
{
	public Vector3 to;
}

public class EventDelegate
{
	public delegate void Callback ();

	Callback callback;

	public static void Set (List<EventDelegate> list, Callback callback)
	{
		list.Clear ();
		list.Add (new EventDelegate { callback = callback });
	}

	// What a click on the button does.
	public static void Execute (List<EventDelegate> list)
	{
		foreach (EventDelegate del in list) {
			del.callback ();
		}
	}
}

public static class NGUITools
{
	public static GameObject AddChild (GameObject parent)
	{
		GameObject child = new GameObject ();
		child.transform.parent = parent.transform;
		child.layer = parent.layer;
		return child;
	}
}
