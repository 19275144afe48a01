// Stand-in for the camera helper script that PauseScript adds to both cameras: only whether it is
// enabled matters here.
using UnityEngine;

public class TFCameraHelper : MonoBehaviour
{
}
