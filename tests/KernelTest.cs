using Autodesk.DesignScript.Geometry;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Geometry.Tests
{
    /// <summary>
    /// The host's part, as the example does it: a configuration naming the stand-in kernel's file.
    /// </summary>
    public class Configuration : IProtoGeometryConfiguration
    {
        public string GeometryFactoryFileName { get; set; } = Path.Combine(AppContext.BaseDirectory, "GeometryKernel.dll");
        public string PersistentManagerFileName { get; set; }
    }

    /// <summary>
    /// Base of the tests: hands the library the configuration before each test.
    /// </summary>
    public abstract class KernelTest
    {
        protected const double Tol = 1e-6;

        protected KernelTest()
        {
            GeometrySettings.UnitScale = 1;
            HostFactory.Initialize(new Configuration());
        }

        protected static void AssertPoint(double x, double y, double z, Point p, double tol = Tol)
        {
            Assert.Equal(x, p.X, tol);
            Assert.Equal(y, p.Y, tol);
            Assert.Equal(z, p.Z, tol);
        }

        protected static void AssertVector(double x, double y, double z, Vector v, double tol = Tol)
        {
            Assert.Equal(x, v.X, tol);
            Assert.Equal(y, v.Y, tol);
            Assert.Equal(z, v.Z, tol);
        }
    }
}
