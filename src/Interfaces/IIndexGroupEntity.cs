/*
 * Declares a host entity that exposes only a read-only array of integer indices;
 * IMeshEntity.FaceIndices returns these.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IIndexGroupEntity : IDesignScriptEntity
    {
        int[] Indices { get; }
    }
}
