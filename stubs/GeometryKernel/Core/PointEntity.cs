// Stand-in for the geometry kernel, for this library's tests and example.
using System;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public class PointEntity : GeometryEntity, IPointEntity
    {
        public PointEntity(Vec position)
        {
            Position = position;
        }

        public Vec Position { get; }
        public double X => Position.X;
        public double Y => Position.Y;
        public double Z => Position.Z;

        public IPointEntity Add(IVectorEntity vector) => (Position + vector.ToVec()).ToPoint();
        public IPointEntity Subtract(IVectorEntity vector) => (Position - vector.ToVec()).ToPoint();
        public IVectorEntity AsVector() => Position.ToVector();

        public IGeometryEntity[] Project(IGeometryEntity baseGeometry, IVectorEntity projectionDirection)
        {
            throw new NotImplementedException("Point.Project comes with the surfaces.");
        }
    }
}
