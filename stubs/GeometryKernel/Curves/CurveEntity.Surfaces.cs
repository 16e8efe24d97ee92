// Stand-in for the geometry kernel, for this library's tests and example.
// The curve members that make or use surfaces.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public abstract partial class CurveEntity
    {
        public virtual ISurfaceEntity Extrude(double distance) => SurfaceEntity.Extrude(this, Normal.ToVec().Normalize() * distance);
        public virtual ISurfaceEntity Extrude(IVectorEntity direction) => SurfaceEntity.Extrude(this, direction.ToVec());
        public virtual ISurfaceEntity Extrude(IVectorEntity direction, double distance) => SurfaceEntity.Extrude(this, direction.ToVec().Normalize() * distance);
        public virtual ISurfaceEntity Patch() => SurfaceEntity.Patch(this);
        public virtual ISurfaceEntity SweepAsSurface(ICurveEntity path) => SurfaceEntity.Sweep(this, (CurveEntity)path, false);

        private IEnumerable<Vec> SurfaceSamples() => Enumerable.Range(0, 129).Select(i => PointAt(T0 + (T1 - T0) * i / 128));

        /// <summary>
        /// The curve through the surface's closest points to the curve's points.
        /// </summary>
        public virtual ICurveEntity PullOntoSurface(ISurfaceEntity surface)
        {
            var s = (SurfaceEntity)surface;
            return new SurfaceCurveEntity(s, SurfaceSamples().Select(s.ClosestUV).ToList());
        }

        /// <summary>
        /// The curve's points moved along the direction onto the surface (the nearest hit of each); the
        /// pieces where the line misses the surface are left out.
        /// </summary>
        public virtual IGeometryEntity[] Project(IGeometryEntity baseGeometry, IVectorEntity projectionDirection)
        {
            var s = baseGeometry as SurfaceEntity ?? throw new ArgumentException("A curve is projected onto a surface.");
            var d = projectionDirection.ToVec().Normalize();
            var pieces = new List<List<(double U, double V)>> { new List<(double U, double V)>() };
            foreach (var p in SurfaceSamples())
            {
                var hits = s.LineHits(p, d);
                if (hits.Count > 0)
                    pieces[^1].Add(hits.OrderBy(h => Math.Abs(h.S)).Select(h => (h.U, h.V)).First());
                else if (pieces[^1].Count > 0)
                    pieces.Add(new List<(double U, double V)>());
            }
            return pieces.Where(uv => uv.Count > 1).Select(uv => (IGeometryEntity)new SurfaceCurveEntity(s, uv)).ToArray();
        }
    }
}
