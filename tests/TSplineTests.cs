/*
 * Tests for the T-spline surface API. Each fact builds cages from primitives, curves, files or
 * edits, then checks their vertex, edge and face counts, their flags and where their control
 * points sit. Every test class derives from TSplineTest, whose static helpers make a 2 × 2 × 2 box
 * or a 2 × 2 plane at the origin with no initial symmetry, and find vertices by position. Edits
 * return new surfaces, and the source surface is reused afterwards with its old counts. The file
 * round trip points GeometrySettings.RootModulePath into a temporary folder so that bare file
 * names resolve there, and clears it again.
 */
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Geometry.TSpline;

namespace Geometry.Tests
{
    /// <summary>
    /// Shared helpers for the T-spline fixtures. All of them are static, so derived classes add
    /// only facts.
    /// </summary>
    public abstract class TSplineTest : KernelTest
    {
        /// <summary>
        /// No mirroring on any axis. Used as the default, so moving one vertex moves only that
        /// vertex.
        /// </summary>
        protected static TSplineInitialSymmetry NoSymmetry => TSplineInitialSymmetry.ByAxial(false, false, false);

        /// <summary>
        /// The corners stay fixed at (0,0,0) and (2,2,2) whatever the spans. The spans only
        /// subdivide the cage, so Box(1,1,3) is still a 2-unit cube. Box(0) is refused by the
        /// constructor.
        /// </summary>
        protected static TSplineSurface Box(int x = 2, int y = 2, int z = 2, bool smooth = false) =>
            TSplineSurface.ByBoxCorners(Point.ByCoordinates(0, 0, 0), Point.ByCoordinates(2, 2, 2), x, y, z, NoSymmetry, smooth);

        /// <summary>
        /// A square from (0,0) to (2,2) in world XY with normal +Z, in box mode. A null symmetry
        /// falls back to NoSymmetry. The default 2 × 2 spans give vertices at 0, 1 and 2 on each
        /// axis.
        /// </summary>
        protected static TSplineSurface Plane(int x = 2, int y = 2, TSplineInitialSymmetry symmetry = null) =>
            TSplineSurface.ByPlaneOriginNormal(Point.ByCoordinates(0, 0, 0), Vector.ZAxis(), Point.ByCoordinates(0, 0), Point.ByCoordinates(2, 2), x, y, symmetry ?? NoSymmetry, false);

        /// <summary>
        /// Where a vertex sits: in box mode its frame is at its control point.
        /// </summary>
        protected static Point At(TSplineVertex v) => v.UVNFrame.Position;

        /// <summary>
        /// Euclidean distance from p to the given coordinates, so no Point has to be built for the
        /// target.
        /// </summary>
        protected static double Distance(Point p, double x, double y, double z) => Math.Sqrt(Math.Pow(p.X - x, 2) + Math.Pow(p.Y - y, 2) + Math.Pow(p.Z - z, 2));

        /// <summary>
        /// Single throws when no vertex, or more than one, lies within 1e-9 of the target. A bare
        /// call is therefore an assertion that exactly one vertex sits there. It also returns that
        /// vertex for later lookups by index.
        /// </summary>
        protected static TSplineVertex VertexAt(TSplineSurface s, double x, double y, double z) =>
            s.Vertices.Single(v => Distance(At(v), x, y, z) < 1e-9);
    }

