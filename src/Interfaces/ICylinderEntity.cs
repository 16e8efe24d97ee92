/*
 * Also a cone entity, so Geometry.Wrap prefers a wrapper registered for this interface.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface ICylinderEntity : IConeEntity
    {
        IVectorEntity Axis { get; }
        new double Height { get; }
        double Radius { get; }
    }
}
