// Stand-in for Unity's UnityEngine.Component and Behaviour (engine): what every component shares.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        // Depth first over this object and its active children.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(transform, found, false);
            return found.ToArray();
        }

        public bool CompareTag(string tag)
        {
            // A plain string comparison: an undefined tag just gives false, whereas Unity reports
            // it as an error.
            return gameObject.tag == tag;
        }

        internal static void Collect<T>(Transform t, List<T> found, bool enabledOnly)
        {
            if (!t.gameObject.activeSelf)
            {
                return;
            }
            foreach (Component component in t.gameObject.components)
            {
                if (component is T match && !(enabledOnly && component is Behaviour b && !b.enabled))
                {
                    found.Add(match);
                }
            }
            foreach (Transform child in t.children)
            {
                Collect(child, found, enabledOnly);
            }
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        // A MonoBehaviour that has had its Awake gets OnEnable/OnDisable while its object is active.
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled)
                {
                    return;
                }
                isEnabled = value;
                if (this is MonoBehaviour behaviour && behaviour.awoken && gameObject.activeInHierarchy)
                {
                    EngineHost.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }
}