    /// <summary>
    /// Checks that each constructor gives the expected cage size, position and symmetry.
    /// </summary>
    public class TSplineConstructorTests : TSplineTest
    {
        [Fact]
        public void PrimitivesBuildCagesOfTheirSpansWithTheirSymmetry()
        {
            // Spans 2, 3 and 4 give 2·(2·3 + 3·4 + 2·4) = 52 faces and 3·4·5 − 1·2·3 = 54
            // vertices, which is the outer shell of the lattice. A height of 4 about z = 1 puts
            // the lowest vertex at z = −1.
            var box = TSplineSurface.ByBoxLengths(Point.ByCoordinates(1, 1, 1), 2, 3, 4, 2, 3, 4, NoSymmetry, false);
            Assert.Equal(52, box.FacesCount);
            Assert.Equal(54, box.VerticesCount);
            Assert.True(box.IsClosed && box.IsInBoxMode);
            Assert.Equal(-1, box.Vertices.Min(v => At(v).Z), 9);

            // Spans 4 × 2 give 5·3 = 15 vertices and 8 faces. The asserted vertex (−1, 2, 1) is
            // local corner (2, 1) taken 2 along world Y and 1 along world −X from the origin (0,
            // 0, 1).
            var plane = TSplineSurface.ByPlaneOriginNormalXAxis(Point.ByCoordinates(0, 0, 1), Vector.ZAxis(), Vector.YAxis(), Point.ByCoordinates(0, 0), Point.ByCoordinates(2, 1), 4, 2, NoSymmetry, true);
            Assert.Equal((15, 8), (plane.VerticesCount, plane.FacesCount));
            Assert.False(plane.IsInBoxMode);
            Assert.Contains(plane.Vertices, v => Distance(At(v), -1, 2, 1) < 1e-9);

            // With 8 sides and 3 rows the tube has 8·4 = 32 vertices and 24 faces. Its two open
            // rims of 8 edges each give 16 border edges. In box mode every vertex lies on radius
            // 2.
            var cylinder = TSplineSurface.ByCylinderPointsRadius(Point.ByCoordinates(0, 0, 0), Point.ByCoordinates(0, 0, 3), 2, 8, 3, NoSymmetry, false);
            Assert.Equal((32, 24, 16), (cylinder.VerticesCount, cylinder.FacesCount, cylinder.BorderEdges.Length));
            Assert.All(cylinder.Vertices, v => Assert.Equal(2, Math.Sqrt(Math.Pow(At(v).X, 2) + Math.Pow(At(v).Y, 2)), 9));

            // A top radius of 0 closes the cone to one apex. That gives 6·2 rings plus the apex,
            // 13 vertices, and the apex is the single star point of valence 6.
            var cone = TSplineSurface.ByConePointsRadii(Point.ByCoordinates(0, 0, 0), Point.ByCoordinates(0, 0, 2), 1, 0, 6, 2, NoSymmetry, false);
            Assert.Equal((13, 12), (cone.VerticesCount, cone.FacesCount));
            Assert.Single(cone.StarPointVertices, v => v.Valence == 6);

            // The four points lie on the sphere with centre (1,0,0) and radius 2. Eight sides and
            // four rows give 8·3 + 2 poles = 26 vertices and 32 faces.
            var sphere = TSplineSurface.BySphereFourPoints(new[] { Point.ByCoordinates(3, 0, 0), Point.ByCoordinates(-1, 0, 0), Point.ByCoordinates(1, 2, 0), Point.ByCoordinates(1, 0, 2) }, 8, 4, NoSymmetry, false);
            Assert.Equal((26, 32), (sphere.VerticesCount, sphere.FacesCount));
            Assert.All(sphere.Vertices, v => Assert.Equal(2, Distance(At(v), 1, 0, 0), 9));

            var torus = TSplineSurface.ByTorusCenterRadii(Point.ByCoordinates(0, 0, 0), 1, 3, 6, 12, NoSymmetry, false);
            // With 6 × 12 spans there are 72 vertices and 72 faces. The closed torus keeps V − E +
            // F = 0, so it has 144 edges.
            Assert.Equal((72, 72, 144), (torus.VerticesCount, torus.FacesCount, torus.EdgesCount));

            var ball = TSplineSurface.ByQuadballCenterRadius(Point.ByCoordinates(0, 0, 5), 2, 2, NoSymmetry, false);
            // Two spans give the same counts as the 2 × 2 × 2 box, but every vertex is pushed onto
            // radius 2 about the centre.
            Assert.Equal((26, 24), (ball.VerticesCount, ball.FacesCount));
            Assert.All(ball.Vertices, v => Assert.Equal(2, Distance(At(v), 0, 0, 5), 9));

            // These overloads are placed by a coordinate system whose origin is at z = 1, so their
            // results are checked against that origin.
            var cs = CoordinateSystem.ByOrigin(0, 0, 1);
            Assert.Equal(52, TSplineSurface.ByBoxLengths(2, 3, 4, 2, 3, 4, NoSymmetry, false).FacesCount);
            // The box is centred on the system's origin: a height of 4 around z = 1 gives a lowest
            // z of −1.
            Assert.Equal(-1, TSplineSurface.ByBoxLengths(cs, 2, 3, 4, 2, 3, 4, NoSymmetry, false).Vertices.Min(v => At(v).Z), 9);
            var upright = TSplineSurface.ByPlaneOriginXAxisYAxis(Point.ByCoordinates(0, 0, 1), Vector.YAxis(), Vector.ZAxis(), Point.ByCoordinates(0, 0), Point.ByCoordinates(2, 1), 2, 1, NoSymmetry, false);
            // The plane runs 2 along world Y and 1 along world Z from (0,0,1). That maps corner
            // (2,1) to (0,2,2).
            VertexAt(upright, 0, 2, 2);
            var level = TSplineSurface.ByPlaneThreePoints(Point.ByCoordinates(0, 0, 3), Point.ByCoordinates(1, 0, 3), Point.ByCoordinates(0, 1, 3), Point.ByCoordinates(0, 0), Point.ByCoordinates(1, 1), 2, 3, NoSymmetry, false);
            // Spans 2 × 3 give 3·4 = 12 vertices, and all of them lie in the plane z = 3 set by
            // the three points.
            Assert.Equal(12, level.VerticesCount);
            Assert.All(level.Vertices, v => Assert.Equal(3, At(v).Z, 9));
            var apex = TSplineSurface.ByConePointsRadius(Point.ByCoordinates(0, 0, 0), Point.ByCoordinates(0, 0, 2), 1, 6, 2, NoSymmetry, false);
            Assert.Equal((13, 12), (apex.VerticesCount, apex.FacesCount));
            // A height of 2 from the origin at z = 1 puts the apex at z = 3.
            Assert.Equal(3, TSplineSurface.ByConeCoordinateSystemHeightRadius(cs, 2, 1, 6, 2, NoSymmetry, false).Vertices.Max(v => At(v).Z), 9);
            var frustum = TSplineSurface.ByConeCoordinateSystemHeightRadii(cs, 2, 1, 0.5, 6, 2, NoSymmetry, false);
            // A top radius of 0.5 leaves a third ring of 6 instead of an apex, so 6·3 = 18
            // vertices. One of them is (0.5, 0, 3).
            Assert.Equal(18, frustum.VerticesCount);
            VertexAt(frustum, 0.5, 0, 3);
            // Six points of the same radius-2 sphere about (1,0,0). The best fit must land on that
            // sphere.
            var fitted = TSplineSurface.BySphereBestFit(new[] { Point.ByCoordinates(3, 0, 0), Point.ByCoordinates(-1, 0, 0), Point.ByCoordinates(1, 2, 0), Point.ByCoordinates(1, 0, 2), Point.ByCoordinates(1, -2, 0), Point.ByCoordinates(1, 0, -2) }, 8, 4, NoSymmetry, false);
            Assert.All(fitted.Vertices, v => Assert.Equal(2, Distance(At(v), 1, 0, 0), 9));
            var ring = TSplineSurface.ByTorusCoordinateSystemRadii(cs, 1, 3, 6, 12, NoSymmetry, false);
            // The highest and lowest z add up to 2, which shows the torus is centred on z = 1.
            Assert.Equal(2, ring.Vertices.Max(v => At(v).Z) + ring.Vertices.Min(v => At(v).Z), 9);
            Assert.All(TSplineSurface.ByQuadballCoordinateSystemRadius(cs, 2, 2, NoSymmetry, false).Vertices, v => Assert.Equal(2, Distance(At(v), 0, 0, 1), 9));

            // Combining copies the faces of both cages, so the face counts add up.
            var joined = TSplineSurface.ByCombinedTSplineSurfaces(new[] { box, cone });
            Assert.Equal(box.FacesCount + cone.FacesCount, joined.FacesCount);
        }

