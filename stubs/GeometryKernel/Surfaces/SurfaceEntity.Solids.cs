// Stand-in for the geometry kernel, for this library's tests and example.
// The surface members that make or use solids, and the surface's topology.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public abstract partial class SurfaceEntity
    {
        private BRep topology;

        /// <summary>
        /// The surface as a welded mesh with, for each polygon, the face it belongs to.
        /// </summary>
        public virtual (PolyMesh Mesh, int[] Labels) Faceted()
        {
            var mesh = Tessellate(64, 64);
            var b = new MeshBuilder();
            foreach (var f in mesh.Faces)
                b.Add(0, f.Select(i => mesh.Vertices[i]));
            return b.Result(false);
        }

        public BRep Topology => topology ??= BuildTopology();

        private BRep BuildTopology()
        {
            var (mesh, labels) = Faceted();
            return new BRep(mesh, labels);
        }

        public virtual IEdgeEntity[] Edges => Topology.Edges.ToArray();
        public virtual IFaceEntity[] Faces => Topology.Faces.ToArray();
        public virtual IVertexEntity[] Vertices => Topology.Vertices.ToArray();

        /// <summary>
        /// The parts of this surface outside the solid.
        /// </summary>
        public virtual IGeometryEntity[] SubtractFrom(ISolidEntity trimmingEntity) => Outside(((SolidEntity)trimmingEntity).Mesh).ToArray<IGeometryEntity>();

        /// <summary>
        /// This surface less where the others lie on it or cross it (each taken as a thin slab); several
        /// parts come back as a polysurface.
        /// </summary>
        public virtual ISurfaceEntity Difference(ISurfaceEntity[] others)
        {
            var parts = Outside(others);
            if (parts.Count == 0)
                throw new InvalidOperationException("Nothing is left of the surface after the difference.");
            return parts.Count == 1 ? parts[0] : new PolySurfaceEntity(parts);
        }

        /// <summary>
        /// The pieces of this surface outside the others, each taken as a thin slab.
        /// </summary>
        public List<SurfaceEntity> Outside(IEnumerable<ISurfaceEntity> others)
        {
            var (min, max) = Faceted().Mesh.Bounds;
            var slab = 1e-4 * Math.Max(max.DistanceTo(min), 1e-9);
            var parts = new List<SurfaceEntity> { this };
            foreach (var other in others.Cast<SurfaceEntity>())
                parts = parts.SelectMany(p => p.Outside(((SolidEntity)other.Thicken(slab, true)).Mesh)).ToList();
            return parts;
        }

        /// <summary>
        /// The pieces of the surface's mesh outside the closed mesh, each as this surface trimmed by the
        /// piece's border pulled onto it; the surface itself where the mesh takes nothing from it.
        /// </summary>
        public IEnumerable<SurfaceEntity> Outside(PolyMesh solid)
        {
            if (this is PolySurfaceEntity poly)
                return poly.Parts.SelectMany(p => p.Outside(solid)).ToList();
            var mesh = Faceted().Mesh;
            var (min, max) = PolyMesh.BoundsOf(mesh.Vertices.Concat(solid.Vertices));
            var b = new MeshBuilder();
            foreach (var piece in PolyMesh.Classified(mesh, solid, false, 1, 1e-7 * Math.Max(max.DistanceTo(min), 1e-9), false))
                b.Add(0, piece);
            var (kept, labels) = b.Result(false);
            if (kept.Faces.Count == 0)
                return new List<SurfaceEntity>();
            if (kept.Area >= mesh.Area * (1 - 1e-9))
                return new List<SurfaceEntity> { this };
            var basis = this is TrimmedSurfaceEntity t ? t.Base : this;
            Vec Pulled(Vec p)
            {
                var (u, v) = basis.ClosestUV(p);
                return basis.PointAt(u, v);
            }
            return new BRep(kept, labels).Faces.Select(part => (SurfaceEntity)new TrimmedSurfaceEntity(basis,
                part.Loops.Select(l =>
                {
                    var points = l.Uses.SelectMany(c => c.Points.Skip(1)).Select(Pulled).ToList();
                    return points.Select((p, i) => (CurveEntity)new LineEntity(p, points[(i + 1) % points.Count])).ToList();
                }).ToList(), 0)).ToList();
        }

        public virtual ISolidEntity Thicken(double thickness) => Thicken(thickness, false);

        /// <summary>
        /// The surface offset along its normal by the thickness (or by half of it either way), closed by side walls
        /// along its border, one face for each of its edges.
        /// </summary>
        public virtual ISolidEntity Thicken(double thickness, bool both_sides)
        {
            if (thickness == 0)
                throw new ArgumentException("The thickness must not be zero.");
            var (mesh, labels) = Faceted();
            double high = both_sides ? thickness / 2 : thickness, low = both_sides ? -thickness / 2 : 0;
            var top = Meshing.Offset(mesh, high);
            var bottom = low == 0 ? mesh : Meshing.Offset(mesh, low);
            int m = labels.Max() + 1;
            var b = new MeshBuilder();
            for (int f = 0; f < mesh.Faces.Count; f++)
            {
                b.Add(labels[f], mesh.Faces[f].Select(i => top.Vertices[i]));
                b.Add(labels[f] + m, mesh.Faces[f].Reverse().Select(i => bottom.Vertices[i]));
            }
            var index = new Dictionary<Vec, int>();
            for (int i = 0; i < mesh.Vertices.Count; i++)
                index.TryAdd(mesh.Vertices[i], i);
            var edges = new BRep(mesh, labels).Edges;
            for (int k = 0; k < edges.Count; k++)
            {
                var chain = edges[k].Points.Select(p => index[p]).ToList();
                for (int i = 0; i + 1 < chain.Count; i++)
                    b.Add(2 * m + k, new[] { top.Vertices[chain[i]], top.Vertices[chain[i + 1]], bottom.Vertices[chain[i + 1]], bottom.Vertices[chain[i]] });
            }
            return b.Build();
        }
    }
}
