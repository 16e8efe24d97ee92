/*
 * Helpers shared by the wrappers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace Autodesk.DesignScript.Geometry
{
    internal static class GeometryExtension
    {
        /// <summary>
        /// Format of the numbers that the wrappers print.
        /// </summary>
        internal const string DoublePrintFormat = "F6";

        /// <summary>
        /// Wraps each kernel entity in the wrapper registered for it.
        /// </summary>
        internal static TWrapper[] ToArray<TWrapper, THost>(this IEnumerable<THost> hosts)
            where TWrapper : Geometry where THost : IGeometryEntity
        {
            return hosts.Select(h => Geometry.Wrap(h) as TWrapper).ToArray();
        }

        /// <summary>
        /// A relative path resolves against the folder of GeometrySettings.RootModulePath (or the
        /// application's folder); a path that is found nowhere comes back as given.
        /// </summary>
        internal static string LocateFile(string path)
        {
            if (Path.IsPathRooted(path))
                return path;
            var module = GeometrySettings.RootModulePath;
            var folder = string.IsNullOrEmpty(module) ? AppDomain.CurrentDomain.BaseDirectory : Path.GetDirectoryName(module);
            var located = Path.Combine(folder, path);
            return File.Exists(located) ? located : path;
        }
    }
}
