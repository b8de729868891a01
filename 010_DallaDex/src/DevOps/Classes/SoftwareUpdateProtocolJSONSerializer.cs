/*
 * Source-generated System.Text.Json context for the update protocol messages and index file types,
 * plus a static serializer bound to it. The attributes make the generator emit metadata for the
 * listed types, and Serializer sets its options' resolver to this context's Default instance.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using NorleRo.JSON;
using static DallaDex.DevOps.Network.IndexFile;

namespace DallaDex.DevOps.Classes
{

    #region SoftwareUpdateProtocol
    // A type needs an entry here to get generated metadata from this context.
    [JsonSerializable(typeof(SoftwareUpdateProtocol.UpdateArguments))]
    [JsonSerializable(typeof(SoftwareUpdateProtocol.Message))]
    [JsonSerializable(typeof(SoftwareUpdateProtocol.Response))]
    [JsonSerializable(typeof(SoftwareUpdateProtocol.Response._error))]
    [JsonSerializable(typeof(SoftwareUpdateProtocol.KillingMyself))]
    #endregion
    #region DevOps
    [JsonSerializable(typeof(DallaDex.DevOps.Network.IndexFile))]
    [JsonSerializable(typeof(DallaDex.DevOps.Network.IndexFileHandle))]
    #endregion
    [JsonSourceGenerationOptions(WriteIndented = false, IncludeFields = true)]
    public partial class SoftwareUpdateProtocolJSONSerializer : JsonSerializerContext, IJSONContextSerializer
    {
        /// <summary>
        /// Reads and writes through the generated metadata of this context.
        /// </summary>
        public static JSONSerializer Serializer { get; } = new(options =>
        {
            // Repeats the generation options above so the runtime settings match the generated
            // metadata.
            options.IncludeFields = true;
            options.WriteIndented = false;
            // Points lookups at the generated metadata instead of reflection.
            options.TypeInfoResolver = Default;
        });

    }
}
