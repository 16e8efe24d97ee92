/*
 * Kernel solid given by two end points with a radius at each; ICylinderEntity builds on it.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IConeEntity : ISolidEntity
    {
        IPointEntity EndPoint { get; }
        double EndRadius { get; }
        double Height { get; }
        double RadiusRatio { get; }
        IPointEntity StartPoint { get; }
        double StartRadius { get; }
    }
}
