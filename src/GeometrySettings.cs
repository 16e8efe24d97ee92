/*
 * Settings that the host gives the library before it calls it.
 */
namespace Autodesk.DesignScript.Geometry
{
    public static class GeometrySettings
    {
        /// <summary>
        /// Path of the module that loaded the library; relative file paths resolve against its folder.
        /// </summary>
        public static string RootModulePath { get; set; }

        /// <summary>
        /// User units per kernel unit (default 1).
        /// </summary>
        public static double UnitScale
        {
            get { return DesignScriptEntity.scaleFactor; }
            set { DesignScriptEntity.scaleFactor = value; }
        }
    }
}
