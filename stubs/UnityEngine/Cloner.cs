// Stand-in for Unity's Object.Instantiate copy: what Unity's serializer would copy, with references into the copied hierarchy re-pointed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Copies, as Unity's serializer does: fields of the project's types when public or [SerializeField] (not
    /// [NonSerialized], static or readonly), of the stand-ins' own types all fields but [NonSerialized] ones; values of
    /// [Serializable] classes and structs, arrays and List&lt;T&gt; are copied deep; a reference to an Object inside the
    /// copied hierarchy (GameObject, Transform, component), a UnityEvent listener's target included, points at the copy's
    /// own object; other Objects (assets, ScriptableObjects, scene objects) stay shared.
    /// </summary>
    internal static class Cloner
    {
        private static readonly Assembly s_StubAssembly = typeof(Object).Assembly;
        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (!original)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.m_GameObject;
            if (source == null)
            {
                var asset = (Object)CopyComposite(original, map);
                asset.m_Name = original.m_Name + "(Clone)";
                return asset;
            }

            GameObject clone = Shell(source, map);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            clone.m_Name = source.m_Name + "(Clone)";
            clone.m_Scene = SceneManagement.SceneManager.CurrentHandle;
            Transform t = clone.transform;
            if (parent != null)
                t.Attach(parent);
            if (placed)
            {
                t.position = position;
                t.rotation = rotation;
            }
            else if (parent == null)
            {
                t.m_LocalPosition = source.transform.position;
                t.m_LocalRotation = source.transform.rotation;
            }
            foreach (GameObject g in Host.Subtree(clone))
            {
                Host.Register(g);
                foreach (Component c in g.m_Components)
                    if (c is MonoBehaviour b)
                        Host.Register(b);
            }
            Host.Refresh(clone);
            return original is GameObject ? clone : (Object)map[original];
        }

        /// <summary>The copied objects and components, with empty fields yet.</summary>
        private static GameObject Shell(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.m_Name, true);
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            foreach (Component c in source.m_Components)
            {
                var copy = (Component)New(c.GetType());
                go.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.m_Children)
                Shell(child.m_GameObject, map).transform.Attach(go.transform);
            return go;
        }

        private static object New(Type type)
        {
            if (!type.IsValueType && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        private static FieldInfo[] Fields(Type type)
        {
            if (s_Fields.TryGetValue(type, out FieldInfo[] fields))
                return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                bool stub = t.Assembly == s_StubAssembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                        continue;
                    if (stub || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly))
                        list.Add(f);
                }
            }
            fields = list.ToArray();
            s_Fields[type] = fields;
            return fields;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                bool stub = f.DeclaringType.Assembly == s_StubAssembly;
                if (!stub && (f.FieldType.IsInterface || f.FieldType == typeof(object)))
                    continue;
                if (TryCopy(f.GetValue(from), stub, map, out object value))
                    f.SetValue(to, value);
            }
        }

        private static bool IsSerializableClass(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
                && !(t.Namespace ?? "").StartsWith("System");
        }

        /// <summary>The copy of one value; false when Unity would not copy a field holding it (it then keeps the value
        /// the new object's constructor gave). Fields of the stand-ins' own types share what they cannot copy.</summary>
        private static bool TryCopy(object value, bool stub, Dictionary<object, object> map, out object result)
        {
            result = value;
            if (value == null)
                return true;
            Type t = value.GetType();
            if (value is Object o)
            {
                if (map.TryGetValue(o, out object mapped))
                    result = mapped;
                return true;
            }
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal)
                return true;
            if (map.TryGetValue(value, out object seen))
            {
                result = seen;
                return true;
            }
            if (value is Delegate d)
            {
                result = Rebind(d, map);
                return stub;
            }
            // Every listener is copied and re-bound here, unlike Unity, where listeners added with
            // AddListener are not serialized, so a clone's event starts without them and keeps
            // only the listeners set up in the inspector.
            if (value is UnityEventBase e)
            {
                var copy = (UnityEventBase)New(t);
                map[value] = copy;
                copy.m_Calls = e.m_Calls.ConvertAll(call => Rebind(call, map));
                result = copy;
                return true;
            }
            if (t.IsArray)
            {
                var array = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++)
                {
                    if (!TryCopy(array.GetValue(i), stub, map, out object item))
                        return false;
                    copy.SetValue(item, i);
                }
                result = copy;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)value;
                var copy = (IList)Activator.CreateInstance(t);
                map[value] = copy;
                foreach (object element in list)
                {
                    if (!TryCopy(element, stub, map, out object item))
                        return false;
                    copy.Add(item);
                }
                result = copy;
                return true;
            }
            // Because the map already holds this value, two fields that hold one [Serializable]
            // object end up pointing at one copy here. Unity's serializer stores such values
            // inline, so in Unity each field gets its own copy.
            if (IsSerializableClass(t))
            {
                result = CopyComposite(value, map);
                return true;
            }
            return stub || (t.IsValueType && t.Assembly == s_StubAssembly);
        }

        /// <summary>A new object of the same type with the fields copied (a boxed struct for a struct).</summary>
        private static object CopyComposite(object value, Dictionary<object, object> map)
        {
            object copy = New(value.GetType());
            if (!value.GetType().IsValueType)
                map[value] = copy;
            CopyFields(value, copy, map);
            return copy;
        }

        /// <summary>Each call whose target is inside the copied hierarchy calls the copy's object instead.</summary>
        private static Delegate Rebind(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (Delegate call in d.GetInvocationList())
            {
                Delegate part = call;
                if (call.Target is Object o && map.TryGetValue(o, out object copy))
                    part = Delegate.CreateDelegate(call.GetType(), copy, call.Method);
                result = Delegate.Combine(result, part);
            }
            return result;
        }
    }
}
