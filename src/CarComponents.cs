using UnityEngine;

/// <summary>
/// The parts of the cab a passenger boards through.
/// </summary>
public class CarComponents : MonoBehaviour {

    public Transform passengerDoor, passengerHandleTrigger, passengerSitPoint;
    public bool driving;
}
