// Stand-in for UnityEngine.Animator: the parameters are kept (a trigger is a bool) and each state lasts
// one second, its normalized time growing with the frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        internal float m_Time;

        public void SetBool(string name, bool value) => m_Parameters[name] = value;
        public bool GetBool(string name) => m_Parameters.TryGetValue(name, out var value) && (bool)value;
        public void SetFloat(string name, float value) => m_Parameters[name] = value;
        public void SetTrigger(string name) => SetBool(name, true);
        public void ResetTrigger(string name) => SetBool(name, false);
        public void Play(string stateName, int layer) => m_Time = 0f;
        public void ForceStateNormalizedTime(float normalizedTime) => m_Time = normalizedTime;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { normalizedTime = m_Time };
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }
}
