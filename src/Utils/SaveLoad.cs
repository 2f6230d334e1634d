/*
 * Writes an object to a per-key JSON file and reads it back into an existing object, both by
 * reflection. EncSave sends the object's runtime type through ToJson, which recurses over
 * SavedFields for objects and over elements for arrays and lists. EncLoad parses the file and
 * hands the root to Overwrite, which fills the given object in place and calls FromJson for each
 * field present. FromJson builds fresh instances for nested objects and collections. Saving and
 * loading both pick fields through SavedFields and IsSaved, so loading looks for the same field
 * names that saving wrote.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using LitJson;
using UnityEngine;

namespace IxroMex.Utils
{
    /// <summary>
    /// Saves an object as plain JSON in the file "key.json" under Application.persistentDataPath (no
    /// cipher). Fields are chosen as Unity's JsonUtility chooses them: public and [SerializeField]
    /// instance fields, not [NonSerialized] or readonly ones, through [Serializable] classes and
    /// structs, arrays and List&lt;T&gt;; enums are saved as ints. Other types (Dictionary, DateTime,
    /// nullables, references to UnityEngine.Object) are not saved. A null string, object or list is
    /// saved as null and read back as null.
    /// </summary>
    public static class SaveLoad
    {
        public static void EncSave(string key, object obj)
        {
            // CreateDirectory does nothing when the folder already exists, and WriteAllText then
            // replaces any earlier file for the key.
            Directory.CreateDirectory(Application.persistentDataPath);
            // obj.GetType() throws on a null obj. The runtime type picks the root's fields, but
            // nested fields and elements use their declared types, so a subclass held in a
            // base-typed field saves only the base type's fields.
            File.WriteAllText(PathOf(key), ToJson(obj, obj.GetType()).ToJson());
        }

        /// <summary>
        /// Overwrites the saved fields of obj itself; fields absent from the file keep their values and a
        /// missing file changes nothing.
        /// </summary>
        public static void EncLoad(string key, object obj)
        {
            string path = PathOf(key);
            if (File.Exists(path))
            {
                // Changes land in obj itself, so a struct passed here is changed only in its boxed
                // copy.
                Overwrite(obj, JsonMapper.ToObject(File.ReadAllText(path)));
            }
        }

        public static void EncDelete(string key)
        {
            File.Delete(PathOf(key));
        }

        private static string PathOf(string key)
        {
            // Save, load and delete share this path: the key "settings" gives settings.json in the
            // save folder.
            return Path.Combine(Application.persistentDataPath, key + ".json");
        }

        private static IEnumerable<FieldInfo> SavedFields(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                // DeclaredOnly at each level, walking up BaseType, is needed because GetFields
                // never returns a base class's private fields; derived fields come before base
                // ones.
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField), true)) && !field.IsDefined(typeof(NonSerializedAttribute), false) && !field.IsInitOnly && IsSaved(field.FieldType))
                    {
                        yield return field;
                    }
                }
            }
        }

        private static bool IsSaved(Type type)
        {
            Type element = ElementType(type);
            if (element != null)
            {
                // Unity saves no list of lists.
                return ElementType(element) == null && IsSaved(element);
            }
            // The core-library clause is what excludes DateTime and other [Serializable] system
            // types; the generic clause excludes Dictionary and nullables.
            return type.IsPrimitive || type == typeof(string) || type.IsEnum ||
                (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && !type.IsGenericType &&
                    type.Assembly != typeof(object).Assembly && !typeof(UnityEngine.Object).IsAssignableFrom(type));
        }

        /// <summary>
        /// The element type of an array or List&lt;T&gt;, else null.
        /// </summary>
        private static Type ElementType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
        }

        private static JsonData ToJson(object value, Type type)
        {
            if (value == null)
            {
                // A null becomes a JSON null entry rather than a missing key, so loading sets the
                // field back to null.
                return null;
            }
            if (type == typeof(string))
            {
                return new JsonData((string)value);
            }
            if (type == typeof(bool))
            {
                return new JsonData((bool)value);
            }
            if (type == typeof(float) || type == typeof(double))
            {
                return new JsonData(Convert.ToDouble(value));
            }
            // Convert.ToInt64 throws OverflowException for a ulong above long.MaxValue.
            if (type == typeof(long) || type == typeof(ulong) || type == typeof(uint))
            {
                return new JsonData(Convert.ToInt64(value));
            }
            // Remaining integer types, char and enums go out as Int32; an enum member with value 2
            // is written as 2.
            if (type.IsPrimitive || type.IsEnum)
            {
                return new JsonData(Convert.ToInt32(value));
            }
            JsonData data = new JsonData();
            Type element = ElementType(type);
            if (element != null)
            {
                data.SetJsonType(JsonType.Array);
                foreach (object item in (IEnumerable)value)
                {
                    data.Add(ToJson(item, element));
                }
                return data;
            }
            data.SetJsonType(JsonType.Object);
            foreach (FieldInfo field in SavedFields(type))
            {
                data[field.Name] = ToJson(field.GetValue(value), field.FieldType);
            }
            return data;
        }

        private static object FromJson(JsonData data, Type type)
        {
            if (data == null)
            {
                return null;
            }
            if (type == typeof(string))
            {
                return data.ValueAsString(null);
            }
            if (type == typeof(bool))
            {
                // Only a JSON true gives true; a number, or the string "true", reads as false.
                return data.IsBoolean && (bool)data;
            }
            if (type == typeof(float) || type == typeof(double))
            {
                // Whole numbers are accepted too: a saved 3 becomes 3f through ValueAsLong.
                return Convert.ChangeType(data.IsDouble ? (double)data : data.ValueAsLong(0), type);
            }
            if (type.IsEnum)
            {
                // Numbers with no named member are kept as they are, and non-numeric values give
                // the member with value 0.
                return Enum.ToObject(type, data.ValueAsLong(0));
            }
            if (type.IsPrimitive)
            {
                // Convert.ChangeType throws OverflowException when the stored number does not fit,
                // such as 300 into a byte.
                return Convert.ChangeType(data.ValueAsLong(0), type);
            }
            Type element = ElementType(type);
            if (element != null)
            {
                // Elements are gathered in a List first because an array's length is known only
                // after the loop.
                IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (JsonData item in (IList)data)
                {
                    items.Add(FromJson(item, element));
                }
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Count);
                    items.CopyTo(array, 0);
                    return array;
                }
                return items;
            }
            // A class without a parameterless constructor (such as PlayerItem) is made without running one.
            object target = type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
            // An object made without a constructor also skips its field initializers, so fields
            // the file lacks stay zero or null.
            Overwrite(target, data);
            return target;
        }

        private static void Overwrite(object target, JsonData data)
        {
            foreach (FieldInfo field in SavedFields(target.GetType()))
            {
                if (data.ContainsKey(field.Name))
                {
                    // A nested object is always a new instance, not the one the field held before.
                    field.SetValue(target, FromJson(data[field.Name], field.FieldType));
                }
            }
        }
    }
}
