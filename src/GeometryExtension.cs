/*
 * Helpers shared by the wrappers.
 */
namespace Autodesk.DesignScript.Geometry
{
    internal static class GeometryExtension
    {
        /// <summary>
        /// Format of the numbers that the wrappers print.
        /// </summary>
        internal const string DoublePrintFormat = "F6";
    }
}
