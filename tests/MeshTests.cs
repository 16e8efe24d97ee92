/*
 * Exercises the Mesh type through xUnit facts: constructors from points, indices and primitive
 * shapes, meshing of other geometry, queries, booleans, repairs, reshaping, hollowing and
 * supports, plane cuts, projection, transforms, explosion, and STL and JSON round trips. Each fact
 * runs the base constructor first, which resets the unit scale to 1 and initializes the host
 * factory. Several facts set GeometrySettings.UnitScale to 10 and restore it to 1 in a finally
 * block, so that global setting does not carry into later facts. The assembly disables test
 * parallelization, so no other test runs while a fact has the scale changed.
 */
using Autodesk.DesignScript.Geometry;
using DynamoServices;

namespace Geometry.Tests
{
    public class MeshTests : KernelTest
    {
        private static Mesh Box(double x = 0, double y = 0, double z = 0, double size = 1)
        {
            return Mesh.Cuboid(Point.ByCoordinates(x, y, z), size, size, size);
        }

        /// <summary>
        /// A new array on each access, so no fact can alter the corners another fact sees; the
        /// origin plus one unit along each axis gives volume 1/6.
        /// </summary>
        private static Point[] Tetrahedron => new[]
        {
            Point.ByCoordinates(0, 0, 0), Point.ByCoordinates(1, 0, 0), Point.ByCoordinates(0, 1, 0), Point.ByCoordinates(0, 0, 1),
        };

        /// <summary>
        /// Four triangles of three indices each, one for each face of the tetrahedron: z = 0, y =
        /// 0, x = 0 and the slanted face 1, 2, 3.
        /// </summary>
        private static readonly int[] TetrahedronTriangles = { 0, 2, 1, 0, 1, 3, 0, 3, 2, 1, 2, 3 };

        [Fact]
        public void ConstructorsBuildMeshesFromTheirInputAndTellTheHostAboutPrecision()
        {
            var heard = new List<string>();
            // The handler is kept in a variable so the same delegate can be unsubscribed in the
            // finally block.
            Action<string> handler = heard.Add;
            LogWarningMessageEvents.LogInfoMessage += handler;
            try
            {
                var tetrahedron = Mesh.ByPointsIndices(Tetrahedron, TetrahedronTriangles);
                Assert.Equal(1.0 / 6, tetrahedron.Volume, Tol);
                Assert.Equal(1.0 / 6, Mesh.ByVerticesAndIndices(Tetrahedron, TetrahedronTriangles).Volume, Tol);

                // Widths 1, 2, 3 with divisions 2, 0, 0 give 12 vertices instead of 8, and its
                // positions and face groups feed both group constructors, which must reproduce the
                // volume 1·2·3 = 6.
                var box = Mesh.Cuboid(Point.ByCoordinates(1, 1, 1), 1, 2, 3, 2, 0, 0);
                Assert.Equal(6, Mesh.ByPointsIndexGroups(box.VertexPositions, box.FaceIndices).Volume, Tol);
                Assert.Equal(6, Mesh.ByPointsFaceIndices(box.VertexPositions, box.FaceIndices).Volume, Tol);
                Assert.Equal(12, box.VertexCount);

                // A 2 by 3 plane with 2 and 3 divisions: (2+1)·(3+1) = 12 vertices, area 6, and
                // bounds flat at z = 5 centred on the point.
                var plane = Mesh.Plane(Point.ByCoordinates(0, 0, 5), 2, 3, 2, 3);
                Assert.Equal(12, plane.VertexCount);
                Assert.Equal(6, plane.Area, Tol);
                Assert.Equal("BoundingBox(MinPoint = Point(X = -1.000000, Y = -1.500000, Z = 5.000000), MaxPoint = Point(X = 1.000000, Y = 1.500000, Z = 5.000000))",
                    plane.BoundingBox().ToString());

                // One subdivision gives 80 triangles, and every vertex lies at radius 2 from the
                // centre.
                var ico = Mesh.Sphere(Point.ByCoordinates(1, 2, 3), 2, 1);
                Assert.Equal(80, ico.TriangleCount);
                Assert.All(ico.VertexPositions, p => Assert.Equal(2, Vector.ByTwoPoints(Point.ByCoordinates(1, 2, 3), p).Length, Tol));
                // Eight divisions give 8·3 + 2 = 26 vertices; the faceted volume must lie between
                // half and all of 4π/3.
                var uv = Mesh.Sphere(Point.ByCoordinates(0, 0, 0), 1, 8, false);
                Assert.Equal(8 * 3 + 2, uv.VertexCount);
                Assert.InRange(uv.Volume, 0.5 * 4 / 3 * Math.PI, 4 / 3.0 * Math.PI);

                // A cone of four divisions is a square pyramid: base 2r², volume 2r²h/3.
                var pyramid = Mesh.Cone(Point.ByCoordinates(0, 0, 0), 2, 0, 3, 4);
                // Worked numbers: radius 2 gives base 2·4 = 8, and height 3 gives volume 8·3/3 =
                // 8.
                Assert.Equal(6, pyramid.VertexCount);
                Assert.Equal(8, pyramid.Volume, Tol);
                // Top radius 1 with the false flag leaves an uncapped frustum with 4 + 4 = 8
                // vertices and only its 4 side faces.
                var open = Mesh.Cone(Point.ByCoordinates(0, 0, 0), 2, 1, 3, 4, false);
                Assert.Equal(8, open.VertexCount);
                Assert.Equal(4, open.FaceIndices.Length);
            }
            finally { LogWarningMessageEvents.LogInfoMessage -= handler; }
            // Ten messages are expected, matching the ten mesh constructions inside the try block.
            Assert.Equal(10, heard.Count);
            Assert.All(heard, m => Assert.Equal("Objects are within ~0.000001 distance from one another and may behave unexpectedly.", m));
        }

