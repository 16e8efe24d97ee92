// Stand-in for the geometry kernel, for this library's tests and example.
// Bases of the kernel's entities, and conversions between entities and the math types.
using System;
using System.Text.Json;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public abstract class Entity : IDesignScriptEntity
    {
        public virtual string ToJson(double scaleFactor)
        {
            throw new InvalidOperationException(GetType().Name + " has no JSON form.");
        }
    }

    public abstract class GeometryEntity : Entity, IGeometryEntity
    {
    }

    public static class Conv
    {
        public static Vec ToVec(this IPointEntity p) => new Vec(p.X, p.Y, p.Z);
        public static Vec ToVec(this IVectorEntity v) => new Vec(v.X, v.Y, v.Z);
        public static PointEntity ToPoint(this Vec v) => new PointEntity(v);
        public static VectorEntity ToVector(this Vec v) => new VectorEntity(v);
        public static Xform ToXform(this ICoordinateSystemEntity cs) => ((CoordinateSystemEntity)cs).Frame;
        public static PlaneEntity ToPlane(this IPlaneEntity plane) => (PlaneEntity)plane;

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("The text is not the JSON form of a " + typeof(T).Name + ": " + e.Message);
            }
        }
    }
}
