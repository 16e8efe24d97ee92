/*
 * Holds symmetry settings: a radial flag with its face count, and one flag for each of the X, Y
 * and Z axes.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface ITSplineInitialSymmetryEntity : IDesignScriptEntity
    {
        bool IsRadial { get; }
        int RadialSymmetryFaces { get; }
        bool XAxis { get; }
        bool YAxis { get; }
        bool ZAxis { get; }
    }
}
