/*
 * Tests that build solids from curves, surfaces and other solids, then check the results by
 * volume, area, centroid, face count and topology, with the expected values worked out by hand
 * from the shapes. The abstract base adds a relative-tolerance assertion and small builders for
 * rectangles, segments, boxes and cylinders on the X axis. Every concrete class derives from it
 * and so also gets the inherited `Tol`, `AssertPoint` and the rest of `KernelTest`. Each fact
 * builds its own geometry, and no state is shared between tests.
 */
using Autodesk.DesignScript.Geometry;

namespace Geometry.Tests
{
    public abstract class SolidTest : KernelTest
    {
        /// <summary>
        /// Accepts `actual` within `expected ± |expected| * relative`. For example, 24 with 1e-9
        /// allows ±2.4e-8. When `expected` is 0 the band shrinks to exactly 0, so zero expectations
        /// use an absolute `Assert.Equal` instead.
        /// </summary>
        protected static void AssertNear(double expected, double actual, double relative = 1e-3)
        {
            Assert.InRange(actual, expected - Math.Abs(expected) * relative, expected + Math.Abs(expected) * relative);
        }

        /// <summary>
        /// Axis-aligned rectangle in the plane at height z, with `width` along X and `length` along
        /// Y. Its corners run counter-clockwise seen from +Z, so extrusions go upward; the box
        /// centroid test confirms this.
        /// </summary>
        protected static Rectangle Rect(double x, double y, double z, double width, double length)
        {
            return Rectangle.ByCornerPoints(Point.ByCoordinates(x, y, z), Point.ByCoordinates(x + width, y, z),
                Point.ByCoordinates(x + width, y + length, z), Point.ByCoordinates(x, y + length, z));
        }

        /// <summary>
        /// Two-point open polycurve, used where an open path or a non-closing profile is needed.
        /// </summary>
        protected static Curve Segment(Point a, Point b) => PolyCurve.ByPoints(new[] { a, b });

        /// <summary>
        /// Box from (x, y, z) to (x + width, y + length, z + height), made by extruding `Rect`.
        /// </summary>
        protected static Solid Box(double x, double y, double z, double width, double length, double height)
        {
            return Rect(x, y, z, width, length).ExtrudeAsSolid(height);
        }

        /// <summary>
        /// Vertical cylinder whose axis runs through (x, 0), from z0 to z1.
        /// </summary>
        protected static Cylinder Pillar(double x, double z0, double z1, double radius = 1)
        {
            return Cylinder.ByPointsRadius(Point.ByCoordinates(x, 0, z0), Point.ByCoordinates(x, 0, z1), radius);
        }
    }

