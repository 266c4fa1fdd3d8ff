// Stand-ins for the outside code the scripts call: the ironSource ad SDK (no ad network here, so no
// rewarded video is loaded unless a test sets rewardedVideoLoaded), the Standard Assets third-person
// character (Move walks the object by move × deltaTime) and the vehicle asset's VehicleControl (only
// the door sounds).
using UnityEngine;

public class IronSource
{
    public static IronSource Agent { get; } = new IronSource();
    public bool rewardedVideoLoaded;

    public bool isRewardedVideoAvailable() => rewardedVideoLoaded;
    public void showRewardedVideo() => Debug.Log("Rewarded video shown");
}

public class VehicleControl : MonoBehaviour
{
    public CarSounds carSounds = new CarSounds();

    public class CarSounds
    {
        public AudioSource openDoor, closeDoor;
    }
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public void Move(Vector3 move, bool crouch, bool jump) => transform.position += move * Time.deltaTime;
    }
}
