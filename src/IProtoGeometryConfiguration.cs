using System;

namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// All configurations for LibG must be passed through this interface.
    /// </summary>
    
    [Autodesk.DesignScript.Runtime.SupressImportIntoVM]
    public interface IProtoGeometryConfiguration
    {
        /// <summary>
        /// The locations of the geometry factory shared library.
        /// </summary>
        String GeometryFactoryFileName { get; set; }

        /// <summary>
        /// The locations of the Persistent Manager shared library.  This property is deprecated and will be removed 
        /// in a future version of Dynamo.
        /// </summary>
        [System.Obsolete("The PersistenceManager is no longer implemented in LibG.  This property is deprecated and will be removed in a future version of Dynamo.")]
        String PersistentManagerFileName { get; set; }
    }
}