        /// <summary>
        /// Checks that the symmetry and reflection objects hold their settings, and that initial
        /// symmetry repeats edits.
        /// </summary>
        [Fact]
        public void SymmetryAndReflectionsKeepTheirSettings()
        {
            var radial = TSplineInitialSymmetry.ByRadial(2);
            Assert.True(radial.IsRadial);
            Assert.Equal(2, radial.RadialSymmetryFaces);
            var axial = TSplineInitialSymmetry.ByAxial(true, false, true);
            // ByAxial(true, false, true) turns on X and Z and leaves the result non-radial.
            Assert.Equal((false, true, false, true), (axial.IsRadial, axial.XAxis, axial.YAxis, axial.ZAxis));

            var mirror = TSplineReflection.ByAxial(Autodesk.DesignScript.Geometry.Plane.YZ());
            Assert.False(mirror.IsRadial);
            // The mirror axis reads as the YZ plane's normal, +X.
            AssertVector(1, 0, 0, mirror.Axis);
            var turns = TSplineReflection.ByRadial(Autodesk.DesignScript.Geometry.Plane.XY(), 6, 0);
            // Six segments split a full turn, so SegmentAngle is 360 / 6 = 60.
            Assert.Equal((true, 6, 60.0), (turns.IsRadial, turns.SegmentsCount, turns.SegmentAngle));

            // Moving a vertex of a surface with initial symmetry moves its mirror image too.
            var plane = Plane(4, 2, TSplineInitialSymmetry.ByAxial(true, false, false));
            // With 4 spans over x from 0 to 2, the vertices sit at x = 0, 0.5, 1, 1.5 and 2. The X
            // symmetry mirrors about x = 1, so lifting (0.5, 1, 0) also lifts (1.5, 1, 0).
            var moved = plane.MoveVertices(new[] { VertexAt(plane, 0.5, 1, 0) }, Vector.ByCoordinates(0, 0, 1));
            VertexAt(moved, 1.5, 1, 1);
            VertexAt(moved, 0.5, 1, 1);

            // Radial symmetry about a cylinder's axis repeats the move on every segment.
            var cylinder = TSplineSurface.ByCylinderRadiusHeight(CoordinateSystem.ByOrigin(0, 0, 0), 1, 2, 8, 2, TSplineInitialSymmetry.ByRadial(2), false);
            var grown = cylinder.MoveVertices(new[] { VertexAt(cylinder, 1, 0, 1) }, Vector.ByCoordinates(1, 0, 0));
            // Unmoved vertices are at most √2 ≈ 1.41 from (0,0,1), so only vertices pushed out to
            // radius 2 pass 1.5. Exactly 4 of them do.
            Assert.Equal(4, grown.Vertices.Count(v => Distance(At(v), 0, 0, 1) > 1.5));
        }

        /// <summary>
        /// Invalid input fails with ArgumentException rather than a malformed cage.
        /// </summary>
        [Fact]
        public void ConstructorsRefuseBadSizesAndSymmetry()
        {
            // Refused here: a negative radius, zero spans, radial symmetry on a box, and a radial
            // symmetry of 0.
            Assert.Throws<ArgumentException>(() => TSplineSurface.BySphereCenterPointRadius(Point.ByCoordinates(0, 0, 0), -1, 8, 4, NoSymmetry, false));
            Assert.Throws<ArgumentException>(() => Box(0));
            Assert.Throws<ArgumentException>(() => TSplineSurface.ByBoxLengths(1, 1, 1, 2, 2, 2, TSplineInitialSymmetry.ByRadial(1), false));
            Assert.Throws<ArgumentException>(() => TSplineInitialSymmetry.ByRadial(0));
        }
    }

    /// <summary>
    /// Checks that topology queries sort vertices, edges and faces, and how subdivision adds
    /// T-points.
    /// </summary>
    public class TSplineTopologyTests : TSplineTest
    {
        [Fact]
        public void TopologySortsTheCageIntoItsKinds()
        {
            var box = Box();
            // Twenty-six vertices are 8 corners plus 18 others. The 8 corners are star points of
            // valence 3, and the closed box has no border edges.
            Assert.Equal((26, 48, 24), (box.VerticesCount, box.EdgesCount, box.FacesCount));
            Assert.Equal(8, box.StarPointVertices.Length);
            Assert.All(box.StarPointVertices, v => Assert.Equal(3, v.Valence));
            Assert.Equal(18, box.RegularVertices.Length);
            Assert.Empty(box.BorderEdges);
            Assert.True(box.IsWaterTight && box.IsExtractable && box.IsStandard);
            // ToString reports the three counts in this fixed format.
            Assert.Equal("TSplineSurface(VerticesCount = 26, EdgesCount = 48, FacesCount = 24)", box.ToString());

            var plane = Plane();
            var vertices = plane.DecomposedVertices();
            // The 3 × 3 grid has 8 vertices on its rim and only the centre inside.
            Assert.Equal((9, 8, 1), (vertices["all"].Length, vertices["border"].Length, vertices["inner"].Length));
            var edges = plane.DecomposedEdges();
            // The 8 rim edges are border edges and the 4 edges meeting the centre are inner. None
            // is non-manifold.
            Assert.Equal((12, 8, 4, 0), (edges["all"].Length, edges["border"].Length, edges["inner"].Length, edges["nonManifold"].Length));
            var faces = plane.DecomposedFaces();
            // Every one of the 4 faces touches the rim, so all are border faces and none is inner.
            Assert.Equal((4, 4, 0), (faces["regular"].Length, faces["border"].Length, faces["inner"].Length));
            Assert.False(plane.IsClosed);

            var centre = VertexAt(plane, 1, 1, 0);
            var info = centre.Info();
            // Info returns a dictionary of boxed values, hence the casts. Valence is read back
            // under each key.
            Assert.Equal((4, 4, false, true), ((int)info["valence"], (int)info["functionalValence"], (bool)info["isStarPoint"], (bool)info["isManifold"]));
            Assert.Equal(4, centre.AdjacentEdges.Length);
            AssertVector(0, 0, 1, centre.UVNFrame.Normal);
            // VertexByIndex must return the same vertex the index came from.
            Assert.Equal(centre.Index, plane.VertexByIndex(centre.Index).Index);

            var face = plane.FaceByIndex(0);
            Assert.Equal((4, 4), (face.Valence, face.Sides));
            // Face 0 is the corner face whose centre is (0.5, 0.5, 0).
            AssertPoint(0.5, 0.5, 0, face.UVNFrame.Position);
            Assert.Equal("TSplineFace(Index = 0, Valence = 4, Sides = 4)", face.ToString());

            var edge = plane.BorderEdges[0];
            Assert.Single(edge.AdjacentFaces);
            Assert.True((bool)edge.Info()["isBorder"]);
            // Two spans over 2 units make each border edge 1 long.
            Assert.Equal(1, Distance(At(edge.StartVertex), At(edge.EndVertex).X, At(edge.EndVertex).Y, At(edge.EndVertex).Z), 9);

            // A face split in four leaves a T-point on each side of its neighbours.
            var split = plane.SubdivideFaces(new[] { face });
            // Splitting the corner face puts new vertices on its two inner sides. Each lies in the
            // middle of a side of a neighbour face, which makes 2 T-points.
            Assert.Equal(2, split.TPointVertices.Length);
            Assert.All(split.TPointVertices, v => Assert.Equal(4, v.FunctionalValence));
            // Each neighbour now has 5 vertices but still 4 sides. Such a surface is not standard
            // until Standardize runs.
            Assert.Contains(split.Faces, f => f.Valence == 5 && f.Sides == 4);
            Assert.False(split.IsStandard);
            Assert.True(split.Standardize().IsStandard);

            // Indices past the end, such as 9 of 9 vertices or 4 of 4 faces, and negative indices
            // are refused.
            Assert.Throws<ArgumentException>(() => plane.VertexByIndex(9));
            Assert.Throws<ArgumentException>(() => plane.EdgeByIndex(-1));
            Assert.Throws<ArgumentException>(() => plane.FaceByIndex(4));
        }