        [Fact]
        public void ConstructorsMeshOtherGeometry()
        {
            var rectangle = PolyCurve.ByPoints(new[] { Point.ByCoordinates(0, 0), Point.ByCoordinates(2, 0), Point.ByCoordinates(2, 1), Point.ByCoordinates(0, 1) }, true);
            // Extruding 3 along a vector of length 2 yields a 2×1×3 block (volume 6, area
            // 2·(2+3+6) = 22), so the distance argument, not the vector's length, sets the height.
            var block = Mesh.ExtrudePolyCurve(rectangle, 3, Vector.ByCoordinates(0, 0, 2), true);
            Assert.Equal(6, block.Volume, Tol);
            Assert.Equal(22, block.Area, Tol);
            // Without the cap flag only the walls remain: perimeter 6 times height 3 is 18, on 8
            // vertices.
            var walls = Mesh.ExtrudePolyCurve(rectangle, 3, Vector.ZAxis());
            Assert.Equal(18, walls.Area, Tol);
            Assert.Equal(8, walls.VertexCount);

            // Tessellation only approximates curves, so the cylinder's 2π (radius 1, height 2) and
            // the tube's 4π are checked to a relative 1e-3.
            var cylinder = Mesh.ByGeometry(Cylinder.ByPointsRadius(Point.Origin(), Point.ByCoordinates(0, 0, 2), 1));
            Assert.Equal(2 * Math.PI, cylinder.Volume, 2 * Math.PI * 1e-3);
            var square = Mesh.ByGeometry(Surface.ByPerimeterPoints(new[] { Point.ByCoordinates(0, 0), Point.ByCoordinates(2, 0), Point.ByCoordinates(2, 2), Point.ByCoordinates(0, 2) }));
            Assert.Equal(4, square.Area, Tol);
            var tube = Surface.ByLoft(new[] { Circle.ByCenterPointRadius(Point.Origin(), 1), Circle.ByCenterPointRadius(Point.ByCoordinates(0, 0, 2), 1) });
            Assert.Equal(4 * Math.PI, Mesh.ByGeometry(tube).Area, 4 * Math.PI * 1e-3);
            // A tolerance of 0.1 gives fewer triangles than the default; at scale 10 a value of 1
            // gives that same count, so the argument is read in scaled units.
            var fine = Mesh.ByGeometry(tube, 0.1).TriangleCount;
            Assert.True(fine < Mesh.ByGeometry(tube).TriangleCount);
            GeometrySettings.UnitScale = 10;
            try { Assert.Equal(fine, Mesh.ByGeometry(tube, 1).TriangleCount); }
            finally { GeometrySettings.UnitScale = 1; }
            Assert.Throws<ArgumentException>(() => Mesh.ByGeometry(Point.Origin()));
        }

