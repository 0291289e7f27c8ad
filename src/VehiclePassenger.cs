/*
 * Runs a vehicle's passenger stops. Entering a Pick, Drop or HalfDrop trigger hides that point,
 * fades the screen and parks the vehicle on it as a kinematic body. Then, every two seconds, one
 * passenger is sent to a seat or a drop spot through HumanoidAnimator.MoveTrigger. The Trigger
 * flag blocks further stops until the public LoadFinished restores physics, controls and the door
 * and clears it. Passengers holds everyone aboard, and a half drop unloads the first group and
 * keeps the rest for a later stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;

public class VehiclePassenger : MonoBehaviour
{
    public static VehiclePassenger instance;
    public Transform EntryPoint;
    public Transform[] PassengerSeats;
    public List<GameObject> Passengers;
    public List<GameObject> halfPassengers;
    public List<Transform> halfPassengersDrop;
    public List<Transform> PassengerDrops;
    List<GameObject> temp;
    public Animator DoorAnim;
    public GameObject Camera;
    public bool pickPoint, dropPoint;
    public string VehicleName;
    /// <summary>
    /// Index of the next passenger to move, shared by loading and unloading and reset to 0 when a
    /// sequence ends.
    /// </summary>
    int PassengerCount;
    /// <summary>
    /// Trigger stays true while a stop is in progress, and dropHalfPassengers marks the current
    /// unload as a half drop.
    /// </summary>
    bool Trigger,dropHalfPassengers;
    /// <summary>
    /// Number of passengers left aboard by a half drop; unloading stops at Passengers.Count minus
    /// this.
    /// </summary>
    int dropCount;
    public bool iscargo;
    void Awake()
    {
        dropHalfPassengers = false;
        makeInstance();
    }
    void Start()
    {
        PlayerPrefs.SetInt("soldierSpawned", 0);
        PlayerPrefs.SetInt("HeliSpawned", 0);
        if (gameObject.name == "CargoHelicopter")
        {
            iscargo = true;
        }
    }
    void makeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Pick, Drop and HalfDrop are ignored while Trigger is set, so a stop must end through
        // LoadFinished before the next begins; Gate has no such guard.
        if (col.gameObject.CompareTag("Pick") && !Trigger)
        {
            Trigger = true;
            col.gameObject.GetComponent<MeshRenderer>().enabled = false;
            col.gameObject.GetComponent<BoxCollider>().enabled = false;
            col.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            pickPoint = true;
            dropPoint = false;


            StartCoroutine(ResetPosition(col.gameObject.transform));
            
            if (DoorAnim != null&&!iscargo)
            {
                DoorAnim.SetBool("Door", true);
            }
            // Passengers are appended, so anyone still aboard from an earlier pick stays in the
            // list.
            PassengersInit(col.gameObject.GetComponent<FinishPoint>().Passengers);
            // Boarding starts at once and repeats every two seconds; the drop cases wait one or
            // two seconds before their first unload.
            InvokeRepeating("LoadPassengers", 0, 2);
        }
        else if (col.gameObject.CompareTag("Drop") && !Trigger)
        {
            col.gameObject.GetComponent<BoxCollider>().enabled = false;
            Trigger = true;
            pickPoint = false;
            dropPoint = true;
            col.gameObject.GetComponent<MeshRenderer>().enabled = false;
            col.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);


            StartCoroutine(ResetPosition(col.gameObject.transform));
            if (DoorAnim != null&&!iscargo)
            {
                DoorAnim.SetBool("Door", true);
            }
            PassengersDrop(col.gameObject.GetComponent<FinishPoint>().Passengers);
            InvokeRepeating("UnloadPassengers", 1, 2);
        }
        else if (col.gameObject.CompareTag("HalfDrop") && !Trigger)
        {
            col.gameObject.GetComponent<BoxCollider>().enabled = false;
            dropHalfPassengers = true;
            Trigger = true;
            col.gameObject.GetComponent<MeshRenderer>().enabled = false;
            col.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            StartCoroutine(ResetPosition(col.gameObject.transform));
            if (DoorAnim != null&&!iscargo)
            {
                DoorAnim.SetBool("Door", true);
            }
            halfPassengerDropFunction(col.gameObject.GetComponent<FinishPoint>().Passengers);
            InvokeRepeating("UnloadPassengers", 2, 2);
        }
        else if (col.gameObject.CompareTag("Gate"))
        {
            col.gameObject.GetComponent<BoxCollider>().enabled = false;
            col.gameObject.GetComponent<Animator>().enabled = true;

        }
    }
    /// <summary>
    /// Snaps the vehicle onto the stop point behind a fade. The x, z and rotation come from the
    /// point while the height is kept, and the body goes kinematic so it stays put while passengers
    /// move.
    /// </summary>
    IEnumerator ResetPosition(Transform T)
    {
        Fader.Instance.FadeIn(0.01f);
        GameManager.Instance.DeactivateControls(VehicleName);
        yield return new WaitForSeconds(0.3f);
        Camera.SetActive(true);
        // On level 3 the height is first set to 3 above the point, and the next line then keeps
        // that height.
        if(GameManager.Instance.CurrentLevel==3)
        {
            gameObject.transform.position = new Vector3(T.position.x, T.position.y + 3, T.position.z);

        }
        gameObject.transform.position =  new Vector3(T.position.x, gameObject.transform.position.y, T.position.z);
        gameObject.transform.rotation = T.rotation;
        if (gameObject.GetComponent<HeliController>())
        {
            gameObject.GetComponent<HeliController>().EnableControls = false;
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
        }
        else
        {
            gameObject.GetComponent<Rigidbody>().isKinematic = true;

        }
            yield return new WaitForSeconds(0.5f);
        Fader.Instance.FadeOut(0.5f);
        // A cargo vehicle closes its cargo door here and then stops counting as cargo, so later
        // stops use the regular Door animation.
        if (iscargo)
        {
            DoorAnim.SetBool("CargoDoor", false);
            iscargo = false;
        }
    }
    /// <summary>
    /// Collects the half-drop spots; their count becomes dropCount, so an unload stops after
    /// Passengers.Count minus that many passengers.
    /// </summary>
    void halfPassengerDropFunction(GameObject[] PassengerFromFinishPoint)
    {
        for (int i = 0; i < PassengerFromFinishPoint.Length; i++)
        {
            halfPassengersDrop.Add(PassengerFromFinishPoint[i].transform);

        }
    }
    void PassengersInit(GameObject[] Passenger)
    {
        for (int i = 0; i < Passenger.Length; i++)
        {
            Passengers.Add(Passenger[i]);
        }
    }

    void PassengersDrop(GameObject[] PassengerFromFinishPoint)
    {
        for (int i = 0; i < PassengerFromFinishPoint.Length; i++)
        {
            PassengerDrops.Add(PassengerFromFinishPoint[i].transform);
        }
    }

    /// <summary>
    /// Ends a stop by reporting the task, closing the door and clearing Trigger so the next point
    /// can fire. It also restores physics, gives controls back and turns off the stop camera;
    /// helicopters also get EnableControls back.
    /// </summary>
    public void LoadFinished()
    {
        if (gameObject.GetComponent<HeliController>())
        {
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }
        GameManager.Instance.TaskComplete();
        if (DoorAnim != null)
        {
            DoorAnim.SetBool("Door", false);
        }
        Trigger = false;
        if (gameObject.GetComponent<HeliController>())
        {
            gameObject.GetComponent<HeliController>().EnableControls = true;
        }
        else
        {
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }
        Camera.SetActive(false);
        UnityEngine.Debug.Log(VehicleName);
        GameManager.Instance.ActivateControls(VehicleName);
    }

    /// <summary>
    /// Moves the passenger at PassengerCount from EntryPoint to the seat with the same index, so
    /// PassengerSeats needs at least as many entries as Passengers. After the last passenger,
    /// CancelInvoke stops the repeat and the index rewinds to 0.
    /// </summary>
    void LoadPassengers()
    {
        Passengers[PassengerCount].GetComponent<HumanoidAnimator>().MoveTrigger(EntryPoint, PassengerSeats[PassengerCount], gameObject.transform, this, Passengers.Count, PassengerCount, true);
        PassengerCount++;
        if (PassengerCount == Passengers.Count)
        {
            CancelInvoke();
            PassengerCount = 0;
        }

    }
    void UnloadPassengers()
    {
        // With no half-drop spots nobody stays aboard; with spots and a half drop under way, that
        // many passengers stay.
        if (halfPassengersDrop.Count == 0)
            dropCount = 0;
        else
        {
            if (dropHalfPassengers)
                dropCount = halfPassengersDrop.Count;
        }

        if (dropHalfPassengers)
        {

            Passengers[PassengerCount].GetComponent<HumanoidAnimator>().ExitPassenger(EntryPoint);

            // A half drop passes Passengers.Count / 2 where a full drop passes Passengers.Count,
            // so six aboard gives 3.
            Passengers[PassengerCount].GetComponent<HumanoidAnimator>().MoveTrigger(halfPassengersDrop[PassengerCount], null, null, this, Passengers.Count / 2, PassengerCount, false);

        }
        else
        {
            Passengers[PassengerCount].GetComponent<HumanoidAnimator>().ExitPassenger(EntryPoint);

            Passengers[PassengerCount].GetComponent<HumanoidAnimator>().MoveTrigger(PassengerDrops[PassengerCount], null, null, this, Passengers.Count, PassengerCount, false);


        }
        PassengerCount++;
        if (PassengerCount >= (Passengers.Count - dropCount))
        {
            if (dropHalfPassengers)
            {
                // For example, six aboard and three half-drop spots give dropCount 3, so
                // passengers 0 to 2 leave. Reversing moves them to indices 3 to 5, and the loop
                // removes 5, 4 and 3, leaving the three who stayed, in reverse order, for the next
                // drop.
                Passengers.Reverse();
                int Passengerlength = Passengers.Count;
                for (int k = Passengerlength - 1; k >= Passengerlength / 2; k--)
                {
                    Passengers.RemoveAt(k);
                }
                dropHalfPassengers = false;
                PassengerCount = 0;
                dropCount = 0;
                halfPassengersDrop.Clear();
                CancelInvoke();
            }
            else
            {
                CancelInvoke();
                PassengerCount = 0;
                // A full drop empties the lists so the next pick and drop points start fresh.
                Passengers.Clear();
                PassengerDrops.Clear();
            }
        }


    }
    public void destroyVehicle()
    {
        Destroy(this.gameObject);
    }


}
