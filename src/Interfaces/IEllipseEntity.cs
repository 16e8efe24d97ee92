/*
 * Kernel ellipse: every curve operation plus its center and two axis vectors.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IEllipseEntity : ICurveEntity
    {
        IPointEntity CenterPoint { get; }
        IVectorEntity MajorAxis { get; }
        IVectorEntity MinorAxis { get; }
    }
}
