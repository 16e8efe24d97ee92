/*
 * Kernel elliptical arc: every curve operation plus its axes, plane and angular span.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IEllipseArcEntity : ICurveEntity
    {
        IPointEntity CenterPoint { get; }
        IVectorEntity MajorAxis { get; }
        IVectorEntity MinorAxis { get; }
        IPlaneEntity Plane { get; }
        double StartAngle { get; }
        double SweepAngle { get; }
    }
}
