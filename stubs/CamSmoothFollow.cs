// Stand-in for the chase camera's follow script: only whether it is enabled matters here.
using UnityEngine;

public class CamSmoothFollow : MonoBehaviour
{
}
