// Stand-in for the Unity engine's object model: UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour and the inspector attributes, with only the members the scripts and the example call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool m_Destroyed;

        // As in the engine, a destroyed object tests false and compares equal to null.
        public static implicit operator bool(Object obj) => !(obj is null) && !obj.m_Destroyed;
        public static bool operator ==(Object a, Object b) => a ? (object)a == (object)b : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0f) => Host.Destroy(obj, t);

        public static T FindObjectOfType<T>() where T : Component =>
            Host.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> m_Components = new List<Component>();
        bool m_Active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.Objects.Add(this);
        }

        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            m_Components.Add(component);
            if (m_Active)
                Host.Enable(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => m_Components.OfType<T>().FirstOrDefault();

        /// <summary>True calls Awake (the first time) then OnEnable; false calls OnDisable.</summary>
        public void SetActive(bool value)
        {
            if (m_Active == value)
                return;
            m_Active = value;
            // Only this object's own components are told. Unity also passes OnEnable and OnDisable
            // on to active children and skips objects whose parent is inactive.
            foreach (var component in m_Components.ToList())
            {
                if (m_Active != value)
                    break;
                if (value)
                    Host.Enable(component);
                else if (component is Behaviour behaviour && behaviour.enabled)
                    Host.Send(component, "OnDisable");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        /// <summary>
        /// Inactive objects, this one included, are searched here too, while Unity's
        /// GetComponentsInChildren leaves out inactive objects by default.
        /// </summary>
        public Component[] GetComponentsInChildren(Type type) => gameObject.m_Components.Where(type.IsInstanceOfType)
            .Concat(transform.m_Children.SelectMany(child => child.GetComponentsInChildren(type))).ToArray();

        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started;
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
}
