/*
 * Kernel coordinate system: an origin, three axes with per-axis scale, and the planes they span,
 * which can be queried, compared, inverted, combined with other systems and moved. Each member
 * that moves, scales or combines has a coordinate-system return type, so steps chain with each
 * result feeding the next.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface ICoordinateSystemEntity : IDesignScriptEntity
    {
        /// <summary>
        /// A matrix with determinant zero has no inverse, so check this or IsSingular before
        /// calling Inverse.
        /// </summary>
        double Determinant { get; }
        ICoordinateSystemEntity Inverse();
        bool IsEqualTo(ICoordinateSystemEntity other);
        bool IsScaledOrtho { get; }
        bool IsSingular { get; }
        bool IsUniscaledOrtho { get; }
        ICoordinateSystemEntity Mirror(IPlaneEntity mirrorPlane);
        IPointEntity Origin { get; }
        ICoordinateSystemEntity PostMultiplyBy(ICoordinateSystemEntity other);
        /// <summary>
        /// Matrix products do not commute, so PostMultiplyBy and PreMultiplyBy with the same
        /// argument generally give different systems.
        /// </summary>
        ICoordinateSystemEntity PreMultiplyBy(ICoordinateSystemEntity other);
        /// <summary>
        /// Angles are in degrees: 90 is a quarter turn.
        /// </summary>
        ICoordinateSystemEntity Rotate(IPointEntity origin, IVectorEntity axis, double degrees);
        ICoordinateSystemEntity Rotate(IPlaneEntity plane, double degrees);
        ICoordinateSystemEntity Scale(double amount);
        ICoordinateSystemEntity Scale(double xamount, double yamount, double zamount);
        ICoordinateSystemEntity Scale(IPlaneEntity plane, double xamount, double yamount, double zamount);
        ICoordinateSystemEntity Scale(IPointEntity basePoint, IPointEntity from, IPointEntity to);
        ICoordinateSystemEntity Scale1D(IPointEntity basePoint, IPointEntity from, IPointEntity to);
        ICoordinateSystemEntity Scale2D(IPlaneEntity basePlane, IPointEntity from, IPointEntity to);
        IVectorEntity ScaleFactor();
        ICoordinateSystemEntity Transform(ICoordinateSystemEntity coordinateSystem);
        ICoordinateSystemEntity TransformFromTo(ICoordinateSystemEntity fromCoordinateSystem, ICoordinateSystemEntity contextCoordinateSystem);
        ICoordinateSystemEntity Translate(double xTranslation, double yTranslation, double zTranslation);
        ICoordinateSystemEntity Translate(IVectorEntity direction);
        ICoordinateSystemEntity Translate(IVectorEntity direction, double distance);
        IVectorEntity XAxis { get; }
        double XScaleFactor { get; }
        IPlaneEntity XYPlane { get; }
        IVectorEntity YAxis { get; }
        double YScaleFactor { get; }
        IPlaneEntity YZPlane { get; }
        IVectorEntity ZAxis { get; }
        double ZScaleFactor { get; }
        IPlaneEntity ZXPlane { get; }
    }
}
