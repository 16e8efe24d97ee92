/*
 * Holds a pair of parameters, U and V, the type that ISurfaceEntity.UVParameterAtPoint returns.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IUVEntity : IDesignScriptEntity
    {
        double U { get; }
        double V { get; }
    }
}
