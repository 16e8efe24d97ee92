/*
 * Exposes a solid host: area, volume and centroid; boolean operations with one other solid or with
 * many; edge chamfer and fillet; thin-shelling with internal and external face thicknesses;
 * separation; repair; and projection of other geometry onto it.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface ISolidEntity : ITopologyEntity
    {
        double Area { get; }
        IPointEntity Centroid();
        ISolidEntity Chamfer(IEdgeEntity[] edges, double offset);
        ISolidEntity Difference(ISolidEntity other);
        ISolidEntity DifferenceAll(ISolidEntity[] others);
        ISolidEntity Fillet(IEdgeEntity[] edges, double radius);
        IGeometryEntity[] ProjectInputOnto(IGeometryEntity geometryToProject, IVectorEntity projectDirection);
        IGeometryEntity Repair();
        ISolidEntity[] Separate();
        ISolidEntity ThinShell(double internalFaceThickness, double externalFaceThickness);
        ISolidEntity Union(ISolidEntity solid);
        double Volume { get; }
    }
}
