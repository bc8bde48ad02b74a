// Stand-in for Unity's 2D physics components (engine): Collider2D, BoxCollider2D, CircleCollider2D and
// PointEffector2D. EngineHost.Step tests trigger boxes; there are no forces.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        // Unscaled width and height of the axis-aligned trigger box.
        internal virtual Vector2 BoxSize
        {
            get { return new Vector2(0, 0); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 BoxSize
        {
            get { return size; }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 BoxSize
        {
            // The circle's bounding square, unlike Unity's round collider shape.
            get { return new Vector2(radius * 2, radius * 2); }
        }
    }

    public class PointEffector2D : Behaviour
    {
        public float forceMagnitude;
    }
}
