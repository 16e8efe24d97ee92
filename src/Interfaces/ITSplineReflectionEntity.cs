/*
 * Describes one reflection: an axis or a plane, a radial flag, and a segment count and segment
 * angle.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface ITSplineReflectionEntity : IDesignScriptEntity
    {
        IVectorEntity Axis { get; }
        bool IsRadial { get; }
        IPlaneEntity Plane { get; }
        double SegmentAngle { get; }
        int SegmentsCount { get; }
    }
}
