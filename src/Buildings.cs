/*
 * Ends a vehicle when this trigger collider hits a building, or hits terrain outside level 5. It
 * raises the parent Rigidbody's mass to 500, disables HeliController and calls
 * VehicleDestroy.Death.
 */
using UnityEngine;

public class Buildings : MonoBehaviour
{
    /// <summary>
    /// Both tags share this flag, so at most one impact is handled; it is set even when no parent
    /// VehicleDestroy is found.
    /// </summary>
    bool Trigger;
    private void OnTriggerEnter(Collider col)
    {
        if(col.tag=="building")
        {
            if (!Trigger)
            {
                Debug.Log("building");
                Trigger = true;
                if (GetComponentInParent<VehicleDestroy>())
                {
                    GetComponentInParent<Rigidbody>().mass = 500;
                    GetComponentInParent<HeliController>().enabled = false;
                    GetComponentInParent<VehicleDestroy>().Death();
                }
            }

        }
        if (col.tag == "terrain")
        {
            if (!Trigger)
            {
                // Terrain contact in level 5 is ignored and leaves Trigger unset.
                if (GameManager.Instance.CurrentLevel != 5)
                {
                    Trigger = true;
                    if (GetComponentInParent<VehicleDestroy>())
                    {
                        GetComponentInParent<Rigidbody>().mass = 500;
                        GetComponentInParent<HeliController>().enabled = false;
                        GetComponentInParent<VehicleDestroy>().Death();
                    }
                }

            }
        }
    }
}