    public class SolidConstructorTests : SolidTest
    {
        [Fact]
        public void SolidsAreMadeFromCurves()
        {
            var rect = Rect(0, 0, 0, 2, 3);
            // A 2 × 3 base extruded 4 high gives 2·3·4 = 24. The next line shows that a negative
            // distance still gives the full volume.
            AssertNear(24, rect.ExtrudeAsSolid(Vector.ByCoordinates(0, 0, 4)).Volume, 1e-9);
            AssertNear(24, rect.ExtrudeAsSolid(Vector.ByCoordinates(0, 0, 1), -4).Volume, 1e-9);

            // Three identical sections at z = 0, 2 and 4 loft into the same 24-unit prism.
            var sections = new Curve[] { rect, Rect(0, 0, 2, 2, 3), Rect(0, 0, 4, 2, 3) };
            AssertNear(24, Solid.ByLoft(sections).Volume, 1e-9);
            var guide = Arc.ByThreePoints(Point.ByCoordinates(0, 0, 0), Point.ByCoordinates(-1, 0, 2), Point.ByCoordinates(0, 0, 4));
            // The loop runs once with all three sections and once with only the ends, so in the
            // second run the guide alone shapes the middle. The arc bows toward −X, which pulls
            // the centroid off the rectangle's own x = 1.
            foreach (var guided in new[] { sections, new Curve[] { rect, sections[2] } })
                AssertNear(1 - 0.6989, Solid.ByLoft(guided, new[] { guide }).Centroid().X, 0.05); // the arc's mean offset
            // Frustum between a 2 × 3 base (area 6) and a 1 × 1.5 top (area 1.5) at height 4. The
            // volume is 4/3 · (6 + 1.5 + √9) = 14, which is what 6·4/3·7/4 evaluates to.
            AssertNear(6 * 4 / 3.0 * 7 / 4, Solid.ByRuledLoft(new PolyCurve[] { rect, Rect(0.5, 0.75, 4, 1, 1.5) }).Volume, 1e-9);

            var circle = Circle.ByCenterPointRadius(Point.Origin(), 1);
            var path = Segment(Point.Origin(), Point.ByCoordinates(0, 0, 3));
            // A unit circle swept 3 along Z gives π·1²·3. The next two lines check that the flag
            // and the curve-side method give the same volume.
            AssertNear(3 * Math.PI, Solid.BySweep(circle, path).Volume);
            AssertNear(3 * Math.PI, Solid.BySweep(circle, path, true).Volume);
            AssertNear(3 * Math.PI, circle.SweepAsSolid(path).Volume);
            var bend = PolyCurve.ByPoints(new[] { Point.Origin(), Point.ByCoordinates(0, 0, 3), Point.ByCoordinates(3, 0, 3) });
            // The L-shaped path is 3 up plus 3 along X, 6 in total, so 6π.
            AssertNear(6 * Math.PI, circle.SweepAsSolid(bend, true).Volume);
            var rail = Segment(Point.ByCoordinates(1, 0, 0), Point.ByCoordinates(2, 0, 3));
            // The rail moves from radius 1 to radius 2 over height 3, so the circle grows into a
            // frustum of volume π·3/3·(1 + 2 + 4) = 7π.
            AssertNear(Math.PI * 3 / 3 * 7, Solid.BySweep2Rails(path, rail, circle).Volume);

            var profile = Rect(1, 0, 0, 1, 1);
            // A unit square spanning x = 1..2, revolved about Y, has its centroid at distance 1.5.
            // Pappus gives 1 · 2π · 1.5 = 3π, and a 90° turn gives a quarter of that.
            AssertNear(Math.PI * 3, Solid.ByRevolve(profile, Point.Origin(), Vector.YAxis(), 0, 360).Volume);
            AssertNear(Math.PI * 3 / 4, Solid.ByRevolve(profile, Point.Origin(), Vector.YAxis(), 0, 90).Volume);
        }

        [Fact]
        public void SolidsAreMadeFromSurfacesAndGiveThemBack()
        {
            var box = Box(0, 0, 0, 2, 3, 4);
            var faces = PolySurface.BySolid(box);
            Assert.Equal(6, faces.SurfaceCount());
            // Box area is 2·(2·3 + 2·4 + 3·4) = 52. A cylinder splits into two caps and a side,
            // hence 3 surfaces.
            AssertNear(52, faces.Area, 1e-9);
            AssertNear(24, Assert.Single(faces.ExtractSolids()).Volume, 1e-9);
            AssertNear(24, Solid.ByJoinedSurfaces(faces.Surfaces()).Volume, 1e-9);
            Assert.Equal(3, PolySurface.BySolid(Pillar(0, 0, 1)).SurfaceCount());

            var plate = Surface.ByPatch(Rect(0, 0, 0, 2, 3));
            AssertNear(6, plate.Thicken(1).Volume, 1e-9);
            // Thickening with the second flag spreads the slab across both sides, so its centroid
            // stays at z = 0. The one-sided version sits at 0.5.
            var slab = plate.Thicken(1, true);
            AssertNear(6, slab.Volume, 1e-9);
            Assert.Equal(0, slab.Centroid().Z, Tol);
            Assert.Equal(0.5, plate.Thicken(1).Centroid().Z, Tol);
            Assert.Equal(6, slab.Faces.Length);
            // A 1 × 3 × 4 box glued to the x = 2 face adds 12 to the 24.
            AssertNear(36, Solid.ByUnion(new[] { box, Box(2, 0, 0, 1, 3, 4) }).Volume, 1e-9);
        }

