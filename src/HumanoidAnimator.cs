using UnityEngine;

/// <summary>
/// A passenger. MoveTrigger walks it to a target; when entering, it then takes its seat and rides
/// with the vehicle. The last passenger of a move reports back to the vehicle.
/// </summary>
public class HumanoidAnimator : MonoBehaviour
{
    public float WalkSpeed = 2;
    Transform Target, Seat, Vehicle;
    VehiclePassenger Caller;
    int Total, Index;
    bool Entering, Walking;

    public void MoveTrigger(Transform target, Transform seat, Transform vehicle, VehiclePassenger caller, int total, int index, bool entering)
    {
        Target = target;
        Seat = seat;
        Vehicle = vehicle;
        Caller = caller;
        Total = total;
        Index = index;
        Entering = entering;
        Walking = true;
    }

    void Update()
    {
        if (!Walking)
        {
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, Target.position, WalkSpeed * Time.deltaTime);
        if (Vector3.Distance(transform.position, Target.position) > 0.01f)
        {
            return;
        }
        Walking = false;
        if (Entering)
        {
            transform.position = Seat.position;
            transform.rotation = Seat.rotation;
            transform.parent = Vehicle;
        }
        if (Index == Total - 1)
        {
            Caller.LoadFinished();
        }
    }

    // Leaves the seat and stands at the exit.
    public void ExitPassenger(Transform exit)
    {
        transform.parent = null;
        transform.position = exit.position;
    }
}
