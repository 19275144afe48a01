using UnityEngine;

/// <summary>
/// Arcade stage mode: in arcade mode the pause menu offers a restart.
/// </summary>
public class StageArcade : MonoBehaviour
{
	public static bool ArcadeMode;
}