        [Fact]
        public void JoiningSurfacesThatDoNotCloseIsRefused()
        {
            // Dropping any one face leaves an open shell, which cannot be joined into a solid. An
            // empty set and an open segment are refused the same way.
            var open = PolySurface.BySolid(Box(0, 0, 0, 2, 3, 4)).Surfaces().Skip(1);
            Assert.Throws<ArgumentException>(() => Solid.ByJoinedSurfaces(open));
            Assert.Throws<ArgumentException>(() => Solid.ByJoinedSurfaces(new Surface[0]));
            Assert.Throws<ArgumentException>(() => Segment(Point.Origin(), Point.ByCoordinates(1, 0, 0)).ExtrudeAsSolid(1));
        }
    }

    public class SolidQueryTests : SolidTest
    {
        [Fact]
        public void AreaVolumeAndCentroid()
        {
            var box = Box(0, 0, 0, 2, 3, 4);
            Assert.Equal(52, box.Area, Tol);
            Assert.Equal(24, box.Volume, Tol);
            AssertPoint(1, 1.5, 2, box.Centroid());
            var cylinder = Pillar(0, 0, 2);
            AssertNear(2 * Math.PI, cylinder.Volume);
            // For radius 1 and height 2, the side is 2π·1·2 = 4π and the caps add 2π, giving 6π.
            // The centroid lies at mid-height.
            AssertNear(6 * Math.PI, cylinder.Area);
            AssertPoint(0, 0, 1, cylinder.Centroid());
            var cone = Cone.ByPointsRadius(Point.Origin(), Point.ByCoordinates(0, 0, 4), 3);
            // For radius 3 and height 4, the slant is 5. The area is base 9π plus lateral π·3·5,
            // and the centroid sits at h/4 = 1.
            AssertNear(Math.PI * 9 * 4 / 3, cone.Volume);
            AssertNear(Math.PI * 9 + Math.PI * 3 * 5, cone.Area);
            AssertPoint(0, 0, 1, cone.Centroid());
            // The box spans x, y ∈ [−0.5, 0.5] and fits inside radius 1, since its corner is about
            // 0.71 from the axis. It overlaps the cylinder only for z = 1..2, so it removes
            // exactly 1.
            AssertNear(2 * Math.PI - 1, cylinder.Difference(Box(-0.5, -0.5, 1, 1, 1, 2)).Volume);
        }
    }

    public class SolidEditTests : SolidTest
    {
        [Fact]
        public void BooleansOfOverlappingCubes()
        {
            // b is a's unit cube shifted 0.5 along X. Their union is 1.5 long and still has 6
            // faces, because the coplanar faces merge.
            Solid a = Box(0, 0, 0, 1, 1, 1), b = Box(0.5, 0, 0, 1, 1, 1);
            var union = a.Union(b);
            Assert.Equal(1.5, union.Volume, Tol);
            Assert.Equal(6, union.Faces.Length);
            Assert.Equal(0.5, a.Difference(b).Volume, Tol);
            // Removing b leaves x = 0..0.5, and removing the raised box leaves z = 0..0.5, so 0.25
            // remains. The far box touches nothing, yet unlike plain `Difference` it is not
            // refused.
            Assert.Equal(0.25, a.DifferenceAll(new[] { b, Box(0, 0, 0.5, 1, 1, 1), Box(5, 5, 5, 1, 1, 1) }).Volume, Tol);

            var apart = a.Union(Box(3, 0, 0, 1, 1, 2));
            var parts = apart.Separate();
            // Volumes are rounded and sorted, so the assertion does not depend on the order
            // `Separate` returns the parts in.
            Assert.Equal(new[] { 1.0, 2.0 }, parts.Select(p => Math.Round(p.Volume, 9)).OrderBy(v => v));
            var repaired = Assert.IsAssignableFrom<Solid>(apart.Repair());
            Assert.Equal(3, repaired.Volume, Tol);
        }

        [Fact]
        public void DifferenceWithASolidThatDoesNotTouchIsRefused()
        {
            // A subtrahend that misses the solid makes `Difference` throw rather than return an
            // unchanged copy.
            Assert.Throws<ArgumentException>(() => Box(0, 0, 0, 1, 1, 1).Difference(Box(3, 0, 0, 1, 1, 1)));
        }