        /// <summary>
        /// Checks that in smooth mode a vertex's frame lies on the limit surface, not at its
        /// control point.
        /// </summary>
        [Fact]
        public void SmoothModeFramesSitOnTheLimitSurface()
        {
            var box = Box(smooth: true);
            // The corner star point nearest the origin is the one checked.
            var corner = box.StarPointVertices.OrderBy(v => Distance(At(v), 0, 0, 0)).First();
            var p = corner.UVNFrame.Position;
            Assert.Equal(p.X, p.Y, 9);
            Assert.Equal(p.X, p.Z, 9);
            // The limit point of the corner lies on the cube's diagonal, strictly inside the cage,
            // with its normal pointing out along (−1, −1, −1)/√3.
            Assert.InRange(p.X, 0.1, 0.9);
            AssertVector(-1 / Math.Sqrt(3), -1 / Math.Sqrt(3), -1 / Math.Sqrt(3), corner.UVNFrame.Normal, 1e-9);
        }
    }

    /// <summary>
    /// Checks TSS and TSM file and text round trips.
    /// </summary>
    public class TSplineFileTests : TSplineTest
    {
        /// <summary>
        /// Compares cages by counts and by the set of vertex positions. VertexAt needs exactly one
        /// match for each expected vertex, so the vertex order does not matter.
        /// </summary>
        private static void AssertSameCage(TSplineSurface expected, TSplineSurface actual)
        {
            Assert.Equal((expected.VerticesCount, expected.EdgesCount, expected.FacesCount), (actual.VerticesCount, actual.EdgesCount, actual.FacesCount));
            Assert.All(expected.Vertices, v => VertexAt(actual, At(v).X, At(v).Y, At(v).Z));
        }

        [Fact]
        public void WhatIsWrittenReadsBackToTheSameCage()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            // Relative names passed to export and import resolve in this module path's folder.
            // That is why "two" is written to folder/two.tss.
            GeometrySettings.RootModulePath = Path.Combine(folder, "module.dll");
            try
            {
                var box = Box(1, 2, 3);
                var plane = Plane(3, 1);
                // Creasing two border edges makes the second cage differ from a plain plane. The
                // TSM text comparison then shows the crease survives the TSS file.
                var creased = plane.CreaseEdges(plane.BorderEdges.Take(2));
                var written = TSplineSurface.ExportToTSS(new[] { box, creased }, "two");
                Assert.Equal(Path.Combine(folder, "two.tss"), written);
                var read = TSplineSurface.ImportFromTSS("two.tss");
                Assert.Equal(2, read.Length);
                AssertSameCage(box, read[0]);
                AssertSameCage(creased, read[1]);
                Assert.Equal(TSplineSurface.SerializeAsTSM(creased), TSplineSurface.SerializeAsTSM(read[1]));
                // A FileInfo with true is expected to import every cage out of box mode.
                Assert.All(TSplineSurface.ImportFromTSS(new FileInfo(Path.Combine(folder, "two.tss")), true), s => Assert.False(s.IsInBoxMode));

                TSplineSurface.ExportToTSM(box, "box.tsm");
                AssertSameCage(box, TSplineSurface.ImportFromTSM("box.tsm").Single());
                AssertSameCage(box, TSplineSurface.ImportFromTSM(new FileInfo(Path.Combine(folder, "box.tsm"))).Single());

                var text = TSplineSurface.SerializeAsTSM(box);
                // Serialised text begins with "TSM 1". Text that does not parse, such as "not a
                // cage", is refused below.
                Assert.StartsWith("TSM 1", text);
                AssertSameCage(box, TSplineSurface.DeserializeFromTSM(text).Single());
                Assert.Throws<ArgumentException>(() => TSplineSurface.DeserializeFromTSM("not a cage"));
            }
            finally
            {
                // Clearing the path first keeps later tests from resolving names into the folder
                // that is deleted next.
                GeometrySettings.RootModulePath = null;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void MissingFilesAndEmptyListsAreRefused()
        {
            // Paths to files that do not exist are refused with ArgumentException. Exporting an
            // empty list throws too, but the type of the exception is not pinned.
            Assert.Throws<ArgumentException>(() => TSplineSurface.ImportFromTSS(Path.Combine(Path.GetTempPath(), "no-such-file.tss")));
            Assert.Throws<ArgumentException>(() => TSplineSurface.ImportFromTSM(Path.Combine(Path.GetTempPath(), "no-such-file.tsm")));
            Assert.ThrowsAny<Exception>(() => TSplineSurface.ExportToTSS(new TSplineSurface[0], Path.GetTempFileName()));
        }
    }

    /// <summary>
    /// Checks cage edits: creases, welds, deletions, extrusions, bridges, and checks on ownership.
    /// </summary>
    public class TSplineEditTests : TSplineTest
    {
        [Fact]
        public void CreasesHoldTheSmoothSurfaceToTheCage()
        {
            var box = Box(smooth: true);
            var corner = box.StarPointVertices.OrderBy(v => Distance(At(v), 0, 0, 0)).First();
            // Creasing a corner of the smooth box pulls its limit point onto the cage corner at
            // the origin. Vertex indices are kept across the edit, so the same index finds the
            // vertex again.
            var creased = box.CreaseVertices(new[] { corner });
            AssertPoint(0, 0, 0, creased.VertexByIndex(corner.Index).UVNFrame.Position);
            var uncreased = creased.UncreaseVertices(new[] { creased.VertexByIndex(corner.Index) });
            // Uncreasing lets the limit point move back inside, more than 0.1 from the corner.
            Assert.True(Distance(uncreased.VertexByIndex(corner.Index).UVNFrame.Position, 0, 0, 0) > 0.1);

            // A creased inner edge holds the smooth surface up to the lifted cage along it.
            var plane = TSplineSurface.ByPlaneOriginNormal(Point.ByCoordinates(0, 0, 0), Vector.ZAxis(), Point.ByCoordinates(0, 0), Point.ByCoordinates(2, 2), 2, 2, NoSymmetry, true);
            var lifted = plane.MoveVertices(new[] { VertexAt(plane, 1, 1, 0) }, Vector.ByCoordinates(0, 0, 1));
            // Every inner edge of the 2 × 2 plane meets the lifted centre, so any of them will do.
            var inner = lifted.InnerEdges[0];
            double before = inner.UVNFrame.Position.Z;
            var sharp = lifted.CreaseEdges(new[] { inner });
            double after = sharp.EdgeByIndex(inner.Index).UVNFrame.Position.Z;
            // The crease lifts the edge's limit point by more than 0.05, and uncreasing gives back
            // the height it had before.
            Assert.True(after > before + 0.05);
            Assert.Equal(before, sharp.UncreaseEdges(new[] { sharp.EdgeByIndex(inner.Index) }).EdgeByIndex(inner.Index).UVNFrame.Position.Z, 9);
        }

