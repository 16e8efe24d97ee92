/*
 * Root kernel interface: every entity can write itself as JSON at a scale factor.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IDesignScriptEntity
    {
        string ToJson(double scaleFactor);
    }
}