        [Fact]
        public void SurfacesLoseWhatSolidsAndOtherSurfacesCover()
        {
            var sheet = Surface.ByPatch(Rect(-1, -1, 0.5, 4, 4));
            // The 4 × 4 sheet at z = 0.5 loses the cube's 1 × 1 cross-section, leaving 15. A patch
            // lying wholly inside the cube leaves nothing.
            var left = Assert.IsAssignableFrom<Surface>(Assert.Single(sheet.SubtractFrom(Box(0, 0, 0, 1, 1, 1))));
            Assert.Equal(15, left.Area, Tol);
            Assert.Empty(Surface.ByPatch(Rect(0.25, 0.25, 0.5, 0.5, 0.5)).SubtractFrom(Box(0, 0, 0, 1, 1, 1)));

            Assert.Equal(15, sheet.Difference(new[] { Surface.ByPatch(Rect(0, 0, 0.5, 1, 1)) }).Area, Tol);
            Assert.Equal(12, Surface.ByPatch(Rect(0, 0, 0, 4, 4)).Difference(new[] { Surface.ByPatch(Rect(1, 1, 0, 2, 2)) }).Area, Tol);
            // The wall is the plane x = 1 and covers the whole sheet. Cutting by it removes no
            // area but splits the sheet into two surfaces.
            var wall = Surface.ByPatch(Rectangle.ByWidthLength(Plane.ByOriginNormal(Point.ByCoordinates(1, 1, 0.5), Vector.XAxis()), 8, 8));
            var halves = Assert.IsType<PolySurface>(sheet.Difference(new[] { wall }));
            Assert.Equal(2, halves.SurfaceCount());
            Assert.Equal(16, halves.Area, 1e-2);
        }

        [Fact]
        public void ShellsFilletsAndChamfers()
        {
            var box = Box(0, 0, 0, 2, 3, 4);
            // A 0.5 inner shell leaves a 1 × 2 × 3 cavity, giving 24 − 6 = 18. A 0.5 outer shell
            // adds a 3 × 4 × 5 envelope, giving 60 − 24 = 36.
            Assert.Equal(18, box.ThinShell(0.5, 0).Volume, Tol);
            Assert.Equal(60 - 24, box.ThinShell(0, 0.5).Volume, Tol);

            // The only edges of length 4 are the vertical ones, so this picks a vertical edge.
            var edge = box.Edges.First(e => Math.Abs(e.CurveGeometry.Length - 4) < Tol);
            var rounded = box.Fillet(new[] { edge }, 0.5);
            // A fillet of radius r removes r²(1 − π/4) per unit length along the 4-long edge, and
            // its rounded face brings the count to 7.
            AssertNear(24 - (1 - Math.PI / 4) * 0.25 * 4, rounded.Volume);
            Assert.Equal(7, rounded.Faces.Length);
            // A 0.5 chamfer cuts a triangle of area 0.125 along the edge. Pillar edges do not
            // belong to the box, so filleting them leaves the volume at 24.
            Assert.Equal(24 - 0.125 * 4, box.Chamfer(new[] { edge }, 0.5).Volume, Tol);
            Assert.Equal(24, box.Fillet(Pillar(0, 0, 1).Edges, 0.5).Volume, Tol);
        }

        [Fact]
        public void ThinShellThickerThanTheSolidIsRefused()
        {
            // An inner shell of 1.5 exceeds half the 2-unit width, so no cavity fits.
            Assert.Throws<ArgumentException>(() => Box(0, 0, 0, 2, 3, 4).ThinShell(1.5, 0));
        }

