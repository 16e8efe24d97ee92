// Stand-in for the geometry kernel, for this library's tests and example.
// A straight curve from Start (T0) to End (T1).
using System;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public class LineEntity : CurveEntity, ILineEntity
    {
        public LineEntity(Vec start, Vec end)
        {
            Start = start;
            End = end;
        }

        public new Vec Start { get; }
        public new Vec End { get; }
        public override double T0 => 0;
        public override double T1 => 1;
        public override Vec PointAt(double t) => Start + (End - Start) * t;
        public override Vec DerivativeAt(double t) => End - Start;
        public override double TotalLength => Start.DistanceTo(End);
        public override double LengthTo(double t) => TotalLength * t;
        public override double TAtLength(double s) => s / TotalLength;
        protected override bool Extrapolates => true;

        public override double ClosestT(Vec q)
        {
            var d = End - Start;
            return Math.Clamp((q - Start).Dot(d) / d.Dot(d), 0, 1);
        }

        public override CurveEntity Sub(double a, double b) => new LineEntity(PointAt(a), PointAt(b));
        public override CurveEntity Mapped(Func<Vec, Vec> map) => new LineEntity(map(Start), map(End));

        public override CurveEntity OffsetBy(double distance, Vec n)
        {
            var shift = (End - Start).Cross(n).Normalize() * distance;
            return new LineEntity(Start + shift, End + shift);
        }

        public override CurveEntity Extended(double distance, bool atEnd)
        {
            if (distance < 0)
                throw new ArgumentException("The extension distance must not be negative.");
            var u = (End - Start).Normalize() * distance;
            return atEnd ? new LineEntity(Start, End + u) : new LineEntity(Start - u, End);
        }

        public override INurbsCurveEntity ToNurbsCurve() => new NurbsCurveEntity(new[] { Start, End }, null, new double[] { 0, 0, 1, 1 }, 1);
    }
}
