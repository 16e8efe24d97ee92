/*
 * Loads the geometry kernel that the host's configuration names and registers the wrappers.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.DesignScript.Interfaces;

namespace Autodesk.DesignScript.Geometry
{
    public static class HostFactory
    {
        private static IProtoGeometryConfiguration configuration;
        /// <summary>
        /// Loaded lazily by Factory; Initialize clears it so the next access loads the kernel named
        /// by the new configuration.
        /// </summary>
        private static IGeometryFactory factory;

        /// <summary>
        /// Hands the library the host's configuration; the kernel it names is loaded on first use.
        /// </summary>
        public static void Initialize(IProtoGeometryConfiguration config)
        {
            configuration = config;
            factory = null;
        }

        internal static IGeometryFactory Factory
        {
            get
            {
                // If loading throws, factory stays null and the next access starts the load again
                // from the beginning.
                if (factory == null)
                    factory = LoadFactory();
                return factory;
            }
        }

        private static IGeometryFactory LoadFactory()
        {
            if (configuration == null)
                throw new InvalidOperationException("No geometry configuration: the host must call HostFactory.Initialize first.");
            var fileName = configuration.GeometryFactoryFileName;
            // File.Exists and Path.GetFullPath resolve a relative name against the process's
            // current directory, not the application folder; the example passes an absolute path
            // built from AppContext.BaseDirectory.
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                throw new FileNotFoundException("The geometry factory file '" + fileName + "' is not there.", fileName);
            var assembly = Assembly.LoadFrom(Path.GetFullPath(fileName));
            // Interfaces count as abstract, so only a concrete class is chosen; with several
            // candidates, whichever GetExportedTypes lists first is used.
            var type = assembly.GetExportedTypes().FirstOrDefault(t => typeof(IGeometryFactory).IsAssignableFrom(t) && !t.IsAbstract);
            if (type == null)
                throw new InvalidOperationException("'" + fileName + "' holds no public IGeometryFactory.");
            // The chosen class needs a public parameterless constructor; otherwise Activator
            // throws MissingMethodException.
            var created = (IGeometryFactory)Activator.CreateInstance(type);
            // Wrappers are registered before the factory is stored and returned, so the first
            // kernel result can already be wrapped by Geometry.Wrap.
            InitTypes();
            return created;
        }

        private static void InitTypes()
        {
            Point.InitType();
            Plane.InitType();
            Curve.InitType();
            Line.InitType();
            Arc.InitType();
            Circle.InitType();
            Ellipse.InitType();
            EllipseArc.InitType();
            Helix.InitType();
            NurbsCurve.InitType();
            PolyCurve.InitType();
            Polygon.InitType();
            Rectangle.InitType();
            Topology.InitType();
            Surface.InitType();
            NurbsSurface.InitType();
            PolySurface.InitType();
            Solid.InitType();
            Cone.InitType();
            Cylinder.InitType();
            TSpline.TSplineTopology.InitType();
            TSpline.TSplineSurface.InitType();
        }
    }
}