        [Fact]
        public void PointsAndCurvesProjectOntoTheSurface()
        {
            var box = Box(0, 0, 0, 2, 3, 4);
            var hit = Assert.Single(box.ProjectInputOnto(Point.ByCoordinates(1, 1, 9), Vector.ByCoordinates(0, 0, -1)));
            AssertPoint(1, 1, 4, Assert.IsType<Point>(hit));
            // The line spans x = −1..3, but the box's top only covers x = 0..2, so the imprint is
            // about 2 long.
            var line = Segment(Point.ByCoordinates(-1, 1, 9), Point.ByCoordinates(3, 1, 9));
            var imprint = Assert.IsAssignableFrom<Curve>(Assert.Single(box.ProjectInputOnto(line, Vector.ByCoordinates(0, 0, -1))));
            Assert.Equal(4, imprint.StartPoint.Z, Tol);
            Assert.InRange(imprint.Length, 1.9, 2);
            Assert.Empty(box.ProjectInputOnto(Point.ByCoordinates(5, 5, 9), Vector.ByCoordinates(0, 0, -1)));
        }
    }

    public class ConeTests : SolidTest
    {
        [Fact]
        public void ConesAndCylindersKeepTheirDefiningData()
        {
            var cone = Cone.ByPointsRadii(Point.ByCoordinates(0, 0, 0), Point.ByCoordinates(0, 0, 2), 1, 0.5);
            // `ToString` prints six decimals, and RadiusRatio is EndRadius/StartRadius, here
            // 0.5/1.
            Assert.Equal("Cone(StartPoint = Point(X = 0.000000, Y = 0.000000, Z = 0.000000), EndPoint = Point(X = 0.000000, Y = 0.000000, Z = 2.000000), " +
                "RadiusRatio = 0.500000, StartRadius = 1.000000, EndRadius = 0.500000, Height = 2.000000)", cone.ToString());
            var pointed = Cone.ByPointsRadius(Point.ByCoordinates(1, 1, 1), Point.ByCoordinates(1, 1, 4), 2);
            Assert.Equal(0, pointed.EndRadius);
            Assert.Equal(3, pointed.Height, Tol);
            // The frame's origin (1, 0, 0) is the start, and the height runs along its Z, so the
            // end is (1, 0, 3). The ratio of the radii 1 and 2 is 0.5.
            var byFrame = Cone.ByCoordinateSystemHeightRadii(CoordinateSystem.ByOrigin(1, 0, 0), 3, 2, 1);
            AssertPoint(1, 0, 3, byFrame.EndPoint);
            Assert.Equal(0.5, byFrame.RadiusRatio, Tol);
            AssertPoint(0, 0, 4, Cone.ByCoordinateSystemHeightRadius(CoordinateSystem.Identity(), 4, 1).EndPoint);

            var cylinder = Cylinder.ByRadiusHeight(CoordinateSystem.ByOrigin(0, 0, 1), 2, 5);
            Assert.Equal("Cylinder(Radius = 2.000000, Height = 5.000000, Axis = Vector(X = 0.000000, Y = 0.000000, Z = 5.000000, Length = 5.000000))", cylinder.ToString());
            AssertPoint(0, 0, 6, cylinder.EndPoint);
            Assert.Equal(2, Pillar(0, 0, 1, 2).Radius);
            // Equal radii produce a `Cylinder` instance, not a general cone.
            Assert.IsType<Cylinder>(Cone.ByPointsRadii(Point.Origin(), Point.ByCoordinates(0, 0, 1), 2, 2));
        }

        [Fact]
        public void ConesWithoutRadiusOrLengthAreRefused()
        {
            Assert.Throws<ArgumentException>(() => Cone.ByPointsRadii(Point.Origin(), Point.ByCoordinates(0, 0, 1), 0, 0));
            Assert.Throws<ArgumentException>(() => Cone.ByPointsRadius(Point.Origin(), Point.Origin(), 1));
            Assert.Throws<ArgumentException>(() => Cylinder.ByRadiusHeight(CoordinateSystem.Identity(), 0, 1));
        }
    }

