/*
 * Exposes a vector host: components and length, arithmetic with other vectors, dot and cross
 * products, angle and parallel tests, rotation, scaling, normalizing, reversing and transformation
 * by a coordinate system. It derives from IDesignScriptEntity, not from IGeometryEntity as
 * IPointEntity does.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IVectorEntity : IDesignScriptEntity
    {
        IVectorEntity Add(IVectorEntity vectorToAdd);
        double AngleAboutAxis(IVectorEntity otherVector, IVectorEntity rotationAxis);
        double AngleWithVector(IVectorEntity otherVector);
        IPointEntity AsPoint();
        IVectorEntity Cross(IVectorEntity cross);
        double Dot(IVectorEntity vec);
        bool IsAlmostEqualTo(IVectorEntity otherVector);
        bool IsParallel(IVectorEntity otherVector);
        double Length { get; }
        IVectorEntity Normalized();
        IVectorEntity Reverse();
        /// <summary>
        /// Rotation is about either an axis vector or a plane, by an angle given in degrees.
        /// </summary>
        IVectorEntity Rotate(IVectorEntity axis, double degrees);
        IVectorEntity Rotate(IPlaneEntity plane, double degrees);
        IVectorEntity Scale(double scale_factor);
        IVectorEntity Scale(double xScaleFactor, double yScaleFactor, double zScaleFactor);
        IVectorEntity Subtract(IVectorEntity vectorToSubtract);
        IVectorEntity Transform(ICoordinateSystemEntity coordinateSystem);
        double X { get; }
        double Y { get; }
        double Z { get; }
    }
}
