using System;
using LanmeDex.Parameters;
using NorleRo.Classes;
using NorleRo.Linq;
using LanmeDex.Data;


namespace LanmeDex.Types
{
    /// <summary>
    /// Extension methods for parsing common base types
    /// </summary>
    public static class ParameterBaseTypeParsingExtensions
    {
        /// <summary>
        /// These serializer instances are static and shared by every call.
        /// </summary>
        static ParamType.DateAndTime dateSerializer = new();
        static ParamType.DateOnly dateOnlySerialzer = new ();
        /// <summary>
        /// Parses a parameter as a DateTime struct, using <see cref="ParamType.DateAndTime"/> and <see cref="ParamType.DateOnly"/> serializers
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static DateTime? AsDateTime(this ParameterValue self)
            => self?.Data.Length switch {
                3 => dateOnlySerialzer.Decode(self.Data),
                4 => dateSerializer.Decode(self.Data),
                _ => null
        };

        /// <summary>
        /// Parses a parameter as a int, using NorleRo, in the byte order the number serializers
        /// write (little endian)
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static int? AsInt(this ParameterValue self)
            => self is null
                ? null
                : NorleRo.Classes.FromByteArrayDeserializers.ToInt(self.Data, Endian.Little);

        /// <summary>
        /// Parses a parameter as a TimeSpan, using NorleRo, in the byte order RelativeTime writes
        /// (little endian)
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static TimeSpan? AsTimeSpan(this ParameterValue self)
            => self is null
                ? null
                : TimeSpan.FromSeconds(NorleRo.Classes.FromByteArrayDeserializers.ToInt(self.Data, Endian.Little));

        /// <summary>
        /// Fetches a <see cref="Parameter{ParameterValue}"/> from a <see cref="ParameterList"/>,
        /// returning its bytes
        /// </summary>
        /// <param name="self"></param>
        /// <param name="def"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool TryGetBytes(this ParameterList self, Parameter def, out ByteArray value)
        {
            // On a miss, value is set to default and false is returned, so callers must check the
            // return value before using value.
            if(self.TryGetID(def, out var param))
            {
                value = param.Value;
                return true;
            }
            value = default;
            return false;
        }
    }
}
