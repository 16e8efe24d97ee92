/*
 * Gives a Loop a readable text form built from its owning face and whether it is external.
 */
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;

namespace Autodesk.DesignScript.Geometry
{
    [IsVisibleInDynamoLibrary(false)]
    public partial class Loop
    {
        public override string ToString()
        {
            return $"Loop(Face = {Face?.ToString()}, IsExternal = {IsExternal})";
        }
    }
}
