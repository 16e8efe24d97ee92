/*
 * Extends the curve host contract for a chain of curves: access to the member curves and points,
 * closing, extending with an arc or an ellipse, filleting and healing, and offset variants.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IPolyCurveEntity : ICurveEntity
    {
        IPlaneEntity BasePlane();
        IPolyCurveEntity CloseWithLine();
        IPolyCurveEntity CloseWithLineAndTangentArcs(double radiusAtStart, double radiusAtEnd);
        ICurveEntity CurveAtIndex(int index, bool endOrStart);
        ICurveEntity[] Curves();
        IPolyCurveEntity ExtendWithArc(double length, double radius, bool endOrStart);
        IPolyCurveEntity ExtendWithEllipse(double length, double radius1, double radius2, double endEllipseParameter, bool endOrStart);
        IPolyCurveEntity Fillet(double radius, bool clockwise_corners);
        IPolyCurveEntity Heal(double trimLength);
        int NumberOfCurves { get; }
        /// <summary>
        /// Offset and OffsetMany are declared with new, so calls made through IPolyCurveEntity bind
        /// to these versions. Both take an extendCircular flag, and OffsetMany also takes a plane
        /// normal.
        /// </summary>
        new ICurveEntity Offset(double signedDistance, bool extendCircular);
        new ICurveEntity[] OffsetMany(double signedDistance, bool extendCircular, IVectorEntity planeNormal);
        IPointEntity[] Points { get; }
    }
}