        [Fact]
        public void ConstructorsRefuseBadIndicesSizesAndCounts()
        {
            // Index 4 is past the four tetrahedron corners, and four indices leave a trailing
            // triangle of fewer than three corners; each message names its reason.
            var beyond = Assert.Throws<ArgumentException>(() => Mesh.ByPointsIndices(Tetrahedron, new[] { 0, 1, 4 }));
            Assert.Contains("beyond", beyond.Message);
            var tooFew = Assert.Throws<ArgumentException>(() => Mesh.ByPointsIndices(Tetrahedron, new[] { 0, 1, 2, 3 }));
            Assert.Contains("fewer than three", tooFew.Message);
            var box = Box();
            // The box's face groups refer to eight vertices, more than the tetrahedron's four.
            Assert.Throws<ArgumentException>(() => Mesh.ByPointsIndexGroups(Tetrahedron, box.FaceIndices));
            // Zero width, a negative division count and a cone of only two divisions are refused.
            Assert.Throws<ArgumentException>(() => Mesh.Cuboid(Point.Origin(), 0, 1, 1));
            Assert.Throws<ArgumentException>(() => Mesh.Plane(Point.Origin(), 1, 1, -1));
            Assert.Throws<ArgumentException>(() => Mesh.Cone(Point.Origin(), 1, 0, 1, 2));
        }

        [Fact]
        public void QueriesReadTheMeshData()
        {
            // A 1×2×3 cuboid on the origin: 8 vertices, 12 edges, 12 triangles, 6 quad faces,
            // volume 6 and area 2·(2+3+6) = 22.
            var box = Mesh.Cuboid(Point.ByCoordinates(0, 0, 0), 1, 2, 3);
            Assert.Equal(6, box.Volume, Tol);
            Assert.Equal(22, box.Area, Tol);
            Assert.Equal(8, box.VertexCount);
            Assert.Equal(12, box.EdgeCount);
            Assert.Equal(12, box.TriangleCount);
            Assert.Equal(6, box.FaceIndices.Length);
            // Face 0 lists corners 0, 1, 3, 2 and its first triangle is 0, 1, 3, so the quad is
            // split along the diagonal from corner 0 to corner 3.
            Assert.Equal("IndexGroup(Indices = 0, 1, 3, 2)", box.FaceIndices[0].ToString());
            // Flat arrays hold 3 numbers per vertex (8·3 = 24), 6 per edge (12·6 = 72) and 9 per
            // triangle (12·9 = 108); vertex 0 is the minimum corner.
            Assert.Equal(24, box.VerticesAsThreeNumbers.Count());
            Assert.Equal(new[] { -0.5, -1, -1.5 }, box.VerticesAsThreeNumbers.Take(3));
            Assert.Equal(72, box.EdgesAsSixNumbers.Count());
            Assert.Equal(108, box.TrianglesAsNineNumbers.Count());
            // 36 = 12 triangles × 3 indices.
            Assert.Equal(36, box.VertexIndicesByTri().Count);
            Assert.Equal(new[] { 0, 1, 3 }, box.VertexIndicesByTri().Take(3));
            Assert.Equal("BoundingBox(MinPoint = Point(X = -0.500000, Y = -1.000000, Z = -1.500000), MaxPoint = Point(X = 0.500000, Y = 1.000000, Z = 1.500000))",
                box.BoundingBox().ToString());

            var centroids = box.TriangleCentroids();
            var normals = box.TriangleNormals();
            Assert.Equal(12, centroids.Length);
            // The box is centred on the origin, so a positive dot with the centroid means every
            // normal points outward.
            for (int i = 0; i < 12; i++)
            {
                Assert.Equal(1, normals[i].Length, Tol);
                Assert.True(normals[i].Dot(centroids[i].AsVector()) > 0);
            }
            AssertVector(0, 0, -1, normals[0]);
            // Edge lengths sum to 4·(1+2+3) = 24 and triangle areas to the surface area 22.
            Assert.Equal(24, box.Edges().Sum(e => e.Length), Tol);
            Assert.Equal(22, box.Triangles().Sum(t => t.Area), Tol);
            // The centroid is the mean of three bottom corners such as (-0.5,-1), (-0.5,1) and
            // (0.5,1): x sums to -0.5 and y to 1, divided by 3.
            AssertPoint(-1 / 6.0, 1 / 3.0, -1.5, centroids[0]);
            // Vertex normals are unit length and point away from the box centre at the origin.
            Assert.All(box.VertexNormals.Zip(box.VertexPositions), p =>
            {
                Assert.Equal(1, p.First.Length, Tol);
                Assert.True(p.First.Dot(p.Second.AsVector()) > 0);
            });
        }

