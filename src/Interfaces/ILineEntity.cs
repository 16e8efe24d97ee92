/*
 * Adds no members to the curve host contract; Line registers its wrapper factory against this
 * type.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface ILineEntity : ICurveEntity
    {
    }
}
