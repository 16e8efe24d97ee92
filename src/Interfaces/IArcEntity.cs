/*
 * Kernel arc: every curve operation plus its circle and angular span.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IArcEntity : ICurveEntity
    {
        IPointEntity CenterPoint { get; }
        double Radius { get; }
        double StartAngle { get; }
        double SweepAngle { get; }
    }
}