        [Fact]
        public void BooleansCombineClosedMeshes()
        {
            // Unit cubes offset by 0.5 overlap in a 0.5×1×1 slab: union 1 + 1 - 0.5 = 1.5,
            // difference and intersection 0.5 each.
            var a = Box();
            var b = Box(0.5);
            Assert.Equal(1.5, a.BooleanUnion(b).Volume, Tol);
            Assert.Equal(0.5, a.BooleanDifference(b).Volume, Tol);
            Assert.Equal(0.5, a.BooleanIntersection(b).Volume, Tol);
            var open = Mesh.Plane(Point.Origin());
            // An open plane mesh makes the boolean throw InvalidOperationException, not
            // ArgumentException.
            Assert.Throws<InvalidOperationException>(() => a.BooleanUnion(open));
        }

        [Fact]
        public void RepairsWeldTurnAndCloseMeshes()
        {
            // The triangles of a unit box, each with its own corners, one turned over and nudged apart.
            var box = Box();
            // Each triangle's three corners become separate points, so 12 triangles give 36
            // unshared vertices.
            var corners = box.TrianglesAsNineNumbers.ToArray();
            var points = Enumerable.Range(0, corners.Length / 3).Select(i => Point.ByCoordinates(corners[3 * i], corners[3 * i + 1], corners[3 * i + 2])).ToList();
            var indices = Enumerable.Range(0, points.Count).ToArray();
            (indices[0], indices[1]) = (indices[1], indices[0]);
            var soup = Mesh.ByPointsIndices(points, indices);
            Assert.Equal(36, soup.VertexCount);

            // Repair welds coincident corners back to the box's 8 vertices, and the volume is
            // again 1.
            var repaired = soup.Repair();
            Assert.Equal(8, repaired.VertexCount);
            Assert.Equal(1, repaired.Volume, Tol);

            // Each corner shifts 0, 0.001 or 0.002 in x by its place in its triangle, so Repair
            // keeps more than 8 vertices while CloseCracks merges them to 8 with volume within
            // 0.01 of 1.
            var cracked = Mesh.ByPointsIndices(points.Select((p, i) => p.Add(Vector.ByCoordinates(1e-3 * (i % 3), 0, 0))), indices);
            Assert.True(cracked.Repair().VertexCount > 8);
            Assert.Equal(8, cracked.CloseCracks().VertexCount);
            Assert.Equal(1, cracked.CloseCracks().Volume, 1e-2);

            // Radius 2 at both ends with 4 divisions is an open square tube of area 8 and height
            // 3; sealing adds 2 vertices to the 8 and encloses 8·3 = 24.
            var tube = Mesh.Cone(Point.Origin(), 2, 2, 3, 4, false);
            var sealedTube = tube.MakeWatertight();
            Assert.Equal(10, sealedTube.VertexCount);
            Assert.Equal(24, sealedTube.Volume, Tol);
        }

