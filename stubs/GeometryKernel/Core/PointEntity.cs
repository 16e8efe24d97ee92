// Stand-in for the geometry kernel, for this library's tests and example.
using System;
using System.Linq;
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

        /// <summary>
        /// Where the line through the point along the direction meets the surface, nearest first.
        /// </summary>
        public IGeometryEntity[] Project(IGeometryEntity baseGeometry, IVectorEntity projectionDirection)
        {
            var s = baseGeometry as SurfaceEntity ?? throw new ArgumentException("A point is projected onto a surface.");
            return s.LineHits(Position, projectionDirection.ToVec().Normalize()).OrderBy(h => Math.Abs(h.S))
                .Select(h => (IGeometryEntity)s.PointAt(h.U, h.V).ToPoint()).ToArray();
        }
    }
}
