/*
 * Describes a frame at a position, given by U and V vectors and a normal.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface ITSplineUVNFrameEntity : IDesignScriptEntity
    {
        IVectorEntity Normal { get; }
        IPointEntity Position { get; }
        IVectorEntity U { get; }
        IVectorEntity V { get; }
    }
}
