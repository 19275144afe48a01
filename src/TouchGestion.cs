using UnityEngine;

/// <summary>
/// Touch handling on "UI Root": the start tap sets conta, which the co-driver consumes to play the
/// countdown.
/// </summary>
public class TouchGestion : MonoBehaviour
{
	public bool conta;
}
