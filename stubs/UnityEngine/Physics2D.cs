// Stand-in for the Unity engine's 2D physics. The scripts cast from a point along z with a zero 2D
// direction, so a raycast hits the enabled Collider2D on an active object whose bounds hold that
// point (the nearest along +z first). Bodies keep the forces asked of them as velocity.
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1f, 1f);

        public bool OverlapPoint(Vector2 point)
        {
            Vector3 centre = transform.position + (Vector3)offset;
            return point.x >= centre.x - size.x / 2 && point.x <= centre.x + size.x / 2
                && point.y >= centre.y - size.y / 2 && point.y <= centre.y + size.y / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Collider2D hit = Object.FindObjectsOfType<Collider2D>()
                .Where(c => c.enabled && c.OverlapPoint(origin))
                .OrderBy(c => c.transform.position.z)
                .FirstOrDefault();
            return new RaycastHit2D { collider = hit, point = hit == null ? Vector2.zero : origin };
        }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic = true;
        public Vector2 velocity;
        public float angularVelocity;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
        }

        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode = ForceMode2D.Force)
        {
            AddForce(relativeForce, mode);
        }
    }

    public class HingeJoint2D : Behaviour
    {
    }
}
