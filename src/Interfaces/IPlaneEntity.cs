/*
 * Exposes a plane host through its origin, normal and X and Y axes, with offsetting by a distance
 * and conversion to a coordinate system.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IPlaneEntity : IGeometryEntity
    {
        IVectorEntity Normal { get; }
        IPlaneEntity Offset(double dist);
        IPointEntity Origin { get; }
        ICoordinateSystemEntity ToCoordinateSystem();
        IVectorEntity XAxis { get; }
        IVectorEntity YAxis { get; }
    }
}
