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
            var mesh = Tessellate(24, 24).Weld(1e-9);
            return (mesh, new int[mesh.Faces.Count]);
        }

        public BRep Topology => topology ??= Topology0();

        private BRep Topology0()
        {
            var (mesh, labels) = Faceted();
            return new BRep(mesh, labels);
        }

        public virtual IEdgeEntity[] Edges => Topology.Edges.ToArray();
        public virtual IFaceEntity[] Faces => Topology.Faces.ToArray();
        public virtual IVertexEntity[] Vertices => Topology.Vertices.ToArray();

        public virtual ISurfaceEntity Difference(ISurfaceEntity[] others) => throw new NotImplementedException();
        public virtual IGeometryEntity[] SubtractFrom(ISolidEntity trimmingEntity) => throw new NotImplementedException();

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
