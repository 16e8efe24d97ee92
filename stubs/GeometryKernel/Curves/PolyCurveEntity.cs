// Stand-in for the geometry kernel, for this library's tests and example.
// A chain of curves, each one's end at the next one's start; curve i spans parameters [i, i + 1].
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public class PolyCurveEntity : CurveEntity, IPolyCurveEntity
    {
        public PolyCurveEntity(IReadOnlyList<CurveEntity> curves)
        {
            if (curves.Count == 0)
                throw new ArgumentException("A polycurve needs at least one curve.");
            Segments = curves.ToList();
        }

        public List<CurveEntity> Segments { get; }
        public override double T0 => 0;
        public override double T1 => Segments.Count;

        public override Vec PointAt(double t)
        {
            int i = Math.Clamp((int)Math.Floor(t), 0, Segments.Count - 1);
            var c = Segments[i];
            return c.PointAt(c.T0 + (c.T1 - c.T0) * (t - i));
        }

        public virtual IPlaneEntity BasePlane() => throw new NotImplementedException();
        public virtual IPolyCurveEntity CloseWithLine() => throw new NotImplementedException();
        public virtual IPolyCurveEntity CloseWithLineAndTangentArcs(double radiusAtStart, double radiusAtEnd) => throw new NotImplementedException();
        public virtual ICurveEntity CurveAtIndex(int index, bool endOrStart) => throw new NotImplementedException();
        public virtual ICurveEntity[] Curves() => throw new NotImplementedException();
        public virtual IPolyCurveEntity ExtendWithArc(double length, double radius, bool endOrStart) => throw new NotImplementedException();
        public virtual IPolyCurveEntity ExtendWithEllipse(double length, double radius1, double radius2, double endEllipseParameter, bool endOrStart) => throw new NotImplementedException();
        public virtual IPolyCurveEntity Fillet(double radius, bool clockwise_corners) => throw new NotImplementedException();
        public virtual IPolyCurveEntity Heal(double trimLength) => throw new NotImplementedException();
        public virtual int NumberOfCurves => throw new NotImplementedException();
        public virtual ICurveEntity Offset(double signedDistance, bool extendCircular) => throw new NotImplementedException();
        public virtual ICurveEntity[] OffsetMany(double signedDistance, bool extendCircular, IVectorEntity planeNormal) => throw new NotImplementedException();
        public virtual IPointEntity[] Points => throw new NotImplementedException();
    }
}
