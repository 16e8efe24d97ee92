/*
 * Kernel circle: every curve operation plus its center and radius.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface ICircleEntity : ICurveEntity
    {
        IPointEntity CenterPoint { get; }
        double Radius { get; }
    }
}
