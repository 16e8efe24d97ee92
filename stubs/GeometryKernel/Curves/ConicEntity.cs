// Stand-in for the geometry kernel, for this library's tests and example.
// Arcs, circles, ellipses and elliptical arcs: Center + XAxis cos(a) + YAxis sin(a) for a from Start over Sweep (radians).
using System;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public abstract class ConicEntity : CurveEntity
    {
        protected ConicEntity(Vec center, Vec xAxis, Vec yAxis, double start, double sweep)
        {
            if (xAxis.IsZero() || yAxis.IsZero() || xAxis.Cross(yAxis).IsZero(1e-12))
                throw new ArgumentException("The radii must be positive and the axes not parallel.");
            if (Math.Abs(sweep) < 1e-12)
                throw new ArgumentException("The sweep angle must not be zero.");
            if (sweep < 0)
            {
                yAxis = -yAxis;
                start = -start;
                sweep = -sweep;
            }
            Center = center;
            XAxis = xAxis;
            YAxis = yAxis;
            Start0 = start;
            Sweep = sweep;
        }

        public Vec Center { get; }
        public Vec XAxis { get; }
        public Vec YAxis { get; }
        public double Start0 { get; }
        public double Sweep { get; }
        public Vec AxisNormal => XAxis.Cross(YAxis).Normalize();

        public override double T0 => 0;
        public override double T1 => 1;
        public override Vec PointAt(double t) => Center + XAxis * Math.Cos(Start0 + Sweep * t) + YAxis * Math.Sin(Start0 + Sweep * t);
        public override Vec DerivativeAt(double t) => (YAxis * Math.Cos(Start0 + Sweep * t) - XAxis * Math.Sin(Start0 + Sweep * t)) * Sweep;
        public override bool IsClosed => Sweep >= 2 * Math.PI - 1e-9;
        protected override bool Extrapolates => true;

        public IPointEntity CenterPoint => Center.ToPoint();
        public double Radius => XAxis.Length;
        public double StartAngle => Vec.Degrees(Start0);
        public double SweepAngle => Vec.Degrees(Sweep);
        public IVectorEntity MajorAxis => XAxis.ToVector();
        public IVectorEntity MinorAxis => YAxis.ToVector();
        public IPlaneEntity Plane => PlaneEntity.ByOriginNormalXAxis(Center, AxisNormal, XAxis);
        public override IVectorEntity Normal => AxisNormal.ToVector();

        private bool Circular => Math.Abs(XAxis.Length - YAxis.Length) < 1e-9 * XAxis.Length && Math.Abs(XAxis.Dot(YAxis)) < 1e-9 * XAxis.Dot(XAxis);

        /// <summary>
        /// A piece stays an arc (of a circle or an ellipse) of this conic.
        /// </summary>
        public override CurveEntity Sub(double a, double b)
        {
            if (Math.Abs(b - a) * Sweep > 2 * Math.PI + 1e-9)
                throw new ArgumentException("An arc can't sweep more than a full turn.");
            double s = Start0 + Sweep * a, w = Sweep * (b - a);
            if (Math.Abs(w) >= 2 * Math.PI - 1e-9)
            {
                Vec x = XAxis * Math.Cos(s) + YAxis * Math.Sin(s), y = (YAxis * Math.Cos(s) - XAxis * Math.Sin(s)) * Math.Sign(w);
                return Circular ? new CircleEntity(Center, x, y) : new EllipseEntity(Center, x, y);
            }
            return Circular ? new ArcEntity(Center, XAxis, YAxis, s, w) : new EllipseArcEntity(Center, XAxis, YAxis, s, w);
        }

        public override CurveEntity Mapped(Func<Vec, Vec> map)
        {
            var c = map(Center);
            if ((map(Center + XAxis) - c).Cross(map(Center + YAxis) - c).IsZero(1e-12)) return base.Mapped(map);
            return new EllipseArcEntity(c, map(Center + XAxis) - c, map(Center + YAxis) - c, Start0, Sweep).Sub(0, 1);
        }

        public override double ClosestT(Vec q)
        {
            if (!Circular) return base.ClosestT(q);
            var d = q - Center;
            var a = Math.Atan2(d.Dot(YAxis), d.Dot(XAxis)) - Start0;
            a -= 2 * Math.PI * Math.Floor(a / (2 * Math.PI));
            if (a <= Sweep) return a / Sweep;
            return PointAt(0).DistanceTo(q) <= PointAt(1).DistanceTo(q) ? 0 : 1;
        }

        public override double TotalLength => Circular ? Radius * Sweep : base.TotalLength;
        public override double LengthTo(double t) => Circular ? Radius * Sweep * t : base.LengthTo(t);
        public override double TAtLength(double s) => Circular ? s / (Radius * Sweep) : base.TAtLength(s);

        /// <summary>
        /// A circular piece offset in its own plane stays circular: the radius grows or shrinks.
        /// </summary>
        public override CurveEntity OffsetBy(double distance, Vec n)
        {
            var side = n.Dot(AxisNormal);
            if (!Circular || Math.Abs(Math.Abs(side) - 1) > 1e-9) return base.OffsetBy(distance, n);
            var r = Radius + Math.Sign(side) * distance;
            if (r <= 0)
                throw new ArgumentException("The offset distance is larger than the radius.");
            var k = r / Radius;
            return IsClosed ? new CircleEntity(Center, XAxis * k, YAxis * k) : new ArcEntity(Center, XAxis * k, YAxis * k, Start0, Sweep);
        }

        /// <summary>
        /// Frame of the plane with the given normal; angles of arcs are measured from its X axis.
        /// </summary>
        public static (Vec x, Vec y) Axes(Vec normal)
        {
            var n = normal.Normalize();
            var x = n.AnyPerpendicular();
            return (x, n.Cross(x));
        }
    }

    public class ArcEntity : ConicEntity, IArcEntity
    {
        public ArcEntity(Vec center, Vec xAxis, Vec yAxis, double start, double sweep) : base(center, xAxis, yAxis, start, sweep) { }

        /// <summary>
        /// The arc about the normal from the direction of startDir, counterclockwise by sweep (negative: clockwise).
        /// </summary>
        public static ArcEntity Make(Vec center, Vec normal, double radius, Vec startDir, double sweep)
        {
            if (radius <= 0)
                throw new ArgumentException("The radius must be positive.");
            if (sweep < 0) return Make(center, -normal, radius, startDir, -sweep);
            var (x, y) = Axes(normal);
            var start = Math.Atan2(startDir.Dot(y), startDir.Dot(x));
            return new ArcEntity(center, x * radius, y * radius, start < 0 ? start + 2 * Math.PI : start, sweep);
        }

        /// <summary>
        /// The arc about the normal from start round to the direction of end, counterclockwise.
        /// </summary>
        public static ArcEntity FromTo(Vec center, Vec normal, Vec start, Vec end)
        {
            Vec a = start - center, b = end - center, n = normal.Normalize();
            var sweep = Math.Atan2(n.Dot(a.Cross(b)), a.Dot(b));
            if (sweep <= 1e-12) sweep += 2 * Math.PI;
            return Make(center, n, a.Length, a, sweep);
        }

        public static Vec Circumcenter(Vec a, Vec b, Vec c, out Vec normal)
        {
            Vec ab = b - a, ac = c - a;
            normal = ab.Cross(ac);
            if (normal.Length < 1e-9 * Math.Max(1, ab.Length * ac.Length))
                throw new ArgumentException("The three points are colinear or coincident: no arc or circle passes through them.");
            var n2 = normal.Dot(normal);
            return a + (normal.Cross(ab) * ac.Dot(ac) + ac.Cross(normal) * ab.Dot(ab)) / (2 * n2);
        }

        public static ArcEntity ByThreePoints(Vec a, Vec b, Vec c)
        {
            var center = Circumcenter(a, b, c, out var n);
            return FromTo(center, n, a, c);
        }
    }

    public class CircleEntity : ConicEntity, ICircleEntity
    {
        public CircleEntity(Vec center, Vec xAxis, Vec yAxis) : base(center, xAxis, yAxis, 0, 2 * Math.PI) { }

        public static CircleEntity Make(Vec center, Vec normal, double radius)
        {
            if (radius <= 0)
                throw new ArgumentException("The radius must be positive.");
            var (x, y) = Axes(normal);
            return new CircleEntity(center, x * radius, y * radius);
        }

        public static CircleEntity ByThreePoints(Vec a, Vec b, Vec c)
        {
            var center = ArcEntity.Circumcenter(a, b, c, out var n);
            var x = a - center;
            return new CircleEntity(center, x, n.Normalize().Cross(x));
        }
    }

    public class EllipseEntity : ConicEntity, IEllipseEntity
    {
        public EllipseEntity(Vec center, Vec xAxis, Vec yAxis) : base(center, xAxis, yAxis, 0, 2 * Math.PI) { }
    }

    public class EllipseArcEntity : ConicEntity, IEllipseArcEntity
    {
        public EllipseArcEntity(Vec center, Vec xAxis, Vec yAxis, double start, double sweep) : base(center, xAxis, yAxis, start, sweep) { }
    }

    /// <summary>
    /// A helix about an axis, from a start point, rising by Pitch each turn over AngleTurns degrees.
    /// </summary>
    public class HelixEntity : CurveEntity, IHelixEntity
    {
        private readonly Vec basePoint, radial, axis;
        private readonly double angle;

        public HelixEntity(Vec axisPoint, Vec axisDirection, Vec startPoint, double pitch, double angleTurns)
        {
            axis = axisDirection.Normalize();
            var d = startPoint - axisPoint;
            basePoint = axisPoint + axis * d.Dot(axis);
            radial = d - axis * d.Dot(axis);
            if (radial.IsZero())
                throw new ArgumentException("The start point lies on the axis: the helix has no radius.");
            if (Math.Abs(angleTurns) < 1e-12)
                throw new ArgumentException("The helix must turn by a nonzero angle.");
            AxisPointVec = axisPoint;
            Pitch = pitch;
            angle = Vec.Radians(angleTurns);
        }

        private Vec AxisPointVec { get; }
        public override double T0 => 0;
        public override double T1 => 1;
        protected override bool Extrapolates => true;

        public override Vec PointAt(double t)
        {
            var a = angle * t;
            return basePoint + radial.RotateAbout(axis, a) + axis * (Pitch * a / (2 * Math.PI));
        }

        public override Vec DerivativeAt(double t) => (axis.Cross(radial.RotateAbout(axis, angle * t)) + axis * (Pitch / (2 * Math.PI))) * angle;

        public override CurveEntity Sub(double a, double b) => new HelixEntity(AxisPointVec, axis, PointAt(a), Pitch, Vec.Degrees(angle * (b - a)));

        public double Angle => angle;
        public IVectorEntity AxisDirection => axis.ToVector();
        public IPointEntity AxisPoint => AxisPointVec.ToPoint();
        public double Pitch { get; }
        public double Radius => radial.Length;
    }
}