    public class TopologyTests : SolidTest
    {
        [Fact]
        public void BoxTopologyIsConsistent()
        {
            var box = Box(0, 0, 0, 2, 3, 4);
            Assert.Equal(8, box.Vertices.Length);
            Assert.Equal(12, box.Edges.Length);
            Assert.Equal(6, box.Faces.Length);
            foreach (var edge in box.Edges)
            {
                var line = Assert.IsType<Line>(edge.CurveGeometry);
                // A vertex prints as its point, so each edge's line endpoints must match its start
                // and end vertices.
                Assert.Equal("Vertex(PointGeometry = " + line.StartPoint + ")", edge.StartVertex.ToString());
                Assert.Equal("Vertex(PointGeometry = " + line.EndPoint + ")", edge.EndVertex.ToString());
                Assert.Equal(2, edge.AdjacentFaces.Length);
                foreach (var c in edge.CoEdges)
                {
                    Assert.Equal(edge, c.Edge);
                    // A co-edge starts at its edge's end when reversed. Partners run the opposite
                    // way and pair back to each other, and each co-edge's end is its successor's
                    // start within its loop.
                    Assert.Equal(c.Reversed ? edge.EndVertex : edge.StartVertex, c.StartVertex);
                    Assert.Equal(c.StartVertex, c.Partner.EndVertex);
                    Assert.NotEqual(c.Reversed, c.Partner.Reversed);
                    Assert.Equal(c, c.Partner.Partner);
                    Assert.Equal(c.EndVertex, c.Next.StartVertex);
                    Assert.Equal(c, c.Next.Previous);
                    Assert.Contains(c, c.Loop.CoEdges);
                    Assert.True(c.Loop.IsExternal);
                    Assert.Contains(c.Loop.Face, edge.AdjacentFaces);
                    // Parameter curves lie in the face's UV plane, which puts them at z = 0.
                    Assert.Equal(0, c.ParameterCurve.StartPoint.Z, Tol);
                }
            }
            // Splitting on the point prefix yields one more piece than the number of occurrences,
            // so each face lists 4 vertex points.
            Assert.All(box.Faces, f => Assert.Equal(4, f.ToString().Split("Vertex(PointGeometry = Point(").Length - 1));
            Assert.StartsWith("Loop(Face = Face(Vertices = [Vertex(", box.Edges[0].CoEdges[0].Loop.ToString());
            Assert.StartsWith("CoEdge(StartVertex = Vertex(PointGeometry = Point(", box.Edges[0].CoEdges[0].ToString());

            var plate = Surface.ByPatch(Rect(0, 0, 0, 2, 3));
            Assert.Equal((4, 4, 1), (plate.Vertices.Length, plate.Edges.Length, plate.Faces.Length));
            // The single open sheet gives each edge one co-edge, with no partner face to pair
            // with.
            Assert.All(plate.Edges, e => Assert.Null(e.CoEdges[0].Partner));
            var shell = PolySurface.BySolid(box);
            Assert.Equal((8, 12, 6), (shell.Vertices.Length, shell.Edges.Length, shell.Faces.Length));

            var cylinder = Pillar(0, 0, 2);
            Assert.Equal((2, 2, 3), (cylinder.Vertices.Length, cylinder.Edges.Length, cylinder.Faces.Length));
            AssertNear(2 * Math.PI, Assert.IsType<Circle>(cylinder.Edges[0].CurveGeometry).Length, 1e-9);
            // Counts the co-edges whose loop is external, across both circular edges of the
            // cylinder.
            Assert.Equal(3, cylinder.Edges.SelectMany(e => e.CoEdges).Count(c => c.Loop.IsExternal));
        }

        [Fact]
        public void TagsOfASolidAreFoundOnItsTopology()
        {
            var box = Box(0, 0, 0, 2, 3, 4);
            // The tag set on the solid is found through each vertex, edge and face. A second,
            // identical box does not share it, so tags belong to the object rather than to its
            // shape.
            box.Tags.AddTag("part", 42);
            Assert.Equal(42, box.Vertices[0].Tags.LookupTag("part"));
            Assert.Equal(42, box.Edges[0].Tags.LookupTag("part"));
            Assert.Equal(42, box.Faces[0].Tags.LookupTag("part"));
            Assert.Equal(42, box.Edges[0].StartVertex.Tags.LookupTag("part"));
            Assert.Null(Box(0, 0, 0, 2, 3, 4).Faces[0].Tags.LookupTag("part"));
        }
    }
}
