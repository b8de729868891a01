/*
 * Requires each implementing type to expose one static JSON serializer.
 */
using NorleRo.JSON;

namespace DallaDex.DevOps.Classes
{
    public interface IJSONContextSerializer
    {
        static abstract JSONSerializer Serializer { get; }
    }
}
