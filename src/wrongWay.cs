using UnityEngine;

/// <summary>
/// Wrong-way state of the car: while wrong is set the co-driver shows "wway" and makes no calls.
/// </summary>
public class wrongWay : MonoBehaviour
{
	public static bool wrong;
}
