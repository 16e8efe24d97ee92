/*
 * Describes a loop host by its co-edges, the face that owns it and a flag telling whether it is
 * external.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface ILoopEntity : IDesignScriptEntity
    {
        ICoEdgeEntity[] CoEdges { get; }
        IFaceEntity Face { get; }
        bool IsExternal { get; }
    }
}
