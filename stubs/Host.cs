// Stand-in for the Unity engine's player loop: scene unloading, the messages found by name, the frame
// (Start, Update, animator time, rigidbody motion, sphere contacts) and the deferred Destroys.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<(Object obj, float due)> s_Destroys = new List<(Object, float)>();
        static HashSet<(Collider, Collider)> s_Contacts = new HashSet<(Collider, Collider)>();
        static float s_Time;

        /// <summary>Unloads the scene, as a new run of the game starts: every object is destroyed.</summary>
        public static void Clear()
        {
            foreach (var gameObject in Objects.ToList())
                DestroyNow(gameObject);
            s_Destroys.Clear();
            s_Contacts.Clear();
            Social.Reset();
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            s_Time += deltaTime;
            var behaviours = Live<MonoBehaviour>();
            foreach (var behaviour in behaviours.Where(b => !b.m_Started && b.enabled && b))
            {
                behaviour.m_Started = true;
                Send(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.enabled && b && b.gameObject.activeInHierarchy))
                Send(behaviour, "Update");
            foreach (var animator in Live<Animator>().Where(a => a.enabled))
                animator.m_Time += deltaTime;
            // Bodies here move by velocity alone. Unity also pulls a non-kinematic Rigidbody down
            // by gravity, which is on by default.
            foreach (var body in Live<Rigidbody>().Where(r => !r.isKinematic))
                body.transform.position += body.velocity * deltaTime;
            Contacts();
            foreach (var due in s_Destroys.Where(d => d.due <= s_Time).ToList())
            {
                s_Destroys.Remove(due);
                DestroyNow(due.obj);
            }
        }

        internal static void Destroy(Object obj, float t) => s_Destroys.Add((obj, s_Time + t));

        internal static void Enable(Component component)
        {
            if (!(component is MonoBehaviour behaviour))
                return;
            // Awake and OnEnable come as soon as the object itself is active, even under an
            // inactive parent, whereas Unity waits until the object is active in the hierarchy.
            if (!behaviour.m_Awoken)
            {
                behaviour.m_Awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && behaviour.gameObject.activeSelf)
                Send(behaviour, "OnEnable");
        }

        /// <summary>Calls the script's method of that name, private or public; an exception is logged, as the engine does.</summary>
        internal static void Send(Component component, string message, params object[] args)
        {
            if (!(component is MonoBehaviour) || !component)
                return;
            try
            {
                component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        static List<T> Live<T>() where T : Component =>
            Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components.OfType<T>()).ToList();

        static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform)
                    DestroyNow(child.gameObject);
                if (gameObject.activeInHierarchy)
                    foreach (var behaviour in gameObject.m_Components.OfType<Behaviour>().Where(b => b.enabled))
                        Send(behaviour, "OnDisable");
                gameObject.transform.m_Parent?.m_Children.Remove(gameObject.transform);
                // No OnDestroy is sent to the destroyed scripts here, while Unity sends it.
                gameObject.m_Components.ForEach(c => c.m_Destroyed = true);
                Objects.Remove(gameObject);
            }
            else if (obj is Component component)
                component.gameObject.m_Components.Remove(component);
            obj.m_Destroyed = true;
        }

        /// <summary>
        /// Overlapping enabled spheres under different roots: OnTriggerStay to both every frame when either
        /// is a trigger, else OnCollisionEnter to both when the contact begins.
        /// </summary>
        static void Contacts()
        {
            var colliders = Live<SphereCollider>().Where(c => c.enabled).ToList();
            var contacts = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if (a.transform.root == b.transform.root || Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius)
                        continue;
                    // Neither message needs a Rigidbody here, while Unity sends trigger and
                    // collision messages only when one of the pair has a Rigidbody.
                    if (a.isTrigger || b.isTrigger)
                    {
                        Message(a, "OnTriggerStay", b);
                        Message(b, "OnTriggerStay", a);
                    }
                    else if (contacts.Add((a, b)) && !s_Contacts.Contains((a, b)))
                    {
                        Message(a, "OnCollisionEnter", new Collision { collider = b, rigidbody = b.GetComponent<Rigidbody>() });
                        Message(b, "OnCollisionEnter", new Collision { collider = a, rigidbody = a.GetComponent<Rigidbody>() });
                    }
                }
            s_Contacts = contacts;
        }

        static void Message(Collider to, string message, object arg)
        {
            foreach (var component in to.gameObject.m_Components.ToList())
                Send(component, message, arg);
        }
    }
}
