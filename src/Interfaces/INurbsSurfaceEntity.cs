/*
 * Exposes the defining data of a NURBS surface host, with a separate degree, knot vector, periodic
 * flag and control point count for each of the U and V directions, and control points and weights
 * as jagged arrays.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface INurbsSurfaceEntity : ISurfaceEntity
    {
        IPointEntity[][] ControlPoints();
        int DegreeU { get; }
        int DegreeV { get; }
        bool IsPeriodicInU { get; }
        bool IsPeriodicInV { get; }
        bool IsRational { get; }
        int NumControlPointsU { get; }
        int NumControlPointsV { get; }
        double[] UKnots();
        double[] VKnots();
        double[][] Weights();
    }
}
