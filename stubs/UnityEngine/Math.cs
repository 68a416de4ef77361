// Stand-in for the Unity engine, not the engine: Vector3 and Quaternion, with System.Numerics
// doing the math.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        /// <summary>
        /// Moves current toward target by at most maxDistanceDelta, never past it.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = ((N.Vector3)toTarget).Length();
            if (distance <= maxDistanceDelta || distance == 0)
            {
                return target;
            }
            return current + toTarget * (maxDistanceDelta / distance);
        }

        /// <summary>
        /// These conversions to and from System.Numerics.Vector3 exist only in this stub; Unity's
        /// Vector3 has none.
        /// </summary>
        public static implicit operator N.Vector3(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
        public static implicit operator Vector3(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>
    /// This stub keeps the rotation in a private System.Numerics quaternion and has no public x, y,
    /// z and w, unlike Unity's Quaternion, which exposes them.
    /// </summary>
    public struct Quaternion
    {
        N.Quaternion q;

        public static Quaternion identity { get { return new Quaternion { q = N.Quaternion.Identity }; } }

        /// <summary>
        /// The rotation whose forward (z) axis looks along forward, with its up axis toward
        /// upwards; identity for a zero direction.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            N.Vector3 f = forward;
            if (f.LengthSquared() == 0)
            {
                return identity;
            }
            f = N.Vector3.Normalize(f);
            N.Vector3 r = N.Vector3.Normalize(N.Vector3.Cross(upwards, f));
            N.Vector3 u = N.Vector3.Cross(f, r);
            N.Matrix4x4 m = new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
            return new Quaternion { q = N.Quaternion.CreateFromRotationMatrix(m) };
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion { q = N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)) };
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            return N.Vector3.Transform(point, rotation.q);
        }
    }
}
