// Stand-ins for the camera follower assets: the controller only switches them on and names the
// car to follow; nothing is drawn here.
using UnityEngine;

public class CameraSmoothFollow : MonoBehaviour { }

public class FollowCamera : MonoBehaviour { }

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}
