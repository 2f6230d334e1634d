// Stand-in for Unity's Animator: no states run; it holds the parameters set on it.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] private readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        [NonSerialized] private readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        [NonSerialized] private readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();

        /// <summary>A stable 32-bit FNV-1a hash of the name's UTF-8 bytes.</summary>
        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (byte b in Encoding.UTF8.GetBytes(name))
            {
                hash = (hash ^ b) * 16777619;
            }
            return (int)hash;
        }

        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { bool v; return m_Bools.TryGetValue(id, out v) && v; }
        public void SetBool(string name, bool value) { m_Bools[StringToHash(name)] = value; }

        public float GetFloat(string name) { float v; return m_Floats.TryGetValue(StringToHash(name), out v) ? v : 0f; }
        public void SetFloat(string name, float value) { m_Floats[StringToHash(name)] = value; }

        public int GetInteger(string name) { int v; return m_Ints.TryGetValue(StringToHash(name), out v) ? v : 0; }
        public void SetInteger(string name, int value) { m_Ints[StringToHash(name)] = value; }

        /// <summary>A trigger stays set (GetBool reads it) since no transition consumes it.</summary>
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { m_Bools[id] = true; }
    }
}
