// Stand-in for the helicopter flight controller asset: flying is not simulated, only whether the
// player's controls are on.
using UnityEngine;

public class HeliController : MonoBehaviour
{
    public bool EnableControls = true;
}
