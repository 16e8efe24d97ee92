/*
 * Extends the surface host contract for a set of joined surfaces: edge, surface and vertex counts
 * given by methods rather than properties, access to the member surfaces and the solids, edge
 * chamfer and fillet, locating surfaces by a line or by a point and direction, and the unconnected
 * boundaries.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IPolySurfaceEntity : ISurfaceEntity
    {
        IPolySurfaceEntity Chamfer(IEdgeEntity[] edges, double offset);
        int EdgeCount();
        ISolidEntity[] ExtractSolids();
        IPolySurfaceEntity Fillet(IEdgeEntity[] edges, double radius);
        ISurfaceEntity[] LocateSurfacesByLine(ILineEntity line);
        ISurfaceEntity[] LocateSurfacesByPoint(IPointEntity point, IVectorEntity direction);
        int SurfaceCount();
        ISurfaceEntity[] Surfaces();
        IPolyCurveEntity[] UnconnectedBoundaries();
        int VertexCount();
    }
}
