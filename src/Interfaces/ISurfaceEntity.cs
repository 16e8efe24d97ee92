/*
 * Exposes a surface host: measures and closure flags, evaluation at a (u, v) parameter pair,
 * trimming, joining, offsetting, thickening and conversion to NURBS.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface ISurfaceEntity : ITopologyEntity
    {
        INurbsSurfaceEntity ApproximateWithTolerance(double tolerance);
        double Area { get; }
        bool Closed { get; }
        bool ClosedInU { get; }
        bool ClosedInV { get; }
        /// <summary>
        /// Each of the AtParameter members takes a u and v pair, and UVParameterAtPoint maps a
        /// point back to such a pair.
        /// </summary>
        ICoordinateSystemEntity CoordinateSystemAtParameter(double u, double v);
        ICoordinateSystemEntity CurvatureAtParameter(double u, double v);
        IVectorEntity[] DerivativesAtParameter(double u, double v);
        /// <summary>
        /// Difference takes an array of surfaces, while SubtractFrom takes a solid and returns
        /// geometry entities.
        /// </summary>
        ISurfaceEntity Difference(ISurfaceEntity[] others);
        ISurfaceEntity FlipNormalDirection();
        double GaussianCurvatureAtParameter(double u, double v);
        /// <summary>
        /// The isoline direction is passed as an int.
        /// </summary>
        ICurveEntity GetIsoline(int isoDirection, double parameter);
        IPolySurfaceEntity Join(ISurfaceEntity[] otherSurfaces);
        IVectorEntity NormalAtParameter(double u, double v);
        IVectorEntity NormalAtPoint(IPointEntity point);
        ISurfaceEntity Offset(double distance);
        double Perimeter { get; }
        ICurveEntity[] PerimeterCurves();
        IPointEntity PointAtParameter(double u, double v);
        double[] PrincipalCurvaturesAtParameter(double u, double v);
        IVectorEntity[] PrincipalDirectionsAtParameter(double u, double v);
        IGeometryEntity[] ProjectInputOnto(IGeometryEntity geometryToProject, IVectorEntity projectionDirection);
        /// <summary>
        /// Repair returns the general IGeometryEntity type, not a surface.
        /// </summary>
        IGeometryEntity Repair();
        IGeometryEntity[] SubtractFrom(ISolidEntity trimmingEntity);
        IVectorEntity TangentAtUParameter(double u, double v);
        IVectorEntity TangentAtVParameter(double u, double v);
        /// <summary>
        /// Thicken and ToNurbsSurface each have an overload with an extra flag, and
        /// TrimWithEdgeLoops has an overload that adds a tolerance.
        /// </summary>
        ISolidEntity Thicken(double thickness);
        ISolidEntity Thicken(double thickness, bool both_sides);
        INurbsSurfaceEntity ToNurbsSurface();
        INurbsSurfaceEntity ToNurbsSurface(bool limitSurface);
        ISurfaceEntity TrimWithEdgeLoops(IPolyCurveEntity[] loops);
        ISurfaceEntity TrimWithEdgeLoops(IPolyCurveEntity[] loops, double tolerance);
        IUVEntity UVParameterAtPoint(IPointEntity point);
    }
}
