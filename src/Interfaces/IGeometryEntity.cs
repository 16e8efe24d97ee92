/*
 * Marker for the entities that Geometry.Wrap handles; it adds nothing to IDesignScriptEntity.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IGeometryEntity : IDesignScriptEntity
    {
    }
}