        [Fact]
        public void WeldsJoinVerticesAndUnweldsPartThem()
        {
            var plane = Plane();
            var centre = VertexAt(plane, 1, 1, 0);
            // Unwelding gives each of the 4 faces its own copy of the centre. That makes 9 − 1 + 4
            // = 12 vertices, 4 of them at (1,1,0).
            var apart = plane.UnweldVertices(new[] { centre });
            Assert.Equal(12, apart.VerticesCount);
            Assert.Equal(4, apart.Vertices.Count(v => Distance(At(v), 1, 1, 0) < 1e-9));
            // WeldCoincidentVertices joins the 4 copies back into 1.
            Assert.Equal(9, apart.WeldCoincidentVertices().VerticesCount);

            var welded = plane.WeldVertices(new[] { VertexAt(plane, 0, 0, 0), VertexAt(plane, 1, 0, 0) }, Point.ByCoordinates(0, 0, 1), false);
            // The two corners become one vertex at (0,0,1), so 8 vertices remain. The face that
            // held both corners is the one n-gon.
            Assert.Equal((8, 4, 1), (welded.VerticesCount, welded.FacesCount, welded.NGonFaces.Length));
            VertexAt(welded, 0, 0, 1);
            var pairs = plane.WeldVertices(new[] { VertexAt(plane, 0, 0, 0) }, new[] { VertexAt(plane, 0, 1, 0) });
            // Welding pairs without a target point meets halfway, at (0, 0.5, 0).
            VertexAt(pairs, 0, 0.5, 0);

            // Cutting a row of edges from border to border parts the plane in two.
            var row = plane.InnerEdges.Where(e => At(e.StartVertex).Y == 1 && At(e.EndVertex).Y == 1);
            var cut = plane.UnweldEdges(row);
            // The two edges along y = 1 run from border to border. Their 3 vertices double to give
            // 12, and each edge becomes two border edges: 8 + 4 = 12.
            Assert.Equal((12, 12), (cut.VerticesCount, cut.BorderEdges.Length));
            var big = Plane(4, 4);
            // On the 4 × 4 plane an inner edge whose faces have no border edge cannot be unwelded
            // alone. That call throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => big.UnweldEdges(new[] { big.InnerEdges.First(e => e.AdjacentFaces.All(f => f.Edges.All(x => !x.IsBorder))) }));
        }

        [Fact]
        public void DeletedFacesOpenABorderThatFillHoleCloses()
        {
            var box = Box();
            var open = box.DeleteFaces(new[] { box.FaceByIndex(0) });
            // Removing one face of the 2 × 2 × 2 box leaves its 4 edges as a border.
            Assert.Equal(4, open.BorderEdges.Length);
            Assert.False(open.IsClosed);
            // One border edge is enough to find and fill the whole hole, which restores all 24
            // faces.
            var closed = open.FillHole(new[] { open.BorderEdges[0] });
            Assert.True(closed.IsClosed && closed.IsWaterTight);
            Assert.Equal(24, closed.FacesCount);
            // This overload fills with more faces: 23 + 4 = 27. An edge of the closed box is not
            // on any hole, so it is refused.
            Assert.Equal(27, open.FillHole(open.BorderEdges, 1, false).FacesCount);
            Assert.Throws<ArgumentException>(() => box.FillHole(new[] { box.EdgeByIndex(0) }));

            var plane = Plane();
            var merged = plane.DeleteEdges(new[] { plane.InnerEdges[0] });
            Assert.Equal(3, merged.FacesCount);
            // Removing an inner edge merges two faces into one with 6 vertices but 4 sides, which
            // leaves 3 faces.
            Assert.Contains(merged.Faces, f => f.Valence == 6 && f.Sides == 4);
            var hollow = plane.DeleteVertices(new[] { VertexAt(plane, 1, 1, 0) });
            // Deleting the centre removes all 4 faces around it and leaves one face bounded by the
            // 8 rim vertices.
            Assert.Equal((1, 8), (hollow.FacesCount, hollow.VerticesCount));
            var corner = plane.DeleteFaces(plane.Faces.Skip(1));
            Assert.Equal(4, corner.VerticesCount);
            // Keeping one face leaves 4 vertices. CompressIndexes renumbers them 0 to 3.
            Assert.Equal(3, corner.CompressIndexes().Vertices.Max(v => v.Index));
        }

        [Fact]
        public void ExtrusionsAddWallsOfFaces()
        {
            var box = Box();
            var face = box.FaceByIndex(0);
            var raised = box.ExtrudeFaces(new[] { face }, Vector.ByCoordinates(0, 0, 0), 1);
            // Extruding one face with a zero vector and 1 span adds a ring of 4 side faces. The
            // cage stays closed.
            Assert.Equal(box.FacesCount + 4, raised.FacesCount);
            Assert.True(raised.IsWaterTight);
            var twice = box.ExtrudeFaces(new[] { face }, Vector.ByCoordinates(0, 0, -2), 2);
            Assert.Equal(box.FacesCount + 8, twice.FacesCount);
            // Two spans add two rings, 8 faces. A vertex at z = −2 shows the full move was
            // applied.
            Assert.Contains(twice.Vertices, v => Math.Abs(At(v).Z + 2) < 1e-9);

            var plane = Plane();
            // This is the border edge from (0,0) to (1,0).
            var edge = plane.BorderEdges.First(e => At(e.StartVertex).Y == 0 && At(e.EndVertex).Y == 0);
            var wall = plane.ExtrudeEdges(new[] { edge }, Vector.ByCoordinates(0, 0, 0), 2);
            // Two spans add 2 faces and 2 rows of 2 vertices, giving 6 faces and 13 vertices. A
            // vertex at y = −1 shows the zero vector extrudes the edge outside the square.
            Assert.Equal((6, 13), (wall.FacesCount, wall.VerticesCount));
            Assert.Contains(wall.Vertices, v => Math.Abs(At(v).Y + 1) < 1e-9);
        }

