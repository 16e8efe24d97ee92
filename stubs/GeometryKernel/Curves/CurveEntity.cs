// Stand-in for the geometry kernel, for this library's tests and example.
// A curve: an evaluator on its parameter range [T0, T1] plus its defining data in each subclass.
using System;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public abstract partial class CurveEntity : GeometryEntity, ICurveEntity
    {
        public abstract double T0 { get; }
        public abstract double T1 { get; }
        public abstract Vec PointAt(double t);

        /// <summary>
        /// First derivative; by central differences unless a subclass knows it in closed form.
        /// </summary>
        public virtual Vec DerivativeAt(double t)
        {
            var h = 1e-6 * (T1 - T0);
            double a = Math.Max(T0, t - h), b = Math.Min(T1, t + h);
            return (PointAt(b) - PointAt(a)) / (b - a);
        }

        public virtual ICurveEntity[] ApproximateWithArcAndLineSegments() => throw new NotImplementedException();
        public virtual ICoordinateSystemEntity CoordinateSystemAtParameter(double param) => throw new NotImplementedException();
        public virtual ICoordinateSystemEntity CoordinateSystemAtSegmentLength(double segmentLength) => throw new NotImplementedException();
        public virtual double EndParameter() => throw new NotImplementedException();
        public virtual IPointEntity EndPoint => throw new NotImplementedException();
        public virtual ICurveEntity Extend(double distance, IPointEntity pickSide) => throw new NotImplementedException();
        public virtual ICurveEntity ExtendEnd(double distance) => throw new NotImplementedException();
        public virtual ICurveEntity ExtendStart(double distance) => throw new NotImplementedException();
        public virtual ICoordinateSystemEntity HorizontalFrameAtParameter(double param) => throw new NotImplementedException();
        public virtual bool IsClosed => throw new NotImplementedException();
        public virtual bool IsPlanar => throw new NotImplementedException();
        public virtual IPolyCurveEntity Join(ICurveEntity[] curves) => throw new NotImplementedException();
        public virtual double Length => throw new NotImplementedException();
        public virtual IVectorEntity Normal => throw new NotImplementedException();
        public virtual IVectorEntity NormalAtParameter(double param) => throw new NotImplementedException();
        public virtual IVectorEntity NormalAtParameter(double param, bool side) => throw new NotImplementedException();
        public virtual ICurveEntity Offset(double distance) => throw new NotImplementedException();
        public virtual ICurveEntity[] OffsetMany(double signedDistance, IVectorEntity planeNormal) => throw new NotImplementedException();
        public virtual double ParameterAtChordLength(double chordLength, double parameter, bool forward) => throw new NotImplementedException();
        public virtual double ParameterAtPoint(IPointEntity point) => throw new NotImplementedException();
        public virtual double ParameterAtSegmentLength(double segmentLength) => throw new NotImplementedException();
        public virtual IPlaneEntity PlaneAtParameter(double param) => throw new NotImplementedException();
        public virtual IPlaneEntity PlaneAtSegmentLength(double segmentLength) => throw new NotImplementedException();
        public virtual IPointEntity PointAtChordLength(double chordLength, double parameterLocation, bool forward) => throw new NotImplementedException();
        public virtual IPointEntity PointAtParameter(double param) => throw new NotImplementedException();
        public virtual IPointEntity PointAtSegmentLength(double segmentLength) => throw new NotImplementedException();
        public virtual IPointEntity[] PointsAtChordLengthFromPoint(IPointEntity point, double chordLength) => throw new NotImplementedException();
        public virtual IPointEntity[] PointsAtEqualChordLength(int divisions) => throw new NotImplementedException();
        public virtual IPointEntity[] PointsAtEqualSegmentLength(int divisions) => throw new NotImplementedException();
        public virtual IPointEntity[] PointsAtSegmentLengthFromPoint(IPointEntity point, double segmentLength) => throw new NotImplementedException();
        public virtual ICurveEntity PullOntoPlane(IPlaneEntity plane) => throw new NotImplementedException();
        public virtual ICurveEntity Reverse() => throw new NotImplementedException();
        public virtual double SegmentLengthAtParameter(double parameter) => throw new NotImplementedException();
        public virtual double SegmentLengthBetweenParameters(double startParam, double endParam) => throw new NotImplementedException();
        public virtual ICurveEntity Simplify(double tolerance) => throw new NotImplementedException();
        public virtual ICurveEntity[] SplitByParameter(double[] parameters) => throw new NotImplementedException();
        public virtual ICurveEntity[] SplitByPoints(IPointEntity[] points) => throw new NotImplementedException();
        public virtual double StartParameter() => throw new NotImplementedException();
        public virtual IPointEntity StartPoint => throw new NotImplementedException();
        public virtual IVectorEntity TangentAtParameter(double param) => throw new NotImplementedException();
        public virtual INurbsCurveEntity ToNurbsCurve() => throw new NotImplementedException();
        public virtual ICurveEntity TrimByEndParameter(double endParameter) => throw new NotImplementedException();
        public virtual ICurveEntity TrimByParameter(double startParameter, double endParameter) => throw new NotImplementedException();
        public virtual ICurveEntity TrimByStartParameter(double startParameter) => throw new NotImplementedException();
        public virtual ICurveEntity[] TrimInteriorByParameter(double startParameter, double endParameter) => throw new NotImplementedException();
        public virtual ICurveEntity[] TrimSegmentsByParameter(double[] parameters) => throw new NotImplementedException();
        public virtual ICurveEntity[] TrimSegmentsByParameter(double[] parameters, bool discardEvenSegments) => throw new NotImplementedException();
    }
}
