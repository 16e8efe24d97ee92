// Stand-in for the geometry kernel, for this library's tests and example.
// Meshes of simple shapes: grids, boxes, spheres, and lofts through rings of points (cones,
// extrusions, support posts). Faces are counterclockwise seen from outside.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GeometryKernel
{
    public static class MeshShapes
    {
        /// <summary>
        /// Cells along a side: a count of divisions below one gives a single cell.
        /// </summary>
        public static int Cells(int divisions)
        {
            if (divisions < 0)
                throw new ArgumentException("A number of divisions cannot be negative.");
            return Math.Max(divisions, 1);
        }

        /// <summary>
        /// Points around a circle or a closed loop; no divisions gives 16, fewer than three is refused.
        /// </summary>
        public static int Segments(int divisions)
        {
            if (divisions != 0 && divisions < 3)
                throw new ArgumentException("A round mesh needs at least three divisions.");
            return divisions == 0 ? 16 : divisions;
        }

        public static void Positive(params double[] sizes)
        {
            if (sizes.Any(s => !(s > 0)))
                throw new ArgumentException("Mesh sizes must be greater than zero.");
        }

        /// <summary>
        /// Merges coincident vertices, with a tolerance relative to the mesh's size.
        /// </summary>
        public static PolyMesh Welded(PolyMesh m)
        {
            if (m.Vertices.Count == 0)
                return m;
            var (min, max) = m.Bounds;
            return m.Weld(1e-9 * Math.Max(1, max.DistanceTo(min)));
        }

        /// <summary>
        /// A grid of nu x nv quads from the corner along u and v; its faces look along u x v.
        /// </summary>
        public static PolyMesh Grid(Vec corner, Vec u, Vec v, int nu, int nv) => Grid(nu, nv, (i, j) => corner + u * ((double)i / nu) + v * ((double)j / nv));

        /// <summary>
        /// Quads over an (nu + 1) x (nv + 1) grid of points; their normal is d/du x d/dv.
        /// </summary>
        public static PolyMesh Grid(int nu, int nv, Func<int, int, Vec> at)
        {
            var vertices = new List<Vec>();
            for (int j = 0; j <= nv; j++)
                for (int i = 0; i <= nu; i++)
                    vertices.Add(at(i, j));
            var faces = new List<int[]>();
            for (int j = 0; j < nv; j++)
                for (int i = 0; i < nu; i++)
                {
                    int k = j * (nu + 1) + i;
                    faces.Add(new[] { k, k + 1, k + nu + 2, k + nu + 1 });
                }
            return new PolyMesh(vertices, faces);
        }

        public static PolyMesh Cuboid(Vec centre, double length, double width, double height, int nx, int ny, int nz)
        {
            Positive(length, width, height);
            Vec x = Vec.UnitX * length, y = Vec.UnitY * width, z = Vec.UnitZ * height;
            var m = centre - (x + y + z) / 2;
            return Welded(PolyMesh.Append(new[]
            {
                Grid(m, y, x, ny, nx), Grid(m + z, x, y, nx, ny),
                Grid(m, x, z, nx, nz), Grid(m + y, z, x, nz, nx),
                Grid(m, z, y, nz, ny), Grid(m + x, y, z, ny, nz),
            }));
        }

        public static List<Vec> Circle(Vec centre, double radius, int n)
        {
            return Enumerable.Range(0, n).Select(i => centre + new Vec(Math.Cos(2 * Math.PI * i / n), Math.Sin(2 * Math.PI * i / n), 0) * radius).ToList();
        }

        /// <summary>
        /// Quads between consecutive rings of equally many points, each ring counterclockwise seen
        /// from the side the rings advance to; caps are fans about a ring's centroid. Rings that
        /// shrink to a point become triangles.
        /// </summary>
        public static PolyMesh Loft(IReadOnlyList<List<Vec>> rings, bool closed, bool capStart, bool capEnd)
        {
            int n = rings[0].Count;
            var vertices = rings.SelectMany(r => r).ToList();
            var faces = new List<int[]>();
            for (int k = 0; k + 1 < rings.Count; k++)
                for (int i = 0; i < (closed ? n : n - 1); i++)
                {
                    int j = (i + 1) % n;
                    faces.Add(new[] { k * n + i, k * n + j, (k + 1) * n + j, (k + 1) * n + i });
                }
            void Cap(int k, bool forward)
            {
                vertices.Add(rings[k].Aggregate(Vec.Zero, (s, p) => s + p) / n);
                int c = vertices.Count - 1;
                for (int i = 0; i < n; i++)
                {
                    int a = k * n + i, b = k * n + (i + 1) % n;
                    faces.Add(forward ? new[] { c, a, b } : new[] { c, b, a });
                }
            }
            if (capStart) Cap(0, false);
            if (capEnd) Cap(rings.Count - 1, true);
            return Welded(new PolyMesh(vertices, faces));
        }

        /// <summary>
        /// A frustum along +Z from the base circle; a zero radius closes that end in a point.
        /// </summary>
        public static PolyMesh Cone(Vec origin, double baseRadius, double topRadius, double height, int n, bool cap)
        {
            if (baseRadius < 0 || topRadius < 0 || baseRadius + topRadius <= 0)
                throw new ArgumentException("A cone needs radii of zero or more, and one greater than zero.");
            Positive(height);
            return Loft(new[] { Circle(origin, baseRadius, n), Circle(origin + Vec.UnitZ * height, topRadius, n) }, true, cap, cap);
        }

        public static PolyMesh UVSphere(Vec centre, double radius, int n)
        {
            Positive(radius);
            int rings = Math.Max(n / 2, 2);
            var loops = Enumerable.Range(0, rings + 1).Select(k =>
            {
                var lat = Math.PI * k / rings - Math.PI / 2;
                return Circle(centre + Vec.UnitZ * (radius * Math.Sin(lat)), radius * Math.Cos(lat), n);
            }).ToList();
            return Loft(loops, true, false, false);
        }

        /// <summary>
        /// An icosahedron whose triangles are split in four, level times, with the new points pushed onto the sphere.
        /// </summary>
        public static PolyMesh Icosphere(Vec centre, double radius, int level)
        {
            Positive(radius);
            if (level < 0)
                throw new ArgumentException("A number of divisions cannot be negative.");
            double t = (1 + Math.Sqrt(5)) / 2;
            var v = new List<Vec>
            {
                new Vec(-1, t, 0), new Vec(1, t, 0), new Vec(-1, -t, 0), new Vec(1, -t, 0),
                new Vec(0, -1, t), new Vec(0, 1, t), new Vec(0, -1, -t), new Vec(0, 1, -t),
                new Vec(t, 0, -1), new Vec(t, 0, 1), new Vec(-t, 0, -1), new Vec(-t, 0, 1),
            }.Select(p => p.Normalize()).ToList();
            var f = new List<int[]>
            {
                new[] { 0, 11, 5 }, new[] { 0, 5, 1 }, new[] { 0, 1, 7 }, new[] { 0, 7, 10 }, new[] { 0, 10, 11 },
                new[] { 1, 5, 9 }, new[] { 5, 11, 4 }, new[] { 11, 10, 2 }, new[] { 10, 7, 6 }, new[] { 7, 1, 8 },
                new[] { 3, 9, 4 }, new[] { 3, 4, 2 }, new[] { 3, 2, 6 }, new[] { 3, 6, 8 }, new[] { 3, 8, 9 },
                new[] { 4, 9, 5 }, new[] { 2, 4, 11 }, new[] { 6, 2, 10 }, new[] { 8, 6, 7 }, new[] { 9, 8, 1 },
            };
            for (int l = 0; l < level; l++)
            {
                var mid = new Dictionary<(int, int), int>();
                int Mid(int a, int b)
                {
                    var key = (Math.Min(a, b), Math.Max(a, b));
                    if (!mid.TryGetValue(key, out var i))
                    {
                        v.Add(((v[a] + v[b]) / 2).Normalize());
                        mid[key] = i = v.Count - 1;
                    }
                    return i;
                }
                f = f.SelectMany(x =>
                {
                    int ab = Mid(x[0], x[1]), bc = Mid(x[1], x[2]), ca = Mid(x[2], x[0]);
                    return new[] { new[] { x[0], ab, ca }, new[] { x[1], bc, ab }, new[] { x[2], ca, bc }, new[] { ab, bc, ca } };
                }).ToList();
            }
            return Outward(new PolyMesh(v.Select(p => centre + p * radius), f));
        }

        /// <summary>
        /// A closed mesh turned over if its faces look inward.
        /// </summary>
        public static PolyMesh Outward(PolyMesh m) => m.Volume < 0 ? m.Reversed() : m;

        /// <summary>
        /// Faces of more than four corners split into fans of triangles, for a triangle-and-quad mesh.
        /// </summary>
        public static PolyMesh Fanned(PolyMesh m)
        {
            return new PolyMesh(m.Vertices, m.Faces.SelectMany(f => f.Length <= 4 ? new[] { f } :
                Enumerable.Range(1, f.Length - 2).Select(i => new[] { f[0], f[i], f[i + 1] })));
        }
    }
}
