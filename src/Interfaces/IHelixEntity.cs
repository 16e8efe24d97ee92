/*
 * Extends the curve host contract with read-only helix properties: angle, axis point and axis
 * direction, pitch and radius.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IHelixEntity : ICurveEntity
    {
        double Angle { get; }
        IVectorEntity AxisDirection { get; }
        IPointEntity AxisPoint { get; }
        double Pitch { get; }
        double Radius { get; }
    }
}
