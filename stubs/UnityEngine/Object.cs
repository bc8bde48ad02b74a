// Stand-in for Unity's UnityEngine.Object (engine): name, null after destruction, Instantiate, Destroy, find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            if (other is Object o)
            {
                return this == o;
            }
            return other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return id;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform t = SourceOf(original).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        // Clones the whole hierarchy of original's GameObject; references inside it point to the clone.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = SourceOf(original);
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneObjects(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component component)
                {
                    CopyComponent(component, (Component)pair.Value, map);
                }
            }
            clone.transform.localPosition = position;
            clone.transform.localRotation = rotation;
            if (clone.activeSelf)
            {
                EngineHost.Activation(clone, true);
            }
            return (T)map[original];
        }

        private static GameObject SourceOf(Object original)
        {
            return original as GameObject ?? ((Component)original).gameObject;
        }

        private static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.activeSelf = source.activeSelf;
            go.transform.Attach(parent);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                {
                    Component copy = (Component)Activator.CreateInstance(component.GetType());
                    copy.gameObject = go;
                    go.components.Add(copy);
                    map[component] = copy;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CloneObjects(child.gameObject, go.transform, map);
            }
            return go;
        }

        private static void CopyComponent(Component source, Component copy, Dictionary<object, object> map)
        {
            if (source is Transform from)
            {
                Transform to = (Transform)copy;
                to.localPosition = from.localPosition;
                to.localRotation = from.localRotation;
                to.localScale = from.localScale;
                return;
            }
            if (source is Behaviour behaviour)
            {
                ((Behaviour)copy).isEnabled = behaviour.isEnabled;
            }
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                CopyFields(t, source, copy, map);
            }
        }

        private static void CopyFields(Type type, object source, object copy, Dictionary<object, object> map)
        {
            // Every instance field is copied, private and non-serialized ones included, so the
            // clone also repeats runtime state; Unity copies only serialized fields and leaves the
            // rest at the values a new instance gets.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                field.SetValue(copy, MapValue(field.GetValue(source), map));
            }
        }

        // Objects of the cloned hierarchy map to their clones; arrays, lists and [Serializable] classes
        // (not the runtime's own) are copied with their elements mapped; the rest is shared.
        private static object MapValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (map.TryGetValue(value, out object done))
            {
                return done;
            }
            Type type = value.GetType();
            if (value is Array array && array.Rank == 1)
            {
                Array copy = (Array)array.Clone();
                map[value] = copy;
                if (!type.GetElementType().IsValueType)
                {
                    for (int i = 0; i < copy.Length; i++)
                    {
                        copy.SetValue(MapValue(array.GetValue(i), map), i);
                    }
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                map[value] = list;
                foreach (object item in (IList)value)
                {
                    list.Add(MapValue(item, map));
                }
                return list;
            }
            // Delegates are shared, and a [Serializable] holder such as UnityEvent gets a new
            // listener list with the same delegates, so a clone keeps listeners added with
            // AddListener, still bound to the original's targets; Unity does not carry such
            // runtime listeners over to a clone.
            if (!(value is Object) && !(value is Delegate) && type.IsDefined(typeof(SerializableAttribute), false)
                && !type.Assembly.GetName().Name.StartsWith("System"))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                for (Type t = type; t != typeof(object); t = t.BaseType)
                {
                    CopyFields(t, value, copy, map);
                }
                return copy;
            }
            return value;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        // Done at the end of the frame in which the delay (scaled time) has passed.
        public static void Destroy(Object obj, float t)
        {
            if (obj != null)
            {
                EngineHost.destroys.Add((obj, Time.now + t));
            }
        }

        [Obsolete("use Object.Destroy instead.")]
        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            SourceOf(target).dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineHost.objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component component in go.components)
                    {
                        if (component is T found)
                        {
                            return found;
                        }
                    }
                }
            }
            return null;
        }
    }
}
