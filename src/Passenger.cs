/*
 * Controls a pedestrian passenger. A NavMeshAgent plans the path and ThirdPersonCharacter walks it
 * at half the agent's desired velocity. While standing in a car's passenger-handle trigger with
 * GameControl.manager.CanPlay false, it takes the car's handle, door and seat transforms and sets
 * insideCar; from then on Update runs the GetinCar state machine every frame. That machine steps
 * through PlayerCarStatus as animator clips finish, and raises OnStartMission with true after
 * boarding and false after leaving. A hit from a fast vehicle instead removes this script and
 * turns the body into a ragdoll.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.ThirdPerson;

public class Passenger : MonoBehaviour
{
    /// <summary>
    /// Raised with true when the door closes behind a boarding passenger, and with false once they
    /// have stepped out again.
    /// </summary>
    public static event Action<bool> OnStartMission;
    private ThirdPersonCharacter m_Character;
    private UnityEngine.AI.NavMeshAgent m_Agent;
    Animator m_Animator;

    /// <summary>
    /// Root of the ragdoll bones; SetRagdollActive changes every Rigidbody and Collider found under
    /// it, including any on this root.
    /// </summary>
    public Transform playerRoot;
    public AudioClip[] deathSoundClips;  // Array of clips to pick from when dead.

    CarComponents carComponents;
    [HideInInspector]
    public bool insideCar = false;
    [HideInInspector]
    public bool getOut = false;
    VehicleControl m_VehicleControl;
    /// <summary>
    /// A null m_SitPoint means no car has been claimed yet. OnTriggerStay uses it as a guard, so
    /// the passenger latches onto the first qualifying car only.
    /// </summary>
    Transform m_HandleTrigger, m_Door, m_SitPoint;
    PlayerCarStatus m_PassengerCarStatus;

    private void Awake()
    {
        m_Character = GetComponent<ThirdPersonCharacter>();
        m_Agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        m_Animator = GetComponent<Animator>();
        // Starts with the ragdoll off, meaning kinematic bones and disabled bone colliders, so the
        // animator drives the body.
        SetRagdollActive(false);
    }
    public void SetDestination(Vector3 destination)
    {
        m_Agent.enabled = true;
        m_Agent.destination = destination;
    }
    private void Update()
    {
       // GetinCar runs before the agent checks because boarding disables the agent, and the early
       // return below would otherwise stop the sequence.
       if (insideCar)
       {
            GetinCar();
       }

        if (!m_Agent.enabled)
            return;

        if (m_Agent.enabled && m_Agent.pathPending)
        {
            return;
        }

        // Outside the stopping distance the character walks at half the agent's desired velocity.
        // Inside it, a zero move keeps the character standing.
        if (m_Agent.remainingDistance > m_Agent.stoppingDistance)
        {
            m_Character.Move(m_Agent.desiredVelocity / 2, false, false);
        }
        else
            m_Character.Move(Vector3.zero, false, false);
    }

    /// <summary>
    /// Passing true turns the ragdoll on, making the child bodies dynamic and their colliders
    /// active.
    /// </summary>
    void SetRagdollActive(bool active)
    {
        var rigidbodies = playerRoot.GetComponentsInChildren(typeof(Rigidbody));
        var colliders = playerRoot.GetComponentsInChildren(typeof(Collider));

        foreach (Rigidbody rigidbody in rigidbodies)
        {
            rigidbody.isKinematic = !active;
        }
        foreach (Collider collider in colliders)
        {
            collider.enabled = active;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Vehicle") )
        {
            // Uses the speed of the vehicle that hit the passenger. A speed of 6 triggers the
            // ragdoll, while exactly 5 does not.
            if (collision.rigidbody.velocity.magnitude > 5f)
            {
                // Activate the ragdoll
                Destroy(GetComponent<Passenger>());
                GetComponent<Rigidbody>().isKinematic = true;
                transform.GetComponent<Collider>().isTrigger = true;
                transform.GetComponent<Animator>().enabled = false;
                Destroy(m_Agent);
                GetComponent<ThirdPersonCharacter>().enabled = false;
                SetRagdollActive(true);
                // Picks any clip at random, because the integer Random.Range excludes its upper
                // bound.
                GetComponent<AudioSource>().clip = deathSoundClips[UnityEngine.Random.Range(0, deathSoundClips.Length)];
                GetComponent<AudioSource>().Play();
                Destroy(gameObject, 10);
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("PassengerHandle") && m_SitPoint == null)
        {
            // Boarding is only possible while GameControl reports that play is disabled.
            if (!GameControl.manager.CanPlay )
            {
                // The handle's root object must carry CarComponents. The VehicleControl on that
                // same root is later used for the door sounds.
                if (other.transform.root.GetComponent<CarComponents>())
                {
                    carComponents = other.transform.root.GetComponent<CarComponents>();
                    m_VehicleControl = other.transform.root.GetComponent<VehicleControl>();
                    m_Door = carComponents.passengerDoor;
                    m_HandleTrigger = carComponents.passengerHandleTrigger;
                    m_SitPoint = carComponents.passengerSitPoint;
                    insideCar = true;
                    m_Agent.enabled = false;
                }
            }
        }
    }
    public void GetinCar()
    {
        // Each ++ moves to the next declared PlayerCarStatus value, so the enum's declaration
        // order is the boarding-and-exit sequence. Most steps wait for the current clip's
        // normalizedTime to reach 1 before changing the CarStatus parameter.
        switch (m_PassengerCarStatus)
        {
            case PlayerCarStatus.Idle:
                // Parenting to the seat makes the passenger ride with the car.
                // ComponentsStatus(false) makes the root kinematic so physics does not fight the
                // scripted movement.
                transform.parent = carComponents.passengerSitPoint;
                ComponentsStatus(false);
                m_Agent.enabled = false;
                transform.position = Vector3.MoveTowards(transform.position, m_HandleTrigger.position, Time.deltaTime * 3f);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, m_HandleTrigger.rotation, Time.deltaTime * 250f);
                // Within 0.3 of the handle, the drive animation is restarted at CarStatus 1 and
                // the door sound plays.
                if (Vector3.Distance(transform.position, m_HandleTrigger.position) < 0.3f)
                {
                    m_Animator.ForceStateNormalizedTime(0);
                    m_Animator.SetFloat("CarStatus", 1f);
                    m_Animator.SetBool("DriveCar", true);
                    m_Animator.Play("Drive Car", 0);
                    m_VehicleControl.carSounds.openDoor.Play();
                    m_PassengerCarStatus++;
                }
                break;

            case PlayerCarStatus.OpenDoor:
                // Opens the door to -45 degrees during the last 40% of the clip, then moves on to
                // CarStatus 2 once the clip completes.
                if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                {
                    m_Animator.SetFloat("CarStatus", 2);
                    m_Animator.ForceStateNormalizedTime(0);
                    m_PassengerCarStatus++;
                }
                else if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.6f)
                {
                    m_Door.localRotation = Quaternion.RotateTowards(m_Door.localRotation, Quaternion.Euler(0f, -45f, 0f), Time.deltaTime * 300f);
                }
                break;

            case PlayerCarStatus.inCar:
                // Clears the car's driving flag on every frame spent in this state.
                carComponents.driving = false;
                if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                {
                    m_Animator.SetFloat("CarStatus", 3);
                    m_Animator.ForceStateNormalizedTime(0);
                    m_PassengerCarStatus++;
                }
                else if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.3f)
                {
                    transform.position = Vector3.MoveTowards(transform.position, m_SitPoint.position, Time.deltaTime * 3f);
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, m_SitPoint.rotation, Time.deltaTime * 250f);
                }
                else
                    transform.localRotation = Quaternion.RotateTowards(transform.localRotation, Quaternion.Euler(0f, 0f, 0f), Time.deltaTime * 500f);
                break;

            case PlayerCarStatus.RollDoor:
                if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                {
                    m_Animator.SetFloat("CarStatus", 4);
                    m_Animator.ForceStateNormalizedTime(0);
                    m_VehicleControl.carSounds.closeDoor.Play();
                    // The mission starts only after the closing clip has finished playing.
                    if (OnStartMission != null)
                    {
                        OnStartMission(true);
                    }
                    m_PassengerCarStatus++;
                }
                else if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f)
                {
                    m_Door.localRotation = Quaternion.RotateTowards(m_Door.localRotation, Quaternion.Euler(0f, 0f, 0f), Time.deltaTime * 250f);
                }
                break;

            case PlayerCarStatus.Sit:
                // Stays seated until the clip has completed and getOut has been set.
                if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1 && getOut)
                {
                    m_Animator.SetFloat("CarStatus", 5);
                    m_Animator.ForceStateNormalizedTime(0);
                    m_VehicleControl.carSounds.openDoor.Play();
                    m_PassengerCarStatus++;
                }
                break;

            case PlayerCarStatus.OutCar:

                if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                {
                    m_Animator.SetFloat("CarStatus", 6);
                    m_Animator.ForceStateNormalizedTime(0);
                    m_PassengerCarStatus++;
                }
                else if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.3f)
                {
                    transform.position = Vector3.MoveTowards(transform.position, m_HandleTrigger.position, Time.deltaTime * 3f);
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, m_HandleTrigger.rotation, Time.deltaTime * 250f);
                }
                else if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.1f)
                {
                    m_Door.localRotation = Quaternion.RotateTowards(m_Door.localRotation, Quaternion.Euler(0f, -45f, 0f), Time.deltaTime * 250f);
                }
                break;

            case PlayerCarStatus.CloseDoor:                
                // Past half of the closing clip, the passenger is detached, its physics and
                // character are restored, and its pitch and roll are levelled while its yaw is
                // kept. The state is reset and the object is destroyed 10 seconds later.
                if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f)
                {
                    transform.parent = null;
                    ComponentsStatus(true);
                    m_VehicleControl.carSounds.closeDoor.Play();
                    transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
                    insideCar = false;
                    getOut = false;
                    if (OnStartMission != null)
                    {
                        OnStartMission(false);
                    }
                    m_PassengerCarStatus = PlayerCarStatus.Idle;
                    Destroy(gameObject, 10f);
                }
                else if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.2f)
                {
                    m_Door.localRotation = Quaternion.RotateTowards(m_Door.localRotation, Quaternion.Euler(0f, 0f, 0f), Time.deltaTime * 250f);
                    m_Animator.SetBool("DriveCar", false);
                }
                break;
        }
    }

    /// <summary>
    /// Turns the character script, the root collider and non-kinematic root physics on or off
    /// together. The ragdoll bones are not touched.
    /// </summary>
    private void ComponentsStatus(bool active)
    {
        m_Character.enabled = active;
        GetComponent<Rigidbody>().isKinematic = !active;
        GetComponent<Collider>().enabled = active;
    }
}
