// Stand-in for Unity's Object: a destroyed object equals null.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate copies every instance field between the concrete type and Component, private and
    /// non-serialized ones included. It also deep-copies any class from the game's own assemblies,
    /// whether or not it is marked Serializable. Unity, by contrast, copies only serialized fields.
    /// References into the copied hierarchy are redirected to their copies through the map that
    /// CloneTree fills. Destroy only queues the object for the Host. DestroyImmediate removes
    /// children first, then components, and calls OnDestroy only on behaviours that were awoken.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string objectName = string.Empty;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other) { return other is Object && this == (Object)other; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                for (int i = go.transform.childCount - 1; i >= 0; i--) DestroyImmediate(go.transform.GetChild(i).gameObject);
                for (int i = go.components.Count - 1; i >= 0; i--) DestroyComponent(go.components[i]);
                go.transform.SetParent(null, false);
                Host.Unregister(go);
            }
            else if (obj is Transform)
            {
                throw new InvalidOperationException("Destroying the transform component is not allowed.");
            }
            else if (obj is Component)
            {
                DestroyComponent((Component)obj);
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
            obj.destroyed = true;
        }

        // A scene load does not unload objects in this stand-in, so every object already lives on.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static void Destroy(Object obj)
        {
            Host.destroyQueue.Add(obj);
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && b.awoken) Host.Call(b, "OnDestroy");
            c.destroyed = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.Components<T>().ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, source.name + "(Clone)", map);
            foreach (Object clone in map.Values) Remap(clone, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            Host.Awaken(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, string name, Dictionary<Object, Object> map)
        {
            RectTransform rect = source.transform as RectTransform;
            GameObject copy = rect == null ? new GameObject(name) : new GameObject(name, typeof(RectTransform));
            if (rect != null)
            {
                RectTransform copyRect = (RectTransform)copy.transform;
                copyRect.sizeDelta = rect.sizeDelta;
                copyRect.anchorMin = rect.anchorMin;
                copyRect.anchorMax = rect.anchorMax;
                copyRect.pivot = rect.pivot;
            }
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelf = source.activeSelf || source.asset;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                Component clone = c.CloneFor(copy);
                copy.components.Add(clone);
                map[c] = clone;
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                GameObject child = source.transform.GetChild(i).gameObject;
                CloneTree(child, child.name, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void Remap(Object clone, Dictionary<Object, Object> map)
        {
            if (!(clone is Component) || clone is Transform) return;
            CopyFields(clone, typeof(Component), map);
        }

        static void CopyFields(object target, Type upTo, Dictionary<Object, Object> map)
        {
            for (Type t = target.GetType(); t != upTo && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(target, Copy(f.GetValue(target), map));
                }
            }
        }

        // Lists, arrays, dictionaries and the game's own serializable classes are copied, as
        // Unity's serialization does; references into the copied hierarchy point at the copies.
        static object Copy(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType || value is Delegate) return value;
            Object asset = value as Object;
            if (!ReferenceEquals(asset, null))
            {
                Object mapped;
                return map.TryGetValue(asset, out mapped) ? mapped : asset;
            }
            if (value is Array)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(source.GetType().GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++) copy.SetValue(Copy(source.GetValue(i), map), i);
                return copy;
            }
            if (value is System.Collections.IDictionary)
            {
                System.Collections.IDictionary copy = (System.Collections.IDictionary)Activator.CreateInstance(value.GetType());
                foreach (System.Collections.DictionaryEntry e in (System.Collections.IDictionary)value) copy[e.Key] = Copy(e.Value, map);
                return copy;
            }
            if (value is System.Collections.IList && value.GetType().IsGenericType)
            {
                System.Collections.IList copy = (System.Collections.IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (System.Collections.IList)value) copy.Add(Copy(item, map));
                return copy;
            }
            if (value.GetType().Assembly == typeof(object).Assembly || value.GetType().Assembly == typeof(Object).Assembly) return value;
            object clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
            CopyFields(clone, typeof(object), map);
            return clone;
        }

        internal object ShallowCopy()
        {
            return MemberwiseClone();
        }
    }
}
