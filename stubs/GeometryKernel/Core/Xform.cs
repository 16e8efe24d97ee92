// Stand-in for the geometry kernel, for this library's tests and example.
// Affine transform: a point p goes to Origin + p.X * XAxis + p.Y * YAxis + p.Z * ZAxis.
// Every area transforms its data through it.
using System;

namespace GeometryKernel
{
    public sealed class Xform
    {
        public readonly Vec Origin, XAxis, YAxis, ZAxis;

        public Xform(Vec origin, Vec xAxis, Vec yAxis, Vec zAxis)
        {
            Origin = origin; XAxis = xAxis; YAxis = yAxis; ZAxis = zAxis;
        }

        public static readonly Xform Identity = new Xform(Vec.Zero, Vec.UnitX, Vec.UnitY, Vec.UnitZ);

        public Vec Apply(Vec p) => Origin + ApplyVector(p);
        public Vec ApplyVector(Vec v) => XAxis * v.X + YAxis * v.Y + ZAxis * v.Z;

        public double Determinant => XAxis.Dot(YAxis.Cross(ZAxis));

        /// <summary>
        /// This transform followed by the other one.
        /// </summary>
        public Xform Then(Xform other)
        {
            return new Xform(other.Apply(Origin), other.ApplyVector(XAxis), other.ApplyVector(YAxis), other.ApplyVector(ZAxis));
        }

        public Xform Inverse()
        {
            var det = Determinant;
            if (Math.Abs(det) < 1e-12)
                throw new InvalidOperationException("A singular transform has no inverse.");
            // Rows of the inverse matrix are the cross products of the columns over the determinant.
            var r0 = YAxis.Cross(ZAxis) / det;
            var r1 = ZAxis.Cross(XAxis) / det;
            var r2 = XAxis.Cross(YAxis) / det;
            var x = new Vec(r0.X, r1.X, r2.X);
            var y = new Vec(r0.Y, r1.Y, r2.Y);
            var z = new Vec(r0.Z, r1.Z, r2.Z);
            var inverseLinear = new Xform(Vec.Zero, x, y, z);
            return new Xform(-inverseLinear.ApplyVector(Origin), x, y, z);
        }

        public static Xform Translation(Vec offset) => new Xform(offset, Vec.UnitX, Vec.UnitY, Vec.UnitZ);

        public static Xform Rotation(Vec origin, Vec axis, double degrees)
        {
            var r = Vec.Radians(degrees);
            var linear = new Xform(Vec.Zero, Vec.UnitX.RotateAbout(axis, r), Vec.UnitY.RotateAbout(axis, r), Vec.UnitZ.RotateAbout(axis, r));
            return About(origin, linear);
        }

        /// <summary>
        /// Scaling by sx, sy, sz along the axes of a frame (a transform with unit orthogonal axes).
        /// </summary>
        public static Xform Scaling(Xform frame, double sx, double sy, double sz)
        {
            var local = new Xform(Vec.Zero, new Vec(sx, 0, 0), new Vec(0, sy, 0), new Vec(0, 0, sz));
            return frame.Inverse().Then(local).Then(frame);
        }

        public static Xform Mirror(Vec planeOrigin, Vec planeNormal)
        {
            var n = planeNormal.Normalize();
            Vec Reflect(Vec v) => v - n * (2 * v.Dot(n));
            var linear = new Xform(Vec.Zero, Reflect(Vec.UnitX), Reflect(Vec.UnitY), Reflect(Vec.UnitZ));
            return About(planeOrigin, linear);
        }

        /// <summary>
        /// A linear map applied about a fixed point.
        /// </summary>
        public static Xform About(Vec fixedPoint, Xform linear)
        {
            return new Xform(fixedPoint - linear.ApplyVector(fixedPoint), linear.XAxis, linear.YAxis, linear.ZAxis);
        }
    }
}
