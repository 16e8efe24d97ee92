// Stand-in for the geometry kernel, for this library's tests and example.
// Vector math shared by every area.
using System;

namespace GeometryKernel
{
    public readonly struct Vec
    {
        public const double Tol = 1e-6;

        public readonly double X, Y, Z;

        public Vec(double x, double y, double z)
        {
            X = x; Y = y; Z = z;
        }

        public static readonly Vec Zero = new Vec(0, 0, 0);
        public static readonly Vec UnitX = new Vec(1, 0, 0);
        public static readonly Vec UnitY = new Vec(0, 1, 0);
        public static readonly Vec UnitZ = new Vec(0, 0, 1);

        public static Vec operator +(Vec a, Vec b) => new Vec(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vec operator -(Vec a, Vec b) => new Vec(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vec operator -(Vec a) => new Vec(-a.X, -a.Y, -a.Z);
        public static Vec operator *(Vec a, double s) => new Vec(a.X * s, a.Y * s, a.Z * s);
        public static Vec operator *(double s, Vec a) => a * s;
        public static Vec operator /(Vec a, double s) => new Vec(a.X / s, a.Y / s, a.Z / s);

        public double Dot(Vec b) => X * b.X + Y * b.Y + Z * b.Z;
        public Vec Cross(Vec b) => new Vec(Y * b.Z - Z * b.Y, Z * b.X - X * b.Z, X * b.Y - Y * b.X);
        public double Length => Math.Sqrt(Dot(this));
        public double DistanceTo(Vec b) => (this - b).Length;
        public bool IsZero(double tol = Tol) => Length < tol;
        public bool AlmostEquals(Vec b, double tol = Tol) => DistanceTo(b) < tol;

        /// <summary>
        /// The unit vector in this direction; a zero vector has none.
        /// </summary>
        public Vec Normalize()
        {
            var length = Length;
            if (length < 1e-12)
                throw new ArgumentException("A zero vector has no direction to normalise.");
            return this / length;
        }

        /// <summary>
        /// A unit vector perpendicular to this one.
        /// </summary>
        public Vec AnyPerpendicular()
        {
            var n = Normalize();
            var helper = Math.Abs(n.X) < 0.9 ? UnitX : UnitY;
            return (helper - n * helper.Dot(n)).Normalize();
        }

        /// <summary>
        /// Rotation of this vector about a unit axis by an angle in radians (Rodrigues).
        /// </summary>
        public Vec RotateAbout(Vec axis, double radians)
        {
            var k = axis.Normalize();
            var c = Math.Cos(radians);
            var s = Math.Sin(radians);
            return this * c + k.Cross(this) * s + k * (k.Dot(this) * (1 - c));
        }

        /// <summary>
        /// Angle to another vector, in radians from 0 to pi.
        /// </summary>
        public double AngleTo(Vec b)
        {
            return Math.Atan2(Cross(b).Length, Dot(b));
        }

        public static double Radians(double degrees) => degrees * Math.PI / 180.0;
        public static double Degrees(double radians) => radians * 180.0 / Math.PI;

        public double[] ToArray() => new[] { X, Y, Z };
        public static Vec FromArray(double[] a) => new Vec(a[0], a[1], a[2]);

        public override string ToString() => $"({X}, {Y}, {Z})";
    }
}