        [Fact]
        public void ReshapingEditsKeepTheMeshRecognisable()
        {
            var sphere = Mesh.Sphere(Point.Origin(), 1, 2);
            // Reduce(100) must land between 90 and 100 triangles and keep at least 85% of the
            // volume without exceeding it.
            var reduced = sphere.Reduce(100);
            Assert.InRange(reduced.TriangleCount, 90, 100);
            Assert.InRange(reduced.Volume, 0.85 * sphere.Volume, sphere.Volume);

            var rod = Mesh.Cuboid(Point.Origin(), 1, 1, 10);
            // Remesh adds triangles without changing the volume 10, and every edge ends under 7,
            // so none keeps the rod's 10-unit length.
            var remeshed = rod.Remesh();
            Assert.True(remeshed.TriangleCount > 12);
            Assert.Equal(10, remeshed.Volume, Tol);
            // An edge's six numbers are its two endpoints; their Euclidean distance is its length.
            var lengths = remeshed.EdgesAsSixNumbers.Chunk(6).Select(e => Math.Sqrt(Math.Pow(e[0] - e[3], 2) + Math.Pow(e[1] - e[4], 2) + Math.Pow(e[2] - e[5], 2)));
            Assert.True(lengths.Max() < 7);

            // A 2-unit cube divided twice per axis; smoothing moves vertices without adding any
            // and shrinks the volume from 8 to between 4 and 7.9.
            var cube = Mesh.Cuboid(Point.Origin(), 2, 2, 2, 2, 2, 2);
            var smooth = cube.Smooth(4);
            Assert.Equal(cube.VertexCount, smooth.VertexCount);
            Assert.InRange(smooth.Volume, 4, 8 - 0.1);
        }

        [Fact]
        public void HollowsAndSupportsArePrintable()
        {
            var big = Mesh.Cuboid(Point.Origin(), 10, 10, 10);
            // The result removes an 8³ = 512 cavity from the 10-unit cube, leaving a 1-unit wall.
            Assert.Equal(1000 - 512, big.MakeHollow(0, 1, 1).Volume, Tol);
            var holed = big.MakeHollow(1, 1.5, 2);
            // A 6³ = 216 cavity matches a wall of 2; the lower bound also subtracts a sphere of
            // radius 1.5 (1.5³ = 3.375).
            Assert.InRange(holed.Volume, 1000 - 216 - 4.0 / 3 * Math.PI * 3.375, 1000 - 216 - 0.1);
            // A wall of 6 on each side needs 12 units, more than the cube's 10.
            Assert.Throws<ArgumentException>(() => big.MakeHollow(0, 1, 6));

            // A block lifted above a base: its underside gets one support per triangle.
            var lifted = Box(0, 0, 0.5).BooleanUnion(Box(2, 0, 5.5));
            var supported = lifted.GenerateSupport(0.5, 1, 0.4, 1, 0.2);
            Assert.True(supported.TriangleCount > lifted.TriangleCount);
            // post is π·0.2²·3.5; the upper bound on the added volume allows twice this plus
            // π·0.5²·0.5 and π·0.2².
            var post = Math.PI * 0.04 * 3.5;
            var added = supported.Volume - lifted.Volume;
            Assert.InRange(added, post, 2 * (post + Math.PI * 0.25 * 0.5 + Math.PI * 0.04));
            // The plain box gets no support triangles and keeps its 12.
            Assert.Equal(12, Box().GenerateSupport().TriangleCount);

            // At scale 10 both results match those at scale 1: the same hollow volume and the same
            // added support volume.
            GeometrySettings.UnitScale = 10;
            try
            {
                Assert.Equal(1000 - 512, Mesh.Cuboid(Point.Origin(), 10, 10, 10).MakeHollow(0, 1, 1).Volume, Tol);
                var liftedAtTen = Box(0, 0, 0.5).BooleanUnion(Box(2, 0, 5.5));
                Assert.Equal(added, liftedAtTen.GenerateSupport(0.5, 1, 0.4, 1, 0.2).Volume - liftedAtTen.Volume, Tol);
            }
            finally { GeometrySettings.UnitScale = 1; }
        }

