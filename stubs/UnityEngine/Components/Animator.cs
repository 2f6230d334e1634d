// Stand-in for Unity's Animator: no states run; it holds the parameters set on it.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] private readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();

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

        public void SetFloat(string name, float value) { }

        public void SetInteger(string name, int value) { }

        /// <summary>A trigger stays set (GetBool reads it) since no transition consumes it.</summary>
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { m_Bools[id] = true; }
    }
}
