// Stand-in for the engine's physics, maths and plain components (UnityEngine), not the engine: plain
// records with no simulation; a collider is a sphere that Physics.Raycast can meet.
using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        // Moves current toward target by at most maxDistanceDelta, without passing it.
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }

        /// <summary>
        /// Any non-zero length is scaled to 1 here, unlike Unity, which sets a vector shorter than
        /// about 1e-5 to zero.
        /// </summary>
        public void Normalize() => this = magnitude > 0 ? this * (1 / magnitude) : this;

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public struct Color
    {
        /// <summary>
        /// Gives the default colour with every channel 0, unlike Unity, where red is (1, 0, 0, 1).
        /// </summary>
        public static Color red => new Color();
    }

    // Editor drawing: never called at run time.
    public static class Gizmos
    {
        public static Color color;
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }

    public static class Mathf
    {
        public static float Min(float a, float b) => Math.Min(a, b);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // The upper bound is left out.
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        /// <summary>
        /// The float overload never returns max, since NextDouble stays below 1, unlike Unity,
        /// where both ends are inclusive.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public enum ForceMode
    {
        Force,
        Impulse,
    }

    public class Camera : Component
    {
        /// <summary>
        /// Returns the first Camera that Engine.Find yields, with no tag check, unlike Unity, which
        /// returns the enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Find<Camera>(false).FirstOrDefault();
    }

    public class Animator : Component
    {
        // The triggers that are set.
        public ImmutableHashSet<string> triggers = ImmutableHashSet<string>.Empty;

        public void SetTrigger(string name) => triggers = triggers.Add(name);
        public void ResetTrigger(string name) => triggers = triggers.Remove(name);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public int particleCount;

        // Each play emits one burst; Clear removes what was emitted.
        public void Play()
        {
            isPlaying = true;
            particleCount++;
        }

        public void Clear() => particleCount = 0;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 force;

        // An impulse changes the velocity at once (a mass of 1); a force is only kept.
        public void AddForce(Vector3 value, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse)
            {
                velocity += value;
            }
            else
            {
                force += value;
            }
        }
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest active collider that the ray meets within maxDistance; one that holds the
        // origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            direction.Normalize();
            float nearest = maxDistance;
            foreach (Collider collider in Engine.Find<Collider>(false))
            {
                Vector3 toCentre = collider.transform.position - origin;
                float along = Vector3.Dot(toCentre, direction);
                float apart = Vector3.Dot(toCentre, toCentre) - along * along;
                float r2 = collider.radius * collider.radius;
                if (toCentre.magnitude <= collider.radius || along < 0 || apart > r2)
                {
                    continue;
                }
                float distance = along - MathF.Sqrt(r2 - apart);
                if (distance <= nearest)
                {
                    nearest = distance;
                    hit.point = origin + direction * distance;
                    hit.collider = collider;
                }
            }
            return hit.collider != null;
        }
    }
}
