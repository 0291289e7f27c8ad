/*
 * Sends a vehicle to its death once, when a collider on layer 20 with a VehicleDestroy on itself
 * or a parent enters.
 */
using UnityEngine;

public class Water : MonoBehaviour
{
    bool Trigger;
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == 20 && !Trigger)
        {
            Trigger = true;
            if (col.gameObject.GetComponentInParent<VehicleDestroy>())
            {
                col.gameObject.GetComponentInParent<VehicleDestroy>().Death();
            }
        }
    }
}
