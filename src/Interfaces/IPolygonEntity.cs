/*
 * Extends the polycurve host contract with polygon queries: center, corners, a containment test,
 * plane deviation and self-intersections. Points is redeclared with new.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IPolygonEntity : IPolyCurveEntity
    {
        IPointEntity Center();
        bool ContainmentTest(IPointEntity point);
        IPointEntity[] Corners();
        double PlaneDeviation { get; }
        new IPointEntity[] Points { get; }
        IPointEntity[] SelfIntersections();
    }
}
