/*
 * The part of a kernel face that Face needs: its vertices, which ToString lists.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IFaceEntity : IDesignScriptEntity
    {
        IVertexEntity[] Vertices { get; }
    }
}