        [Fact]
        public void PlanesCutAndSectionMeshes()
        {
            // A 2-unit cube on the origin cut by XY: the open cut keeps the bottom 4 and four
            // half-walls of 2 each, area 12; the closed cut adds a 4-unit cap for area 16 and
            // volume 4.
            var box = Mesh.Cuboid(Point.Origin(), 2, 2, 2);
            var open = box.PlaneCut(Plane.XY());
            Assert.Equal(12, open.Area, Tol);
            var solid = box.PlaneCut(Plane.XY(), true);
            Assert.Equal(4, solid.Volume, Tol);
            Assert.Equal(16, solid.Area, Tol);
            Assert.Equal("BoundingBox(MinPoint = Point(X = -1.000000, Y = -1.000000, Z = -1.000000), MaxPoint = Point(X = 1.000000, Y = 1.000000, Z = 0.000000))",
                solid.BoundingBox().ToString());

            // Sectioning at z = 0.5 gives one closed square loop of perimeter 4·2 = 8; boxes 5
            // apart give two loops on XZ.
            var sections = box.Intersect(Plane.ByOriginNormal(Point.ByCoordinates(0, 0, 0.5), Vector.ZAxis()));
            Assert.Single(sections);
            Assert.Equal(8, sections[0].Length, Tol);
            Assert.True(sections[0].IsClosed);
            Assert.Equal(2, box.BooleanUnion(box.Translate(5, 0, 0)).Intersect(Plane.XZ()).Length);
        }

        [Fact]
        public void PointsFindTheMesh()
        {
            var box = Box();
            // Projecting down from z = 5 hits the top face at z = 0.5 whatever the vector's
            // length, projecting up misses and throws, and Nearest from (3, 0.2, 4) lands on the
            // edge at x = 0.5, z = 0.5.
            AssertPoint(0.2, 0.1, 0.5, box.Project(Point.ByCoordinates(0.2, 0.1, 5), Vector.ByCoordinates(0, 0, -2)));
            AssertPoint(-0.5, 0.3, 0, box.Project(Point.ByCoordinates(0, 0.3, 0), Vector.ByCoordinates(-1, 0, 0)));
            Assert.Throws<InvalidOperationException>(() => box.Project(Point.ByCoordinates(0.2, 0.1, 5), Vector.ByCoordinates(0, 0, 1)));
            AssertPoint(0.5, 0.2, 0.5, box.Nearest(Point.ByCoordinates(3, 0.2, 4)));
        }

