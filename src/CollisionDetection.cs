/*
 * Calls GameLoose when a layer 20 collider enters, skipped once the status is already "Loose".
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour {

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == 20 && GameManager.Instance.GameStatus != "Loose")
        {
            GameManager.Instance.GameLoose();
        }
    }
}     
