// Stand-in for UnityEngine.Transform: world position and rotation through the parents (no scale), the
// children in order.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        Vector3 m_LocalPosition;
        Quaternion m_LocalRotation = Quaternion.identity;

        public Vector3 position
        {
            // World position here ignores any scale of the parents, unlike Unity, whose position
            // also applies each parent's scale.
            get => m_Parent ? m_Parent.position + m_Parent.rotation * m_LocalPosition : m_LocalPosition;
            set => m_LocalPosition = m_Parent ? Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position) : value;
        }

        public Quaternion rotation
        {
            get => m_Parent ? m_Parent.rotation * m_LocalRotation : m_LocalRotation;
            set => m_LocalRotation = m_Parent ? Quaternion.Inverse(m_Parent.rotation) * value : value;
        }

        public Quaternion localRotation
        {
            get => m_LocalRotation;
            set => m_LocalRotation = value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        /// <summary>Setting the parent keeps the world pose.</summary>
        public Transform parent
        {
            get => m_Parent;
            set
            {
                var worldPosition = position;
                var worldRotation = rotation;
                m_Parent?.m_Children.Remove(this);
                m_Parent = value;
                value?.m_Children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Transform root => m_Parent ? m_Parent.root : this;

        public void Rotate(Vector3 eulers) => m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public IEnumerator GetEnumerator() => m_Children.ToList().GetEnumerator();
    }
}
