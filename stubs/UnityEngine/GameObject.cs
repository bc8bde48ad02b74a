// Stand-in for Unity's UnityEngine.GameObject (engine): components, activation, tag and Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool dontDestroy;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // Awake/OnEnable or OnDisable run for the behaviours whose activity in the hierarchy changes.
        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                EngineHost.Activation(this, value);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                EngineHost.Wake(behaviour);
            }
            return component;
        }

        // An active object by name, or by a path "A/B/C" whose first part names any object.
        public static GameObject Find(string name)
        {
            // A leading slash is trimmed, so "/A" matches any object named A, while Unity limits
            // it to a root object; each further part is then looked up with Transform.Find below
            // that object.
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in EngineHost.objects)
            {
                if (go.name != parts[0])
                {
                    continue;
                }
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    t = t.Find(parts[i]);
                }
                if (t != null && t.gameObject.activeInHierarchy)
                {
                    return t.gameObject;
                }
            }
            return null;
        }
    }
}
