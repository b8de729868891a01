/*
 * Builds requests naming which device parameters to read, keeps the user or factory flag with
 * them, and serializes them for the device. Add overloads plus IEnumerable allow
 * collection-initializer syntax, as in AsRequest. A request converts implicitly to a ParameterList
 * of matching parameters with empty values.
 */
using NorleRo.Classes;
using NorleRo.Linq;
using System.Collections.Generic;
using System.Linq;
using LanmeDex.Data;
using LanmeDex.Parameters;
using NorleRo;
using NorleRo.Interfaces;
using LanmeDex.Serialization;

namespace LanmeDex.Types
{
    public class UserParameterRequest : ParameterDeviceRequest {
        /// <summary>
        /// Fixes the user flag to true, though IsUserParameter stays settable.
        /// </summary>
        public UserParameterRequest() : base(true) { }
    }

    public static class ParameterDeviceRequestExtensions
    {
        public static ParameterDeviceRequest AsRequest(this Parameter self, bool IsUserParameter = false)
        {
            // A single-parameter request is named after it, for example "Voltage Request". The
            // enumerable overload below leaves the name empty.
            return new ParameterDeviceRequest(IsUserParameter) { self}.Named(self.Name + " Request");
        }
        public static ParameterDeviceRequest AsRequest(this IEnumerable<Parameter> self, bool IsUserParameter = false)
        {
            return new ParameterDeviceRequest(IsUserParameter) { self};
        }
    };


    /// <summary>
    /// Used to request specific telemetry
    /// </summary>
    /// <remarks>
    /// Constructs a Device request of parameters
    /// </remarks>
    public class ParameterDeviceRequest : IEnumerable<DeviceParameter>, ISerializable, IMayHaveName
    {
        public virtual bool IsUserParameter { get; set; }
        public string Name { get; set; } = "";
        public ParameterDeviceRequest(bool isUserParameter = false)
        {
            IsUserParameter = isUserParameter;
        }
        List<DeviceParameter> parameters = new();
        public static implicit operator ParameterList(ParameterDeviceRequest request) {
            return new ParameterList(
                    ParameterLookup.All.ApplySelection(request).Select(p => p.AddValue(new ParameterValue(new(), ""))),
                    request.IsUserParameter
                ).Named(request);
        }
        /// <summary>
        /// The parameter is cast to DeviceParameter before being stored.
        /// </summary>
        public void Add(Parameter param) => parameters.Add((DeviceParameter)param);
        public void Add(DeviceParameter param) => parameters.Add(param);
        public void Add(IEnumerable<Parameter> other) => other.ForEach(Add);
        public void Add(IEnumerable<DeviceParameter> other) => other.ForEach(Add);
        public IEnumerator<DeviceParameter> GetEnumerator() => parameters.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        /// <summary>
        /// Shared static instances, so anything added to them is seen by every caller. Serialize
        /// never encodes their contents.
        /// </summary>
        public static ParameterDeviceRequest FactoryTelemetry { get; }
            = new ParameterDeviceRequest(false).Named("Factory Telemetry");
        public static ParameterDeviceRequest UserTelemetry { get; }
            = new ParameterDeviceRequest(true).Named("User Telmetry Telemetry");

        static ParameterListSerializer serialzer = new();

        public ByteArray Serialize()
        {
            // These tests compare references, so only these two instances get the fixed codes: two
            // zero bytes for factory and 0x80, 0x00 for user. An equal-looking new request goes
            // through the list serializer.
            if (this == FactoryTelemetry) return new byte[2];
            if (this == UserTelemetry) return new byte[] { 0x80, 0x00 };
            return serialzer.Serialize(IsUserParameter, this);
        }
    }
}
