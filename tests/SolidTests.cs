using Autodesk.DesignScript.Geometry;

namespace Geometry.Tests
{
    public abstract class SolidTest : KernelTest
    {
        protected static void AssertNear(double expected, double actual, double relative = 1e-3)
        {
            Assert.InRange(actual, expected - Math.Abs(expected) * relative, expected + Math.Abs(expected) * relative);
        }

        protected static Cylinder Pillar(double x, double z0, double z1, double radius = 1)
        {
            return Cylinder.ByPointsRadius(Point.ByCoordinates(x, 0, z0), Point.ByCoordinates(x, 0, z1), radius);
        }
    }

    public class ConeTests : SolidTest
    {
        [Fact]
        public void ConesAndCylindersKeepTheirDefiningData()
        {
            var cone = Cone.ByPointsRadii(Point.ByCoordinates(0, 0, 0), Point.ByCoordinates(0, 0, 2), 1, 0.5);
            Assert.Equal("Cone(StartPoint = Point(X = 0.000000, Y = 0.000000, Z = 0.000000), EndPoint = Point(X = 0.000000, Y = 0.000000, Z = 2.000000), " +
                "RadiusRatio = 0.500000, StartRadius = 1.000000, EndRadius = 0.500000, Height = 2.000000)", cone.ToString());
            AssertNear(Math.PI * 2 / 3 * 1.75, cone.Volume, 1e-9);

            var pointed = Cone.ByPointsRadius(Point.ByCoordinates(1, 1, 1), Point.ByCoordinates(1, 1, 4), 2);
            Assert.Equal(0, pointed.EndRadius);
            Assert.Equal(3, pointed.Height, Tol);
            var byFrame = Cone.ByCoordinateSystemHeightRadii(CoordinateSystem.ByOrigin(1, 0, 0), 3, 2, 1);
            AssertPoint(1, 0, 3, byFrame.EndPoint);
            Assert.Equal(0.5, byFrame.RadiusRatio, Tol);
            AssertPoint(0, 0, 4, Cone.ByCoordinateSystemHeightRadius(CoordinateSystem.Identity(), 4, 1).EndPoint);

            var cylinder = Cylinder.ByRadiusHeight(CoordinateSystem.ByOrigin(0, 0, 1), 2, 5);
            Assert.IsType<Cylinder>(cylinder);
            Assert.Equal("Cylinder(Radius = 2.000000, Height = 5.000000, Axis = Vector(X = 0.000000, Y = 0.000000, Z = 5.000000, Length = 5.000000))", cylinder.ToString());
            AssertPoint(0, 0, 6, cylinder.EndPoint);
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

    public class SolidQueryTests : SolidTest
    {
        [Fact]
        public void ConesAnswerAreaVolumeAndCentroid()
        {
            var cylinder = Pillar(0, 0, 2);
            AssertNear(2 * Math.PI, cylinder.Volume);
            AssertNear(6 * Math.PI, cylinder.Area);
            AssertPoint(0, 0, 1, cylinder.Centroid());
            var cone = Cone.ByPointsRadius(Point.Origin(), Point.ByCoordinates(0, 0, 4), 3);
            AssertNear(Math.PI * 9 * 4 / 3, cone.Volume);
            AssertNear(Math.PI * 9 + Math.PI * 3 * 5, cone.Area);
            AssertPoint(0, 0, 1, cone.Centroid());
        }
    }

    public class SolidEditTests : SolidTest
    {
        [Fact]
        public void BooleansOfOverlappingCylinders()
        {
            Solid a = Pillar(0, 0, 1), b = Pillar(0, 0.5, 1.5);
            AssertNear(1.5 * Math.PI, a.Union(b).Volume);
            AssertNear(0.5 * Math.PI, a.Difference(b).Volume);
            AssertNear(1.5 * Math.PI, Solid.ByUnion(new[] { a, b }).Volume);
            AssertNear(0.25 * Math.PI, a.DifferenceAll(new Solid[] { b, Pillar(0, -1, 0.25), Pillar(5, 0, 1) }).Volume);

            var apart = a.Union(Pillar(5, 0, 2, 0.5));
            var parts = apart.Separate();
            Assert.Equal(2, parts.Length);
            AssertNear(Math.PI, parts.Max(p => p.Volume));
            AssertNear(0.5 * Math.PI, parts.Min(p => p.Volume));
            var repaired = Assert.IsAssignableFrom<Solid>(apart.Repair());
            AssertNear(apart.Volume, repaired.Volume, 1e-9);
        }

        [Fact]
        public void DifferenceWithASolidThatDoesNotTouchIsRefused()
        {
            Assert.Throws<ArgumentException>(() => Pillar(0, 0, 1).Difference(Pillar(5, 0, 1)));
        }

        [Fact]
        public void ThinShellHollowsTheSolid()
        {
            var shell = Pillar(0, 0, 2).ThinShell(0.25, 0);
            AssertNear(2 * Math.PI - Math.PI * 0.5625 * 1.5, shell.Volume);
            AssertNear(4.75 * Math.PI, Pillar(0, 0, 2).ThinShell(0, 0.5).Volume);
            Assert.Throws<ArgumentException>(() => Pillar(0, 0, 2).ThinShell(1.5, 0));
        }

        [Fact]
        public void PointsAndCurvesProjectOntoTheSurface()
        {
            var hits = Pillar(0, 0, 2).ProjectInputOnto(Point.ByCoordinates(0.5, 0, 5), Vector.ByCoordinates(0, 0, -1));
            AssertPoint(0.5, 0, 2, Assert.IsType<Point>(Assert.Single(hits)));
            Assert.Empty(Pillar(0, 0, 2).ProjectInputOnto(Point.ByCoordinates(3, 0, 5), Vector.ByCoordinates(0, 0, -1)));
        }
    }

    public class TopologyTests : SolidTest
    {
        [Fact]
        public void CylinderTopologyIsConsistent()
        {
            var cylinder = Pillar(0, 0, 2);
            Assert.Equal(3, cylinder.Faces.Length);
            Assert.Equal(2, cylinder.Edges.Length);
            Assert.Equal(2, cylinder.Vertices.Length);
            foreach (var edge in cylinder.Edges)
            {
                Assert.Equal(edge.StartVertex, edge.EndVertex);
                Assert.Equal(2, edge.AdjacentFaces.Length);
                var coEdges = edge.CoEdges;
                Assert.Equal(2, coEdges.Length);
                foreach (var c in coEdges)
                {
                    Assert.Equal(edge, c.Edge);
                    Assert.NotEqual(c.Reversed, c.Partner.Reversed);
                    Assert.Equal(c, c.Partner.Partner);
                    Assert.Equal(c, c.Next.Previous);
                    Assert.Contains(c, c.Loop.CoEdges);
                    Assert.Contains(c.Loop.Face, edge.AdjacentFaces);
                }
            }
            Assert.Equal(3, cylinder.Edges.SelectMany(e => e.CoEdges).Count(c => c.Loop.IsExternal));
            var side = cylinder.Faces.Single(f => f.ToString().Split("Vertex(").Length == 3);
            Assert.StartsWith("Face(Vertices = [Vertex(PointGeometry = Point(", side.ToString());
        }

        [Fact]
        public void TagsOfASolidAreFoundOnItsTopology()
        {
            var cylinder = Pillar(0, 0, 2);
            cylinder.Tags.AddTag("part", 42);
            Assert.Equal(42, cylinder.Vertices[0].Tags.LookupTag("part"));
            Assert.Equal(42, cylinder.Edges[0].Tags.LookupTag("part"));
            Assert.Equal(42, cylinder.Faces[0].Tags.LookupTag("part"));
            Assert.Equal(42, cylinder.Edges[0].AdjacentFaces[0].Tags.LookupTag("part"));
            Assert.Null(Pillar(0, 0, 2).Faces[0].Tags.LookupTag("part"));
        }
    }
}
