using UnityEngine;

/// <summary>
/// A pick or drop point. At a Pick point, the passengers waiting there; at a Drop or HalfDrop
/// point, the spots they walk to.
/// </summary>
public class FinishPoint : MonoBehaviour
{
    public GameObject[] Passengers;
}
