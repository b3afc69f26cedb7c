// Stand-in for the Unity engine, not the real one: rays against sphere colliders and rigidbodies that move by their velocity.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) {
            direction.Normalize();
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public float distance;
    }

    public struct LayerMask
    {
        int mask;

        public static implicit operator int(LayerMask layerMask) => layerMask.mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { mask = mask };
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
            // -1 takes every layer. Unity's two-argument Raycast uses DefaultRaycastLayers
            // instead, which leaves out the Ignore Raycast layer.
            return Raycast(ray, out hitInfo, float.PositiveInfinity, -1, QueryTriggerInteraction.UseGlobal);
        }
        // The nearest collider on the ray within maxDistance and layerMask; one that holds the ray's origin is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) {
            // queryTriggerInteraction is not read here, unlike Unity, where it decides whether
            // triggers are hit.
            hitInfo = new RaycastHit { distance = maxDistance };
            bool found = false;
            foreach (SphereCollider sphere in PlayerLoop.live<SphereCollider>()) {
                Vector3 fromCentre = ray.origin - sphere.transform.position;
                float along = Vector3.Dot(fromCentre, ray.direction);
                float outside = Vector3.Dot(fromCentre, fromCentre) - sphere.radius * sphere.radius;
                float distance = -along - MathF.Sqrt(along * along - outside);
                if ((layerMask & 1 << sphere.gameObject.layer) != 0 && outside > 0f && distance >= 0f && distance <= hitInfo.distance) {
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, collider = sphere, distance = distance };
                    found = true;
                }
            }
            return found;
        }
    }
}