        [Fact]
        public void BridgesJoinGroupsWithRowsOfFaces()
        {
            var box = Box(1, 1, 3);
            // In Box(1,1,3) the single top and bottom faces have centres at z = 2 and z = 0.
            var top = box.Faces.Single(f => f.UVNFrame.Position.Z == 2);
            var bottom = box.Faces.Single(f => f.UVNFrame.Position.Z == 0);
            var ring = box.BridgeFacesToFaces(new[] { top }, new[] { bottom }, null, null, null, false, false, null, null, null);
            // Bridging removes both faces and joins them with a 4-face tunnel, and the cage stays
            // closed.
            Assert.Equal(box.FacesCount - 2 + 4, ring.FacesCount);
            Assert.True(ring.IsWaterTight);

            var square = Plane(1, 1);
            // Two unit squares 3 apart, combined into one surface with 2 faces.
            var two = TSplineSurface.ByCombinedTSplineSurfaces(new[] { square, square.MoveVertices(square.Vertices, Vector.ByCoordinates(0, 0, 3)) });
            var lower = two.BorderEdges.Where(e => At(e.StartVertex).Z == 0 && At(e.StartVertex).Y == 0 && At(e.EndVertex).Y == 0);
            var upper = two.BorderEdges.Where(e => At(e.StartVertex).Z == 3 && At(e.StartVertex).Y == 0 && At(e.EndVertex).Y == 0);
            // The segment count of 3 adds 3 faces between the y = 0 edges, so 2 + 3 = 5. The first
            // new row sits at z = 3 / 3 = 1.
            var bridged = two.BridgeEdgesToEdges(lower, upper, null, null, new[] { 3 }, false, false, null, null, null);
            Assert.Equal(5, bridged.FacesCount);
            Assert.Contains(bridged.Vertices, v => Distance(At(v), 0, 0, 1) < 1e-9);
            var lowerFace = two.Faces.Single(f => f.UVNFrame.Position.Z == 0);
            var upperFace = two.Faces.Single(f => f.UVNFrame.Position.Z == 3);
            var up = two.BridgeFacesToEdges(new[] { lowerFace }, two.BorderEdges.Where(e => At(e.StartVertex).Z == 3), null, null, null, false, false, null, null, null);
            var down = two.BridgeEdgesToFaces(two.BorderEdges.Where(e => At(e.StartVertex).Z == 0), new[] { upperFace }, null, null, null, false, false, null, null, null);
            // Bridging a face to the other square's 4 border edges, or 4 border edges to the other
            // face, gives 5 faces each. Each result keeps a ring of 4 border edges, at z = 0 or z
            // = 3.
            Assert.Equal((5, 4, 0.0), (up.FacesCount, up.BorderEdges.Length, up.BorderVertices.Min(v => At(v).Z)));
            Assert.Equal((5, 4, 3.0), (down.FacesCount, down.BorderEdges.Length, down.BorderVertices.Min(v => At(v).Z)));
            var merged = two.MergeEdges(lower, upper, true);
            // Merging the two front edges makes their 2 pairs of end vertices into 2 vertices, 8 −
            // 2 = 6.
            Assert.Equal(6, merged.VerticesCount);
            // One edge against four is refused as a mismatched bridge.
            Assert.Throws<ArgumentException>(() => two.BridgeEdgesToEdges(lower, two.BorderEdges.Where(e => At(e.StartVertex).Z == 3), null, null, null, false, false, null, null, null));
        }

        [Fact]
        public void EditsRefusePartsOfAnotherSurface()
        {
            // Both boxes look alike, but parts of b are refused by a. An empty edge list is
            // refused as well.
            var a = Box();
            var b = Box();
            Assert.Throws<ArgumentException>(() => a.MoveVertices(new[] { b.VertexByIndex(0) }, Vector.ByCoordinates(1, 0, 0)));
            Assert.Throws<ArgumentException>(() => a.DeleteFaces(new[] { b.FaceByIndex(0) }));
            Assert.Throws<ArgumentException>(() => a.CreaseEdges(new TSplineEdge[0]));
        }
    }

    /// <summary>
    /// Checks conversions to mesh and BRep, fitting edits and face edits.
    /// </summary>
    public class TSplineConversionTests : TSplineTest
    {
        [Fact]
        public void MeshesAndBRepsFollowTheMode()
        {
            var box = Box();
            var mesh = box.ToMesh();
            // The box-mode mesh is the 2-unit cube itself: volume 8, area 24.
            Assert.Equal(8, mesh.Volume, 6);
            Assert.Equal(24, mesh.Area, 6);
            var round = box.EnableSmoothMode(true);
            Assert.False(round.IsInBoxMode);
            // Smoothing shrinks the shape. Its volume is expected above the inscribed sphere's
            // 4π/3 ≈ 4.19 and below 7.5.
            Assert.InRange(round.ToMesh().Volume, 4 * Math.PI / 3, 7.5);
            // A smooth sphere's cage is fitted so that its surface passes through the sphere's points.
            var sphere = TSplineSurface.BySphereCenterPointRadius(Point.ByCoordinates(0, 0, 0), 1, 8, 4, NoSymmetry, true);
            Assert.Equal(4 * Math.PI / 3, sphere.ToMesh().Volume, 0.1);

            // One solid with a BRep face per cage face. With false it becomes a single face.
            var solid = (Solid)box.ToBRep().Single();
            Assert.Equal(8, solid.Volume, 6);
            Assert.Equal(24, solid.Faces.Length);
            Assert.Single(((Solid)box.ToBRep(false).Single()).Faces);
            Assert.Equal(4, ((Surface)Plane().ToBRep().Single()).Area, 3);

            var shell = Plane().Thicken(0.5, false);
            Assert.True(shell.IsWaterTight);
            // Thickening the 2 × 2 plane by 0.5 gives 4 top, 4 bottom and 8 side faces, 16 in all.
            // Its volume is 4 · 0.5 = 2.
            Assert.Equal(16, shell.FacesCount);
            Assert.Equal(2, shell.ToMesh().Volume, 6);
            // The vector overload thickens 1 unit down, giving volume 4.
            Assert.Equal(4, Plane().Thicken(Vector.ByCoordinates(0, 0, -1)).ToMesh().Volume, 6);

            var mirrored = Plane().AddReflections(new[] { TSplineReflection.ByAxial(Autodesk.DesignScript.Geometry.Plane.YZ()) });
            Assert.Single(mirrored.Reflections);
            // Mirroring the square from x = 0–2 across the YZ plane adds x = −2–0, which doubles
            // the mesh area from 4 to 8.
            Assert.Equal(8, mirrored.ToMesh().Area, 6);
            Assert.Equal(4, mirrored.RemoveReflections().ToMesh().Area, 6);
        }

