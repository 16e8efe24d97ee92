/*
 * Adds a read-only height and width to the polygon host contract.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IRectangleEntity : IPolygonEntity
    {
        double Height { get; }
        double Width { get; }
    }
}
