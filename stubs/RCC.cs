// Stand-in for the car physics package (RCC): the controller's steering settings and the car
// camera, as plain components. No vehicle physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool useAccelerometerForSteer, steeringWheelControl;
    public float gyroTiltMultiplier = 1f;
}

public class RCCCarCamera : MonoBehaviour
{
}
