// Stand-in for the geometry kernel, for this library's tests and example.
using System;
using System.Text.Json;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public class VectorEntity : Entity, IVectorEntity
    {
        public VectorEntity(Vec value)
        {
            Value = value;
        }

        public Vec Value { get; }
        public double X => Value.X;
        public double Y => Value.Y;
        public double Z => Value.Z;
        public double Length => Value.Length;

        public IPointEntity AsPoint() => Value.ToPoint();
        public IVectorEntity Reverse() => (-Value).ToVector();
        public IVectorEntity Add(IVectorEntity other) => (Value + other.ToVec()).ToVector();
        public IVectorEntity Subtract(IVectorEntity other) => (Value - other.ToVec()).ToVector();
        public IVectorEntity Cross(IVectorEntity other) => Value.Cross(other.ToVec()).ToVector();
        public double Dot(IVectorEntity other) => Value.Dot(other.ToVec());
        public IVectorEntity Normalized() => Value.Normalize().ToVector();
        public IVectorEntity Scale(double factor) => (Value * factor).ToVector();
        public IVectorEntity Scale(double x, double y, double z) => new Vec(X * x, Y * y, Z * z).ToVector();
        public IVectorEntity Transform(ICoordinateSystemEntity cs) => cs.ToXform().ApplyVector(Value).ToVector();
        public IVectorEntity Rotate(IVectorEntity axis, double degrees) => Value.RotateAbout(axis.ToVec(), Vec.Radians(degrees)).ToVector();
        public IVectorEntity Rotate(IPlaneEntity plane, double degrees) => Value.RotateAbout(plane.ToPlane().Normal, Vec.Radians(degrees)).ToVector();

        public bool IsParallel(IVectorEntity other)
        {
            var a = Value.Normalize();
            var b = other.ToVec().Normalize();
            return a.Cross(b).Length < Vec.Tol;
        }

        public bool IsAlmostEqualTo(IVectorEntity other) => Value.AlmostEquals(other.ToVec());

        public double AngleWithVector(IVectorEntity other)
        {
            return Vec.Degrees(Value.Normalize().AngleTo(other.ToVec().Normalize()));
        }

        /// <summary>
        /// Angle from this vector to the other, counterclockwise about the axis, from 0 to 360 degrees.
        /// </summary>
        public double AngleAboutAxis(IVectorEntity other, IVectorEntity axis)
        {
            var k = axis.ToVec().Normalize();
            var a = Value - k * Value.Dot(k);
            var b = other.ToVec() - k * other.ToVec().Dot(k);
            var angle = Vec.Degrees(Math.Atan2(k.Dot(a.Cross(b)), a.Dot(b)));
            return angle < 0 ? angle + 360 : angle;
        }

        public override string ToJson(double scaleFactor)
        {
            return JsonSerializer.Serialize(new VectorJson { X = X * scaleFactor, Y = Y * scaleFactor, Z = Z * scaleFactor });
        }

        public static VectorEntity FromJson(string json, double scaleFactor)
        {
            var v = Conv.FromJson<VectorJson>(json);
            return new VectorEntity(new Vec(v.X, v.Y, v.Z) / scaleFactor);
        }

        private class VectorJson
        {
            public double X { get; set; }
            public double Y { get; set; }
            public double Z { get; set; }
        }
    }
}
