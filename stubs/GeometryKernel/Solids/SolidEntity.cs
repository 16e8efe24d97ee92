// Stand-in for the geometry kernel, for this library's tests and example.
// A solid: a closed polygon mesh with its topology.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class SolidEntity : GeometryEntity, ISolidEntity
    {
        private readonly Lazy<int[]> labels;
        private BRep topology;

        public SolidEntity(PolyMesh mesh)
        {
            Mesh = mesh;
            labels = new Lazy<int[]>(() => Meshing.PlanarLabels(Mesh));
        }

        /// <summary>
        /// A solid whose polygons carry the ids of the faces they belong to.
        /// </summary>
        public SolidEntity(PolyMesh mesh, int[] faceLabels)
        {
            Mesh = mesh;
            labels = new Lazy<int[]>(faceLabels);
        }

        /// <summary>
        /// A solid made from others: its polygons take their faces from the nearest polygons of those.
        /// </summary>
        public SolidEntity(PolyMesh mesh, IEnumerable<SolidEntity> sources)
        {
            Mesh = mesh;
            var from = sources.ToList();
            labels = new Lazy<int[]>(() => Meshing.MapLabels(Mesh, from));
        }

        protected SolidEntity(SolidEntity built) : this(built.Mesh, built.Labels)
        {
        }

        public PolyMesh Mesh { get; }
        public int[] Labels => labels.Value;
        public BRep Topology
        {
            get
            {
                if (topology != null)
                    return topology;
                topology = new BRep(Mesh, Labels);
                // EdgeCurve gives null unless a subclass overrides it, so in this class every edge
                // stays the polyline of its mesh points, whereas a full kernel gives an edge its
                // exact curve, such as the circle at the rim of a cylinder.
                foreach (var edge in topology.Edges)
                    edge.Curve = EdgeCurve(edge);
                return topology;
            }
        }

        /// <summary>
        /// The exact curve of an edge where the solid knows it; else the edge is its polyline.
        /// </summary>
        protected virtual CurveEntity EdgeCurve(EdgeEntity edge) => null;

        public IVertexEntity[] Vertices => Topology.Vertices.ToArray();
        public IEdgeEntity[] Edges => Topology.Edges.ToArray();
        public IFaceEntity[] Faces => Topology.Faces.ToArray();

        public virtual double Area => Mesh.Area;
        public virtual double Volume => Mesh.Volume;
        public virtual IPointEntity Centroid() => Mesh.Centroid.ToPoint();

        private double Size
        {
            get
            {
                var (min, max) = Mesh.Bounds;
                return Math.Max(max.DistanceTo(min), 1e-9);
            }
        }

        private SolidEntity Boolean(ISolidEntity other, BooleanOp op)
        {
            var o = (SolidEntity)other;
            var mesh = Meshing.Conform(PolyMesh.Boolean(Mesh, o.Mesh, op));
            if (mesh.Faces.Count == 0)
                throw new InvalidOperationException("Nothing is left of the solid after the " + op.ToString().ToLowerInvariant() + ".");
            return new SolidEntity(mesh, new[] { this, o });
        }

        public ISolidEntity Union(ISolidEntity solid) => Boolean(solid, BooleanOp.Union);

        public ISolidEntity Difference(ISolidEntity other)
        {
            var result = Boolean(other, BooleanOp.Difference);
            if (Math.Abs(result.Mesh.Volume - Mesh.Volume) <= 1e-9 * Math.Abs(Mesh.Volume))
                throw new ArgumentException("The other solid does not overlap this one: there is nothing to subtract.");
            return result;
        }

        /// <summary>
        /// Subtracts each of the others that overlaps this solid.
        /// </summary>
        public ISolidEntity DifferenceAll(ISolidEntity[] others)
        {
            SolidEntity result = this;
            foreach (var other in others.Cast<SolidEntity>())
            {
                var (min, max) = other.Mesh.Bounds;
                var (rmin, rmax) = result.Mesh.Bounds;
                if (min.X < rmax.X && min.Y < rmax.Y && min.Z < rmax.Z && rmin.X < max.X && rmin.Y < max.Y && rmin.Z < max.Z)
                    result = result.Boolean(other, BooleanOp.Difference);
            }
            return result;
        }

        /// <summary>
        /// The parts that do not touch each other, each outer shell with the cavities inside it.
        /// </summary>
        public ISolidEntity[] Separate()
        {
            var parent = Enumerable.Range(0, Mesh.Vertices.Count).ToArray();
            int Find(int i) => parent[i] == i ? i : parent[i] = Find(parent[i]);
            foreach (var f in Mesh.Faces)
                foreach (var i in f)
                    parent[Find(i)] = Find(f[0]);
            var parts = Enumerable.Range(0, Mesh.Faces.Count).GroupBy(f => Find(Mesh.Faces[f][0]))
                .Select(g => (Mesh: new PolyMesh(Mesh.Vertices, g.Select(f => Mesh.Faces[f])), Faces: g.ToList())).ToList();
            var shells = parts.Where(p => p.Mesh.Volume > 0).Select(p => new List<(PolyMesh Mesh, List<int> Faces)> { p }).ToList();
            foreach (var cavity in parts.Where(p => p.Mesh.Volume <= 0))
                shells.Where(s => s[0].Mesh.Contains(Mesh.Vertices[cavity.Mesh.Faces[0][0]])).MinBy(s => s[0].Mesh.Volume)?.Add(cavity);
            return shells.Select(s =>
            {
                var faces = s.SelectMany(p => p.Faces).ToList();
                var used = faces.SelectMany(f => Mesh.Faces[f]).Distinct().ToList();
                var index = used.Select((v, k) => (v, k)).ToDictionary(p => p.v, p => p.k);
                var mesh = new PolyMesh(used.Select(i => Mesh.Vertices[i]), faces.Select(f => Mesh.Faces[f].Select(i => index[i]).ToArray()));
                return (ISolidEntity)new SolidEntity(mesh, faces.Select(f => Labels[f]).ToArray());
            }).ToArray();
        }

        /// <summary>
        /// A hollow solid: the wall reaches the internal thickness inside the surface and the external one outside it.
        /// </summary>
        public ISolidEntity ThinShell(double internalFaceThickness, double externalFaceThickness)
        {
            if (internalFaceThickness < 0 || externalFaceThickness < 0 || internalFaceThickness + externalFaceThickness <= 0)
                throw new ArgumentException("A thin shell needs thicknesses of zero or more, not both zero.");
            var outer = externalFaceThickness > 0 ? Meshing.Offset(Mesh, externalFaceThickness) : Mesh;
            var inner = internalFaceThickness > 0 ? Meshing.Offset(Mesh, -internalFaceThickness) : Mesh;
            var least = internalFaceThickness * (1 - 1e-6);
            if (internalFaceThickness > 0 && (inner.Volume <= 0 || inner.Vertices.Any(p => !Mesh.Contains(p) || Mesh.ClosestPoint(p).DistanceTo(p) < least)))
                throw new ArgumentException("The internal thickness " + internalFaceThickness + " is more than the solid can hold.");
            var labels = Labels.Concat(Labels.Select(l => l + Labels.Max() + 1)).ToArray();
            return new SolidEntity(PolyMesh.Append(new[] { outer, inner.Reversed() }), labels);
        }

        public ISolidEntity Fillet(IEdgeEntity[] edges, double radius) => CutEdges(edges, radius, true);
        public ISolidEntity Chamfer(IEdgeEntity[] edges, double offset) => CutEdges(edges, offset, false);

        /// <summary>
        /// Rounds or bevels each straight convex edge between two plane faces by subtracting the prism
        /// between the edge and the round (or bevel); other edges are left as they are.
        /// </summary>
        private ISolidEntity CutEdges(IEdgeEntity[] edges, double size, bool round)
        {
            if (size <= 0)
                throw new ArgumentException("The " + (round ? "fillet radius" : "chamfer offset") + " must be more than zero.");
            var result = this;
            foreach (var edge in edges.Cast<EdgeEntity>())
            {
                var cutter = Cutter(edge, size, round);
                if (cutter != null)
                    result = result.Boolean(cutter, BooleanOp.Difference);
            }
            return result;
        }

        private static SolidEntity Cutter(EdgeEntity edge, double size, bool round)
        {
            // Returning null skips the edge without any error: an edge not used by exactly two
            // faces, one that is not straight, or one that is not a convex edge between two plane
            // faces is left sharp. A full solid kernel also rounds or bevels curved edges.
            if (edge.Uses.Count != 2)
                return null;
            Vec p = edge.Points[0], q = edge.Points[^1], e = q - p;
            if (e.IsZero(1e-9) || edge.Points.Any(x => (x - p).Cross(e).Length > 1e-6 * e.Length * e.Length))
                return null;
            e = e.Normalize();
            Vec n1 = edge.Uses[0].SideNormal, n2 = edge.Uses[1].SideNormal;
            if ((edge.Uses[1].SideCentre - p).Dot(n1) > -1e-9 || n1.Dot(n2) < -1 + 1e-6 || Math.Abs(n1.Dot(e)) > 1e-6 || Math.Abs(n2.Dot(e)) > 1e-6)
                return null;
            var section = new List<Vec> { (n1 + n2) * size };
            if (round)
            {
                var centre = -(n1 + n2) * (size / (1 + n1.Dot(n2)));
                section.Add(centre + n1 * (1.5 * size));
                double angle = n1.AngleTo(n2);
                var axis = n1.Cross(n2).Normalize();
                for (int i = 0; i <= 16; i++)
                    section.Add(centre + n1.RotateAbout(axis, angle * i / 16) * size);
                section.Add(centre + n2 * (1.5 * size));
            }
            else
            {
                Vec d1 = e.Cross(n1), d2 = e.Cross(n2);
                d1 = d1.Dot(n2) < 0 ? d1 : -d1;
                d2 = d2.Dot(n1) < 0 ? d2 : -d2;
                Vec a = d1 * size, b = d2 * size;
                section.Add(a + (a - b) * 0.1 + n1 * size);
                section.Add(a + (a - b) * 0.1);
                section.Add(b + (b - a) * 0.1);
                section.Add(b + (b - a) * 0.1 + n2 * size);
            }
            var margin = e * size;
            var sections = new[] { section.Select(s => p - margin + s).ToList(), section.Select(s => q + margin + s).ToList() };
            return Meshing.Stack(sections, section.Select(_ => 0).ToList(), false);
        }

        /// <summary>
        /// Points and curves moved along the direction onto the solid's surface; what misses it is left out.
        /// </summary>
        public IGeometryEntity[] ProjectInputOnto(IGeometryEntity geometryToProject, IVectorEntity projectDirection)
        {
            var d = projectDirection.ToVec().Normalize();
            if (geometryToProject is IPointEntity point)
            {
                var hit = Mesh.RayHit(point.ToVec(), d);
                return hit.HasValue ? new IGeometryEntity[] { hit.Value.ToPoint() } : new IGeometryEntity[0];
            }
            if (geometryToProject is not CurveEntity curve)
                throw new ArgumentException("Only points and curves can be projected onto a solid.");
            return CurveEntity.Runs(Meshing.Sample(curve, Meshing.Segments, true).Points, p => Mesh.RayHit(p, d))
                .Select(r => (IGeometryEntity)EdgeEntity.Polyline(r)).ToArray();
        }

        /// <summary>
        /// Near vertices welded, collapsed and doubled polygons dropped, T-junctions closed, faces turned outwards.
        /// </summary>
        public IGeometryEntity Repair()
        {
            var welded = Mesh.Weld(1e-7 * Size);
            var seen = new HashSet<string>();
            var faces = welded.Faces.Where(f => seen.Add(string.Join(",", f.OrderBy(i => i)))).ToList();
            var mesh = Meshing.Orient(Meshing.Conform(new PolyMesh(welded.Vertices, faces)), true);
            return new SolidEntity(mesh, new[] { this });
        }
    }
}
