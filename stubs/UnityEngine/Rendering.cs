// Stand-in for Unity's rendering components and assets (engine): Camera, Renderer, SpriteRenderer,
// Sprite, Animator and ParticleSystem keep their state only; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        // The first enabled camera on an active object tagged "MainCamera", or null.
        public static Camera main
        {
            get
            {
                foreach (Camera camera in EngineHost.FindAll<Camera>())
                {
                    if (camera.gameObject.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder;

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        // Every sprite counts as one unit square, scaled by the transform's lossy scale.
        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 size = new Vector3(System.Math.Abs(scale.x), System.Math.Abs(scale.y), System.Math.Abs(scale.z));
                return new Bounds(transform.position, size);
            }
        }
    }

    public class Sprite : Object
    {
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public HashSet<string> triggers = new HashSet<string>();
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public float time;

        public void Play()
        {
            isPlaying = true;
        }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            if (restart)
            {
                time = 0;
            }
            time += t;
        }
    }
}
