namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// Defines whether a boundary of the Surface shoud be Kept, Removed, trimmed or its control points,vertices  removed. 
    /// </summary>
    public enum PanelSurfaceBoundaryCondition
    {
        Keep = 0,
        Remove = 1,
        RemoveVertices = 2,
        Trim = 3
    }    
}
