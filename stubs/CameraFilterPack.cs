// Stand-in for the camera-filter pack's rain image effect: an empty component that the game
// turns on and off (the effect itself is rendering, not rebuilt). Not the pack's code.
using UnityEngine;

public class CameraFilterPack_Atmosphere_Rain : MonoBehaviour { }