        [Fact]
        public void TransformsMoveTheVertices()
        {
            var box = Box();
            // Meshes are compared by the string form of their bounding boxes.
            string Bounds(Mesh m) => m.BoundingBox().ToString();
            Assert.Equal(Bounds(Box(1, 2, 3)), Bounds(box.Translate(1, 2, 3)));
            Assert.Equal(Bounds(Box(1, 2, 3)), Bounds(box.Translate(Vector.ByCoordinates(1, 2, 3))));
            // The direction (0,0,5) with distance 2 moves the box 2 along Z, not 5.
            Assert.Equal(Bounds(Box(0, 0, 2)), Bounds(box.Translate(Vector.ByCoordinates(0, 0, 5), 2)));
            Assert.Equal(Bounds(Box(size: 3)), Bounds(box.Scale(3)));
            Assert.Equal(3 * 4 * 5, box.Scale(3, 4, 5).Volume, Tol);
            // A 90 degree turn about Z takes the centre (1,0) to (0,1).
            var turned = Box(1).Rotate(Vector.ZAxis(), 90);
            Assert.Equal(Bounds(Box(0, 1)), Bounds(turned));
            // Mirroring in YZ negates x, and the volume still reads 1.
            var mirrored = Box(2).Mirror(Plane.YZ());
            Assert.Equal(Bounds(Box(-2)), Bounds(mirrored));
            Assert.Equal(1, mirrored.Volume, Tol);

            // Under scale 10 the distance 20 appears unchanged in the mean vertex X, while the box
            // built at scale 1 reports volume 1000.
            GeometrySettings.UnitScale = 10;
            try
            {
                var moved = box.Translate(Vector.XAxis(), 20);
                Assert.Equal(20, moved.VertexPositions.Average(p => p.X), Tol);
                Assert.Equal(1000, moved.Volume, Tol);
            }
            finally { GeometrySettings.UnitScale = 1; }
        }

        [Fact]
        public void ExplodeSeparatesUnconnectedParts()
        {
            // Boxes centred 3 apart do not touch, so the union splits into two unit cubes, and
            // parts[1] is the one at x = 3.
            var parts = Box().BooleanUnion(Box(3)).Explode();
            Assert.Equal(2, parts.Length);
            Assert.All(parts, p => Assert.Equal(1, p.Volume, Tol));
            Assert.Equal(Box(3).BoundingBox().ToString(), parts[1].BoundingBox().ToString());
        }

        [Fact]
        public void StlFilesAndJsonRoundTrip()
        {
            // A unique name in the temp folder, removed in the finally block.
            var path = Path.Combine(Path.GetTempPath(), "meshes-" + Guid.NewGuid() + ".stl");
            try
            {
                var meshes = new[] { Mesh.Cuboid(Point.Origin(), 1, 2, 3), Mesh.Sphere(Point.ByCoordinates(5, 0, 0), 1, 1) };
                // ExportMeshes returns the path it wrote; importing restores the cuboid's
                // triangles number for number with 8 shared vertices, and keeps the sphere's
                // volume.
                Assert.Equal(path, Mesh.ExportMeshes(path, meshes));
                var back = Mesh.ImportFile(path);
                Assert.Equal(2, back.Length);
                Assert.Equal(meshes[0].TrianglesAsNineNumbers, back[0].TrianglesAsNineNumbers);
                Assert.Equal(8, back[0].VertexCount);
                Assert.Equal(meshes[1].Volume, back[1].Volume, Tol);

                // A PLY header is refused as not ASCII STL; once deleted, the missing file is
                // refused with its own message.
                File.WriteAllText(path, "ply\nformat ascii 1.0\n");
                Assert.Contains("not an ASCII STL", Assert.Throws<ArgumentException>(() => Mesh.ImportFile(path)).Message);
            }
            finally { File.Delete(path); }
            Assert.Contains("is not there", Assert.Throws<ArgumentException>(() => Mesh.ImportFile(path)).Message);

            var box = Mesh.Cuboid(Point.ByCoordinates(1, 2, 3), 1, 2, 3);
            // The JSON copy keeps vertex coordinates and triangle indices; a Vertices value that
            // is a bare number is refused.
            var json = box.ToJson();
            var copy = Mesh.FromJson(json);
            Assert.Equal(box.VerticesAsThreeNumbers, copy.VerticesAsThreeNumbers);
            Assert.Equal(box.VertexIndicesByTri(), copy.VertexIndicesByTri());
            Assert.Throws<ArgumentException>(() => Mesh.FromJson("{\"Vertices\": 3}"));
        }
    }
}
