// Stand-in for the geometry kernel, for this library's tests and example.
// A coordinate system is an affine frame: an origin and three axis vectors.
using System;
using System.Text.Json;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public class CoordinateSystemEntity : Entity, ICoordinateSystemEntity
    {
        public CoordinateSystemEntity(Xform frame)
        {
            Frame = frame;
        }

        public Xform Frame { get; }

        public IPointEntity Origin => Frame.Origin.ToPoint();
        public IVectorEntity XAxis => Frame.XAxis.ToVector();
        public IVectorEntity YAxis => Frame.YAxis.ToVector();
        public IVectorEntity ZAxis => Frame.ZAxis.ToVector();
        public double XScaleFactor => Frame.XAxis.Length;
        public double YScaleFactor => Frame.YAxis.Length;
        public double ZScaleFactor => Frame.ZAxis.Length;
        public IVectorEntity ScaleFactor() => new Vec(XScaleFactor, YScaleFactor, ZScaleFactor).ToVector();
        public double Determinant => Frame.Determinant;
        public bool IsSingular => Math.Abs(Determinant) < Vec.Tol;

        public bool IsScaledOrtho
        {
            get
            {
                if (IsSingular)
                    return false;
                Vec x = Frame.XAxis.Normalize(), y = Frame.YAxis.Normalize(), z = Frame.ZAxis.Normalize();
                return Math.Abs(x.Dot(y)) < Vec.Tol && Math.Abs(y.Dot(z)) < Vec.Tol && Math.Abs(z.Dot(x)) < Vec.Tol;
            }
        }

        public bool IsUniscaledOrtho =>
            IsScaledOrtho && Math.Abs(XScaleFactor - YScaleFactor) < Vec.Tol && Math.Abs(YScaleFactor - ZScaleFactor) < Vec.Tol;

        public IPlaneEntity XYPlane => PlaneEntity.ByOriginNormalXAxis(Frame.Origin, Frame.ZAxis, Frame.XAxis);
        public IPlaneEntity YZPlane => PlaneEntity.ByOriginNormalXAxis(Frame.Origin, Frame.XAxis, Frame.YAxis);
        public IPlaneEntity ZXPlane => PlaneEntity.ByOriginNormalXAxis(Frame.Origin, Frame.YAxis, Frame.ZAxis);

        public ICoordinateSystemEntity Inverse() => new CoordinateSystemEntity(Frame.Inverse());
        public ICoordinateSystemEntity PostMultiplyBy(ICoordinateSystemEntity other) => new CoordinateSystemEntity(Frame.Then(other.ToXform()));
        public ICoordinateSystemEntity PreMultiplyBy(ICoordinateSystemEntity other) => new CoordinateSystemEntity(other.ToXform().Then(Frame));

        public bool IsEqualTo(ICoordinateSystemEntity other)
        {
            var o = other.ToXform();
            return Frame.Origin.AlmostEquals(o.Origin) && Frame.XAxis.AlmostEquals(o.XAxis) &&
                   Frame.YAxis.AlmostEquals(o.YAxis) && Frame.ZAxis.AlmostEquals(o.ZAxis);
        }

        private ICoordinateSystemEntity Then(Xform transform) => new CoordinateSystemEntity(Frame.Then(transform));

        public ICoordinateSystemEntity Mirror(IPlaneEntity plane) => Then(Xform.Mirror(plane.ToPlane().Origin, plane.ToPlane().Normal));
        public ICoordinateSystemEntity Translate(double x, double y, double z) => Then(Xform.Translation(new Vec(x, y, z)));
        public ICoordinateSystemEntity Translate(IVectorEntity direction) => Then(Xform.Translation(direction.ToVec()));
        public ICoordinateSystemEntity Translate(IVectorEntity direction, double distance) => Then(Xform.Translation(direction.ToVec().Normalize() * distance));
        public ICoordinateSystemEntity Transform(ICoordinateSystemEntity cs) => Then(cs.ToXform());
        public ICoordinateSystemEntity TransformFromTo(ICoordinateSystemEntity from, ICoordinateSystemEntity context) => Then(from.ToXform().Inverse().Then(context.ToXform()));
        public ICoordinateSystemEntity Rotate(IPointEntity origin, IVectorEntity axis, double degrees) => Then(Xform.Rotation(origin.ToVec(), axis.ToVec(), degrees));
        public ICoordinateSystemEntity Rotate(IPlaneEntity plane, double degrees) => Then(Xform.Rotation(plane.ToPlane().Origin, plane.ToPlane().Normal, degrees));
        public ICoordinateSystemEntity Scale(double amount) => Scale(amount, amount, amount);
        public ICoordinateSystemEntity Scale(double x, double y, double z) => Then(Xform.Scaling(Xform.Identity, x, y, z));
        public ICoordinateSystemEntity Scale(IPlaneEntity plane, double x, double y, double z) => Then(Xform.Scaling(plane.ToPlane().Frame, x, y, z));

        /// <summary>
        /// Uniform scaling about the base point that takes 'from' as far out as 'to'.
        /// </summary>
        public ICoordinateSystemEntity Scale(IPointEntity basePoint, IPointEntity from, IPointEntity to)
        {
            var b = basePoint.ToVec();
            var factor = Ratio(to.ToVec() - b, from.ToVec() - b);
            return Then(Xform.Scaling(Xform.Translation(b), factor, factor, factor));
        }

        /// <summary>
        /// Scaling along the direction from the base point to 'from' that takes 'from' to the foot of 'to'.
        /// </summary>
        public ICoordinateSystemEntity Scale1D(IPointEntity basePoint, IPointEntity from, IPointEntity to)
        {
            var b = basePoint.ToVec();
            var d = (from.ToVec() - b).Normalize();
            var factor = (to.ToVec() - b).Dot(d) / (from.ToVec() - b).Length;
            var frame = new Xform(b, d, d.AnyPerpendicular(), d.Cross(d.AnyPerpendicular()));
            return Then(Xform.Scaling(frame, factor, 1, 1));
        }

        /// <summary>
        /// Scaling in the plane's X and Y directions that takes 'from' to 'to' in the plane's coordinates.
        /// </summary>
        public ICoordinateSystemEntity Scale2D(IPlaneEntity basePlane, IPointEntity from, IPointEntity to)
        {
            var frame = basePlane.ToPlane().Frame;
            var inverse = frame.Inverse();
            var f = inverse.Apply(from.ToVec());
            var t = inverse.Apply(to.ToVec());
            if (Math.Abs(f.X) < Vec.Tol || Math.Abs(f.Y) < Vec.Tol)
                throw new ArgumentException("The 'from' point lies on an axis of the base plane: no scale takes it to 'to'.");
            return Then(Xform.Scaling(frame, t.X / f.X, t.Y / f.Y, 1));
        }

        private static double Ratio(Vec to, Vec from)
        {
            if (from.IsZero())
                throw new ArgumentException("The 'from' point lies on the base point: no scale takes it to 'to'.");
            return to.Length / from.Length;
        }

        public override string ToJson(double scaleFactor)
        {
            return JsonSerializer.Serialize(new CoordinateSystemJson
            {
                Origin = (Frame.Origin * scaleFactor).ToArray(),
                XAxis = Frame.XAxis.ToArray(),
                YAxis = Frame.YAxis.ToArray(),
                ZAxis = Frame.ZAxis.ToArray(),
            });
        }

        public static CoordinateSystemEntity FromJson(string json, double scaleFactor)
        {
            var c = Conv.FromJson<CoordinateSystemJson>(json);
            if (c?.Origin?.Length != 3 || c.XAxis?.Length != 3 || c.YAxis?.Length != 3 || c.ZAxis?.Length != 3)
                throw new ArgumentException("The JSON of a coordinate system needs Origin, XAxis, YAxis and ZAxis of three numbers each.");
            return new CoordinateSystemEntity(new Xform(Vec.FromArray(c.Origin) / scaleFactor,
                Vec.FromArray(c.XAxis), Vec.FromArray(c.YAxis), Vec.FromArray(c.ZAxis)));
        }

        private class CoordinateSystemJson
        {
            public double[] Origin { get; set; }
            public double[] XAxis { get; set; }
            public double[] YAxis { get; set; }
            public double[] ZAxis { get; set; }
        }
    }
}
