/// <summary>
/// The passenger's boarding stages, in the order Passenger steps through them.
/// </summary>
public enum PlayerCarStatus {
    Idle, OpenDoor, inCar, RollDoor, Sit, OutCar, CloseDoor
}
