/*
 * Exposes the defining data of a NURBS curve host: control points, degree, knots, weights, and
 * periodic and rational flags.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface INurbsCurveEntity : ICurveEntity
    {
        IPointEntity[] ControlPoints();
        int Degree { get; }
        bool IsPeriodic { get; }
        bool IsRational { get; }
        double[] Knots();
        double[] Weights();
    }
}
