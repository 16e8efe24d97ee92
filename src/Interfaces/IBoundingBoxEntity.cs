/*
 * Kernel box that BoundingBox wraps, read only through its two corners.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IBoundingBoxEntity : IDesignScriptEntity
    {
        IPointEntity MinPoint { get; }
        IPointEntity MaxPoint { get; }
    }
}