        [Fact]
        public void FittingEditsMoveTheCage()
        {
            var plane = TSplineSurface.ByPlaneOriginNormal(Point.ByCoordinates(0, 0, 0), Vector.ZAxis(), Point.ByCoordinates(0, 0), Point.ByCoordinates(4, 4), 4, 4, NoSymmetry, true);
            var centre = plane.Vertices.Single(v => Distance(At(v), 2, 2, 0) < 1e-9);
            // The 4 × 4 smooth plane has a centre vertex at (2,2,0). With true, the move places
            // the limit point, not the control point, at z = 1.
            var lifted = plane.MoveVertices(new[] { centre }, Vector.ByCoordinates(0, 0, 1), true);
            Assert.Equal(1, lifted.VertexByIndex(centre.Index).UVNFrame.Position.Z, 6);
            var raised = plane.MoveVertices(new[] { centre }, Vector.ByCoordinates(0, 0, 1));
            // A plain move lifts the control point. Interpolate then brings the limit point to
            // about z = 1, to 3 decimals.
            Assert.Equal(1, raised.Interpolate().VertexByIndex(centre.Index).UVNFrame.Position.Z, 3);
            double onSurface = raised.VertexByIndex(centre.Index).UVNFrame.Position.Z;
            // Interpolate(true) then box mode moves the control point to where the limit surface
            // was.
            Assert.Equal(onSurface, At(raised.Interpolate(true).EnableSmoothMode(false).VertexByIndex(centre.Index)).Z, 9);

            var square = Plane();
            var pulled = square.PullVertices(new[] { VertexAt(square, 0, 0, 0) }, new[] { Autodesk.DesignScript.Geometry.Plane.ByOriginNormal(Point.ByCoordinates(0, 0, 1), Vector.ZAxis()) }, false);
            // Only the pulled corner reaches the plane z = 1.
            Assert.Single(pulled.Vertices, v => At(v).Z == 1);
            var flat = raised.EnableSmoothMode(false);
            var level = flat.FlattenVertices(flat.Vertices, Autodesk.DesignScript.Geometry.Plane.XY());
            // Flattening all 25 vertices onto a plane parallel to XY puts them at their mean
            // height: one lifted by 1 gives 1 / 25 = 0.04.
            Assert.All(level.Vertices, v => Assert.Equal(1.0 / 25, At(v).Z, 9));
            // Picks the centre and its 4 neighbours: |x − 2| + |y − 2| ≤ 1.
            bool Star(TSplineVertex v) => Math.Abs(At(v).X - 2) + Math.Abs(At(v).Y - 2) <= 1;
            // Flattening only those 5 without a plane leaves them at z = 0.
            Assert.All(flat.FlattenVertices(flat.Vertices.Where(Star)).Vertices.Where(Star), v => Assert.Equal(0, At(v).Z, 9));

            var skew = square.MoveVertices(new[] { VertexAt(square, 1, 1, 0) }, Vector.ByCoordinates(0.3, 0, 0));
            // MakeUniform puts the centre back at (1,1,0) after it was pushed 0.3 along X.
            VertexAt(skew.MakeUniform(), 1, 1, 0);
            var slid = square.SlideEdges(square.InnerEdges.Where(e => At(e.StartVertex).X == 1 && At(e.EndVertex).X == 1), 0.5);
            // The 3 vertices on x = 1 end up 0.5 away from that line.
            Assert.Equal(3, slid.Vertices.Count(v => Math.Abs(At(v).X - 1) == 0.5));
        }

        [Fact]
        public void FaceEditsKeepTheCageWhole()
        {
            var cube = Box(1, 1, 1);
            var bevelled = cube.BevelEdges(new[] { cube.EdgeByIndex(0) }, 0.5, 3);
            // Bevelling one edge of the 1 × 1 × 1 cube gives 11 faces, and the cage stays closed.
            Assert.Equal(11, bevelled.FacesCount);
            Assert.True(bevelled.IsWaterTight);
            // The other bevel overload keeps more volume than the first but no more than the 8 of
            // the cube. An offset of 2 is refused.
            Assert.InRange(cube.BevelEdges(new[] { cube.EdgeByIndex(0) }, 0.5, 3, false, 1).ToMesh().Volume, bevelled.ToMesh().Volume, 8);
            Assert.Throws<ArgumentException>(() => cube.BevelEdges(new[] { cube.EdgeByIndex(0) }, 2));

            var copy = cube.DuplicateFaces(cube.EdgeByIndex(0).AdjacentFaces);
            // Copying the two faces on edge 0 gives a strip of 2 faces and 6 vertices, joined by 1
            // inner edge.
            Assert.Equal((2, 6, 1), (copy.FacesCount, copy.VerticesCount, copy.InnerEdges.Length));
            var flipped = cube.FlipNormals();
            // Flipped normals turn the mesh's signed volume to −8.
            Assert.Equal(-8, flipped.ToMesh().Volume, 6);
            var repaired = (TSplineSurface)flipped.UnweldVertices(new[] { flipped.VertexByIndex(0) }).Repair();
            Assert.Equal(8, repaired.VerticesCount);
            // Repair is expected to reweld the unwelded vertex and restore an outward volume of
            // +8.
            Assert.Equal(8, repaired.ToMesh().Volume, 9);
        }
    }

    public class TSplineCurveTests : TSplineTest
    {
        /// <summary>
        /// A one-segment curve from the first to the second point, taken from a polyline.
        /// </summary>
        private static Curve Segment(double x0, double y0, double z0, double x1, double y1, double z1) =>
            PolyCurve.ByPoints(new[] { Point.ByCoordinates(x0, y0, z0), Point.ByCoordinates(x1, y1, z1) }).Curves()[0];

