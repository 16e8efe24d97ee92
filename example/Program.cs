// Does the host's part: configures the library with the stand-in kernel, shows its info
// messages, and calls a few constructors and members.
using Autodesk.DesignScript.Geometry;
using DynamoServices;

// Only stores the configuration; the kernel it names loads on the first geometry call, which
// throws InvalidOperationException if this line is skipped.
HostFactory.Initialize(new Configuration());
// Makes relative file paths given to the library resolve against this assembly's folder.
GeometrySettings.RootModulePath = typeof(Configuration).Assembly.Location;
LogWarningMessageEvents.LogInfoMessage += message => Console.WriteLine("info: " + message);

var a = Point.ByCoordinates(1, 2, 3);
var b = a.Add(Vector.ByCoordinates(3, 4, 0));
Console.WriteLine($"{a} + (3, 4, 0) = {b}");
// The vector from a to b is (3, 4, 0), so the distance is 5.
Console.WriteLine($"distance = {Vector.ByTwoPoints(a, b).Length}");
var plane = Plane.ByThreePoints(Point.Origin(), Point.ByCoordinates(0, 1, 0), Point.ByCoordinates(1, 0, 0));
Console.WriteLine($"plane normal = {plane.Normal.X}, {plane.Normal.Y}, {plane.Normal.Z}");
// A 90-degree turn about the Z axis through (0, 0, 0) moves (1, 2, 3) to (-2, 1, 3).
var cs = CoordinateSystem.ByOrigin(1, 2, 3).Rotate(Point.Origin(), Vector.ZAxis(), 90);
Console.WriteLine($"rotated origin = {cs.Origin}");

var arc = Arc.ByThreePoints(Point.ByCoordinates(1, 0, 0), Point.ByCoordinates(0, 1, 0), Point.ByCoordinates(-1, 0, 0));
Console.WriteLine($"{arc}: length = {arc.Length}");
// A 2 by 3 rectangle raised 4 gives volume 24, area 2 × (6 + 8 + 12) = 52 and six faces.
var box = Rectangle.ByWidthLength(2, 3).ExtrudeAsSolid(4);
Console.WriteLine($"box: volume = {box.Volume}, area = {box.Area}, {box.Faces.Length} faces");
var drum = Cylinder.ByPointsRadius(Point.Origin(), Point.ByCoordinates(0, 0, 2), 1);
Console.WriteLine($"{drum}: volume = {drum.Volume}");
var mesh = Mesh.Cuboid(Point.Origin(), 1, 2, 3);
Console.WriteLine($"mesh: {mesh.TriangleCount} triangles, volume = {mesh.Volume}");

class Configuration : IProtoGeometryConfiguration
{
    public string GeometryFactoryFileName { get; set; } = Path.Combine(AppContext.BaseDirectory, "GeometryKernel.dll");
    public string PersistentManagerFileName { get; set; }
}
