/*
 * Exposes the X, Y and Z coordinates of a point host and point-vector arithmetic in which Add and
 * Subtract take a vector and return a point.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IPointEntity : IGeometryEntity
    {
        IPointEntity Add(IVectorEntity vectorToAdd);
        IVectorEntity AsVector();
        IGeometryEntity[] Project(IGeometryEntity baseGeometry, IVectorEntity projectionDirection);
        IPointEntity Subtract(IVectorEntity vectorToSubtract);
        double X { get; }
        double Y { get; }
        double Z { get; }
    }
}