        /// <summary>
        /// Checks cages built from curves, lines, pipes and NURBS surfaces.
        /// </summary>
        [Fact]
        public void CurvesAndSurfacesBuildCages()
        {
            var arc = Arc.ByCenterPointRadiusAngle(Point.ByCoordinates(0, 0, 0), 2, 0, 180, Vector.ZAxis());
            var wall = TSplineSurface.ByExtrude(arc, Vector.ZAxis(), 3, 1, 3, 1, 4);
            // A half circle of radius 2, with 4 curve spans and 3 + 1 height spans, gives a 5 × 5
            // grid of vertices from z = −1 to 3, all on radius 2.
            Assert.Equal((25, 16), (wall.VerticesCount, wall.FacesCount));
            Assert.Equal((-1.0, 3.0), (wall.Vertices.Min(v => At(v).Z), wall.Vertices.Max(v => At(v).Z)));
            Assert.All(wall.Vertices, v => Assert.Equal(2, Math.Sqrt(At(v).X * At(v).X + At(v).Y * At(v).Y), 6));
            Assert.Equal(4, TSplineSurface.ByExtrude(arc, Vector.ZAxis()).FacesCount);

            var tube = TSplineSurface.BySweep(Circle.ByCenterPointRadius(Point.ByCoordinates(0, 0, 0), 1), Segment(0, 0, 0, 0, 0, 4), false, 4, 8);
            // Sweeping a unit circle 4 along Z with 4 × 8 spans gives 8·5 = 40 vertices and 32
            // faces. The two open rings of 8 edges give 16 border edges.
            Assert.Equal((40, 32, 16), (tube.VerticesCount, tube.FacesCount, tube.BorderEdges.Length));
            var turned = TSplineSurface.ByRevolve(Segment(1, 0, 0, 1, 0, 2), Point.ByCoordinates(0, 0, 0), Vector.ZAxis(), 0, 360, 8, 2, true, TSplineInitialSymmetry.ByRadial(1), false);
            // Revolving a 2-long segment at x = 1 with 8 × 2 spans gives 8·3 = 24 vertices and 16
            // faces.
            Assert.Equal((24, 16), (turned.VerticesCount, turned.FacesCount));

            var pts = new[] { (0, 0), (1, 0), (2, 0), (2, 1), (1, 1), (0, 1) }.Select(p => Point.ByCoordinates(p.Item1, p.Item2, 0)).ToList();
            // The six outline segments of a 2 × 1 rectangle, the last one closed by the % 6 wrap,
            // plus a divider at x = 1. Together they make 6 vertices, 7 edges and 2 faces.
            var lines = Enumerable.Range(0, 6).Select(i => Segment(pts[i].X, pts[i].Y, 0, pts[(i + 1) % 6].X, pts[(i + 1) % 6].Y, 0)).Append(Segment(1, 0, 0, 1, 1, 0));
            var built = TSplineSurface.BuildFromLines(lines);
            Assert.Equal((6, 7, 2), (built.VerticesCount, built.EdgesCount, built.FacesCount));

            var pipe = TSplineSurface.BuildPipes(new[] { Segment(0, 0, 0, 0, 0, 5) }, 0.5, 0.001, new[] { 6 }, true, true, null, null, null, null, null, null, false);
            Assert.True(pipe.IsWaterTight);
            // Six sides over one span give 6·2 = 12 vertices on radius 0.5. Six side faces plus 2
            // end caps make 8 faces and a closed cage.
            Assert.Equal((12, 8), (pipe.VerticesCount, pipe.FacesCount));
            Assert.All(pipe.Vertices, v => Assert.Equal(0.5, Math.Sqrt(At(v).X * At(v).X + At(v).Y * At(v).Y), 9));

            // A 3 × 3 grid at (i, j, i), so every point has z equal to x.
            var grid = Enumerable.Range(0, 3).Select(i => Enumerable.Range(0, 3).Select(j => Point.ByCoordinates(i, j, i)).ToArray()).ToArray();
            var sheet = TSplineSurface.ByNurbsSurfaceUniform(NurbsSurface.ByPoints(grid, 2, 2), 4, 2, true, true, false);
            Assert.Equal((15, 8), (sheet.VerticesCount, sheet.FacesCount));
            // With 4 × 2 spans there are 15 vertices, and each keeps z = x.
            Assert.All(sheet.Vertices, v => Assert.Equal(At(v).X, At(v).Z, 6));
            Assert.Equal(4, TSplineSurface.ByNurbsSurfaceCurvature(NurbsSurface.ByPoints(grid, 2, 2)).FacesCount);

            var slanted = TSplineSurface.ByPlaneLineAndPoint((Line)Segment(0, 0, 0, 1, 0, 0), Point.ByCoordinates(0, 1, 1), Point.ByCoordinates(0, 0), Point.ByCoordinates(1, 1), 1, 1, NoSymmetry, false);
            // The plane holds the X axis and (0,1,1), so its face normal is (0, −1, 1)/√2.
            AssertVector(0, -1 / Math.Sqrt(2), 1 / Math.Sqrt(2), slanted.FaceByIndex(0).UVNFrame.Normal, 1e-9);
            var fitted = TSplineSurface.ByPlaneBestFitThroughPoints(new[] { Point.ByCoordinates(0, 0, 2), Point.ByCoordinates(1, 0, 2), Point.ByCoordinates(0, 1, 2) }, Point.ByCoordinates(0, 0), Point.ByCoordinates(1, 1), 1, 1, NoSymmetry, false);
            // All three points have z = 2, so the fitted plane does too.
            Assert.All(fitted.Vertices, v => Assert.Equal(2, At(v).Z, 9));
        }

        /// <summary>
        /// Checks edits that follow curves or match edges to curves.
        /// </summary>
        [Fact]
        public void EditsFollowCurves()
        {
            var box = Box();
            var top = box.Faces.Where(f => f.UVNFrame.Position.Z == 2).ToList();
            var arm = box.ExtrudeFacesAlongCurve(top, Arc.ByThreePoints(Point.ByCoordinates(0, 0, 0), Point.ByCoordinates(1, 0, 1), Point.ByCoordinates(2, 0, 0)), 4);
            // The 4 top faces have 8 perimeter edges. Extruding along the arc with 4 spans adds
            // 8·4 = 32 wall faces.
            Assert.Equal(box.FacesCount + 32, arm.FacesCount);
            Assert.True(arm.IsWaterTight);

            var plane = Plane();
            var front = plane.BorderEdges.Where(e => At(e.StartVertex).Y == 0 && At(e.EndVertex).Y == 0).ToList();
            var fin = plane.ExtrudeEdgesAlongCurve(front, Segment(0, 0, 0, 0, 0, 2), 2);
            // The two front edges rise 2 in 2 spans, adding 4 faces and 6 vertices, with one of
            // them at (1,0,2).
            Assert.Equal((8, 15), (fin.FacesCount, fin.VerticesCount));
            VertexAt(fin, 1, 0, 2);

            var bent = plane.CreateMatch(front, new[] { Arc.ByThreePoints(Point.ByCoordinates(0, 0, 0), Point.ByCoordinates(1, -0.5, 0), Point.ByCoordinates(2, 0, 0)) }, 1, true, false, 0, 0.001, false, 0, 1, false);
            // The front row bends to the arc's middle at (1, −0.5, 0). A vertex is also found at
            // (1, 0.75, 0), off the front row.
            VertexAt(bent, 1, -0.5, 0);
            VertexAt(bent, 1, 0.75, 0);

            var solid = (Solid)TSplineSurface.ByBoxCorners(Point.ByCoordinates(0, -1, -1), Point.ByCoordinates(2, 1, 1), 1, 1, 1, NoSymmetry, false).ToBRep().Single();
            // The solid's one edge along X at y = −1, z = −1.
            var edge = solid.Edges.Single(e => e.CurveGeometry.StartPoint.Y == -1 && e.CurveGeometry.EndPoint.Y == -1 && e.CurveGeometry.StartPoint.Z == -1 && e.CurveGeometry.EndPoint.Z == -1);
            var moved = plane.CreateMatch(front, new[] { edge }, 0, true, false, 0, 0.001, false, 0, 1, false);
            Assert.Equal(3, moved.Vertices.Count(v => At(v).Y == -1 && At(v).Z == -1));
            // Three vertices land on that edge, and the corner keeps its index through the match.
            Assert.Equal(VertexAt(plane, 0, 0, 0).Index, VertexAt(moved, 0, -1, -1).Index);
        }
    }
}
