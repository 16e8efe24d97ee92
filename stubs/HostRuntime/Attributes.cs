// Stand-in for the scripting host's runtime attributes, for this library's build, tests and example.
// The host reads them to import the library; here they only carry their arguments.
using System;

namespace Autodesk.DesignScript.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public class DefaultArgumentAttribute : Attribute
    {
        public DefaultArgumentAttribute(string argumentExpression) { ArgumentExpression = argumentExpression; }
        public string ArgumentExpression { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class Scaling : Attribute
    {
        public enum ScalingDimensionEnum
        {
            Length, Distance, Linear, InverseLinear, Area, AreaVector, Volume, Vector, Direction, Unitless, Dimensionless
        }

        public Scaling(ScalingDimensionEnum dimension) { Dimension = dimension; }
        public ScalingDimensionEnum Dimension { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class IsVisibleInDynamoLibraryAttribute : Attribute
    {
        public IsVisibleInDynamoLibraryAttribute(bool visible) { Visible = visible; }
        public bool Visible { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class IsObsoleteAttribute : Attribute
    {
        public IsObsoleteAttribute(string descriptionResourceId, Type resourceType)
        {
            DescriptionResourceId = descriptionResourceId;
            ResourceType = resourceType;
        }
        public string DescriptionResourceId { get; }
        public Type ResourceType { get; }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public class AllowRankReductionAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public class SupressImportIntoVMAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class MultiReturnAttribute : Attribute
    {
        public MultiReturnAttribute(params string[] keys) { Keys = keys; }
        public string[] Keys { get; }
    }
}
