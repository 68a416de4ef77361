// Stand-in for the car-controller asset on the truck, not the asset: it drives nothing. The host
// sets speed as the driver's throttle would.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
    /// <summary>
    /// The truck's speed in km/h.
    /// </summary>
    public float speed;
}
