// Stand-in for Unity's serialization: what Instantiate copies (public and [SerializeField] fields,
// references inside the copy pointing into the copy) and the blank objects a prefab asset holds
// in the references it serializes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type)
        {
            if (cache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false)
                        && !f.IsInitOnly && Serializable(f.FieldType))
                        list.Add(f);
            return cache[type] = list.ToArray();
        }

        static bool Serializable(Type t)
        {
            // decimal passes here although Unity's serializer does not support it.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            // Delegate fields count as serialized here, so a copy gets them rebound; Unity does
            // not serialize plain C# delegates, so an instantiated copy leaves them null.
            if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            // Nested collections such as a list of lists pass here; Unity's serializer skips them.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false);
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static object New(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }

        internal static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Delegate d:
                    var parts = d.GetInvocationList().Select(x =>
                        x.Target != null && map.TryGetValue(x.Target, out var target) ? Delegate.CreateDelegate(x.GetType(), target, x.Method) : x);
                    return Delegate.Combine(parts.ToArray());
                case string _: return value;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                    return na;
                case IList l when value.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var x in l) nl.Add(CopyValue(x, map));
                    return nl;
            }
            var type = value.GetType();
            if (type.IsValueType) return value;
            var copy = New(type);
            CopyFields(value, copy, map);
            return copy;
        }
    }

    internal static class Placeholders
    {
        /// Fills the serialized references still empty when a behaviour first wakes.
        internal static void Fill(MonoBehaviour owner)
        {
            foreach (var f in Serialization.Fields(owner.GetType()))
            {
                if (f.GetValue(owner) != null && !(f.GetValue(owner) is Object o && !o)) continue;
                var t = f.FieldType;
                if (t.IsArray) f.SetValue(owner, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(owner, Activator.CreateInstance(t));
                else if (typeof(Object).IsAssignableFrom(t)) f.SetValue(owner, Make(t, f.Name, owner));
                else if (t.IsClass && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string)) f.SetValue(owner, Serialization.New(t));
            }
        }

        internal static Object Make(Type t, string name, Component owner)
        {
            if (t.IsAbstract) return null;
            if (t == typeof(GameObject)) return Child(owner, name);
            if (typeof(Component).IsAssignableFrom(t))
            {
                for (var p = owner.transform; p != null && typeof(MonoBehaviour).IsAssignableFrom(t); p = p.parent)
                {
                    var found = p.gameObject.GetComponent(t);
                    if (found != null && found != owner) return found;
                }
                var child = Child(owner, name);
                if (t == typeof(Transform) || t == typeof(RectTransform)) return child.transform;
                return child.AddComponent(t);
            }
            var asset = (Object)Activator.CreateInstance(t, true);
            asset.name = name;
            return asset;
        }

        static GameObject Child(Component owner, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(owner.transform);
            return go;
        }
    }
}
