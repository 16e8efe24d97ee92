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
        public virtual ISurfaceEntity Extrude(double distance) => SurfaceEntity.Extrude(this, Vec.UnitZ * distance);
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
            return Runs(SurfaceSamples(), p => s.LineHits(p, d).OrderBy(h => Math.Abs(h.S)).Select(h => ((double U, double V)?)(h.U, h.V)).FirstOrDefault())
                .Select(uv => (IGeometryEntity)new SurfaceCurveEntity(s, uv)).ToArray();
        }

        /// <summary>
        /// The runs of samples in a row whose hits are found, each of two or more hits; a run that ends
        /// between samples ends at the last hit found by halving the step between its last hit and the first miss.
        /// </summary>
        internal static IEnumerable<List<T>> Runs<T>(IEnumerable<Vec> samples, Func<Vec, T?> hit) where T : struct
        {
            var runs = new List<List<T>> { new List<T>() };
            (Vec P, T? H)? last = null;
            foreach (var p in samples)
            {
                var h = hit(p);
                if (last is var (q, g) && g.HasValue != h.HasValue && (g.HasValue ? End(q, p) : End(p, q)) is T end)
                    runs[^1].Add(end);
                if (h.HasValue)
                    runs[^1].Add(h.Value);
                else if (runs[^1].Count > 0)
                    runs.Add(new List<T>());
                last = (p, h);
            }
            return runs.Where(r => r.Count > 1);

            T? End(Vec inside, Vec outside)
            {
                T? end = null;
                for (int k = 0; k < 20; k++)
                {
                    var m = (inside + outside) * 0.5;
                    var hm = hit(m);
                    if (hm.HasValue)
                        (inside, end) = (m, hm);
                    else
                        outside = m;
                }
                return end;
            }
        }
    }
}
