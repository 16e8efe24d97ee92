/*
 * Everything the kernel can do with a curve: query points, frames and lengths, cut it up, reshape
 * it, and build surfaces and solids from it. Positions along a curve come in three measures, its
 * own parameter, the length along the curve and the straight chord length, with members that
 * convert between them. Members that can yield several pieces return arrays, and Project returns
 * plain geometry entities that Geometry.Wrap sorts into wrappers.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface ICurveEntity : IGeometryEntity
    {
        ICurveEntity[] ApproximateWithArcAndLineSegments();
        ICoordinateSystemEntity CoordinateSystemAtParameter(double param);
        ICoordinateSystemEntity CoordinateSystemAtSegmentLength(double segmentLength);
        /// <summary>
        /// StartParameter and EndParameter are methods, not properties; the param arguments
        /// elsewhere expect values between them.
        /// </summary>
        double EndParameter();
        IPointEntity EndPoint { get; }
        ICurveEntity Extend(double distance, IPointEntity pickSide);
        ICurveEntity ExtendEnd(double distance);
        ICurveEntity ExtendStart(double distance);
        ISurfaceEntity Extrude(double distance);
        ISurfaceEntity Extrude(IVectorEntity direction);
        ISurfaceEntity Extrude(IVectorEntity direction, double distance);
        /// <summary>
        /// The Extrude overloads return a surface and the ExtrudeAsSolid overloads a solid, each by
        /// distance, by direction, or by both.
        /// </summary>
        ISolidEntity ExtrudeAsSolid(double distance);
        ISolidEntity ExtrudeAsSolid(IVectorEntity direction);
        ISolidEntity ExtrudeAsSolid(IVectorEntity direction, double distance);
        ICoordinateSystemEntity HorizontalFrameAtParameter(double param);
        bool IsClosed { get; }
        bool IsPlanar { get; }
        /// <summary>
        /// Join returns a polycurve entity, the type that the mesh factory's MeshExtrudePolyCurve
        /// accepts.
        /// </summary>
        IPolyCurveEntity Join(ICurveEntity[] curves);
        double Length { get; }
        IVectorEntity Normal { get; }
        IVectorEntity NormalAtParameter(double param);
        IVectorEntity NormalAtParameter(double param, bool side);
        ICurveEntity Offset(double distance);
        ICurveEntity[] OffsetMany(double signedDistance, IVectorEntity planeNormal);
        /// <summary>
        /// Chord length is the straight distance between points and segment length runs along the
        /// curve: on the half circle of radius 1 from (1, 0, 0) to (-1, 0, 0), the chord is 2 and
        /// the segment length is pi.
        /// </summary>
        double ParameterAtChordLength(double chordLength, double parameter, bool forward);
        double ParameterAtPoint(IPointEntity point);
        double ParameterAtSegmentLength(double segmentLength);
        ISurfaceEntity Patch();
        IPlaneEntity PlaneAtParameter(double param);
        IPlaneEntity PlaneAtSegmentLength(double segmentLength);
        IPointEntity PointAtChordLength(double chordLength, double parameterLocation, bool forward);
        IPointEntity PointAtParameter(double param);
        IPointEntity PointAtSegmentLength(double segmentLength);
        IPointEntity[] PointsAtChordLengthFromPoint(IPointEntity point, double chordLength);
        IPointEntity[] PointsAtEqualChordLength(int divisions);
        IPointEntity[] PointsAtEqualSegmentLength(int divisions);
        IPointEntity[] PointsAtSegmentLengthFromPoint(IPointEntity point, double segmentLength);
        IGeometryEntity[] Project(IGeometryEntity baseGeometry, IVectorEntity projectionDirection);
        ICurveEntity PullOntoPlane(IPlaneEntity plane);
        ICurveEntity PullOntoSurface(ISurfaceEntity surface);
        ICurveEntity Reverse();
        double SegmentLengthAtParameter(double parameter);
        double SegmentLengthBetweenParameters(double startParam, double endParam);
        ICurveEntity Simplify(double tolerance);
        ICurveEntity[] SplitByParameter(double[] parameters);
        ICurveEntity[] SplitByPoints(IPointEntity[] points);
        double StartParameter();
        IPointEntity StartPoint { get; }
        ISolidEntity SweepAsSolid(ICurveEntity path);
        ISolidEntity SweepAsSolid(ICurveEntity path, bool cutEndOff);
        ISurfaceEntity SweepAsSurface(ICurveEntity path);
        IVectorEntity TangentAtParameter(double param);
        INurbsCurveEntity ToNurbsCurve();
        ICurveEntity TrimByEndParameter(double endParameter);
        ICurveEntity TrimByParameter(double startParameter, double endParameter);
        ICurveEntity TrimByStartParameter(double startParameter);
        ICurveEntity[] TrimInteriorByParameter(double startParameter, double endParameter);
        ICurveEntity[] TrimSegmentsByParameter(double[] parameters);
        ICurveEntity[] TrimSegmentsByParameter(double[] parameters, bool discardEvenSegments);
    }
}
