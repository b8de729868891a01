/*
 * Converts between device parameter byte streams and ParameterList objects. When reading, Batcher
 * cuts the stream into records of a four-byte header plus the number of value bytes named in the
 * header's fourth byte. ParameterListBatcher checks each record and splits its header, and
 * ParameterListSerializer resolves the results against ParameterLookup and turns the bytes into
 * readable values through ParameterSerializer. When writing, only the subsystem and parameter
 * bytes of each entry are emitted. Failures become failed results and are logged only when
 * LogErrors is set.
 */
using System.Data;
using System.Diagnostics.CodeAnalysis;
using LanmeDex.Data;
using LanmeDex.Logging;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.EnumHelpers;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace LanmeDex.Serialization
{
    public sealed class ParameterListBatcher
    {
        /// <summary>
        /// Header layout: byte 0 is the subsystem, whose top bit marks a user parameter; byte 1 is
        /// the parameter; byte 2 is the valid flag; byte 3 is the value length.
        /// </summary>
        private static int HeaderLength = 4;
        private static int LengthIndicator = 3;
        private static int ValidBitPosition = 2;
        /// <summary>
        /// When true, the user bit 0x80 is stripped from the returned subsystem, so 0x83 reads as
        /// subsystem 0x03 with IsUser set.
        /// </summary>
        public bool ClearUserFlag { get; set; } = true;

        public record Result(byte Subsystem, byte Parameter, ByteArray Value) : IHasValue<ByteArray>
        {
            public byte Subsystem { get; init; } = Subsystem;
            public byte Parameter { get; init; } = Parameter;
            public ByteArray Value { get; init; } = Value;

            public bool IsUser { get; init; } = false;

            public bool Valid { get; init; } = true;
        }

        public IEnumerable<Validation<Result>> ValidateParameterArray(ByteArray input)
        {
            // Each batch is checked on its own, so one bad record gives a failed entry without
            // stopping the rest.
            return new Batcher { HeaderSize = HeaderLength, LengthIndicatorPosition = LengthIndicator }.Batch(input).Select(AnalyzeParameter);
        }

        public IEnumerable<Result> DeserializeParameterArray(ByteArray input)
        {
            return ValidateParameterArray(input).SelectValues();
        }

        public Validation<Result> AnalyzeParameter(ByteArray input)
        {
            if (input.Length == 0)
                return "Empty Input";

            if (input.Length < HeaderLength)
                return "Invalid Parameter Data";

            // Example: header 81 05 01 02 needs at least six bytes, the four header bytes plus two
            // value bytes.
            if (input.Length < (HeaderLength + input[LengthIndicator]))
                return "Unexpected Parameter Length";

            var (user, subsystem) = getSubsystem(input[0]);
            var parameter = input[1];
            var validFlag = input[ValidBitPosition] == 1;

            // A record whose length byte is zero passes the length check above and is refused
            // here.
            if (input[LengthIndicator] == 0)
                return "Zero Length Parameter";

            // For 81 05 01 02 AA BB this gives subsystem 0x01, parameter 0x05, IsUser true, Valid
            // true and value AA BB; any bytes past the stated length also stay in the value.
            return new Result(subsystem, parameter, input.Skip(HeaderLength)) { IsUser = user, Valid = validFlag };
        }



        private (bool user, byte subsystem) getSubsystem(byte subsystem)
        {
            bool user = (subsystem & 0x80) != 0;
            var returnSystem = ClearUserFlag ? (byte)(subsystem & 0x7f) : subsystem;
            return new(user, returnSystem);
        }
    }

    class Batcher
    {
        public int HeaderSize { get; set; }
        public int LengthIndicatorPosition { get; set; }

        public IEnumerable<ByteArray> Batch(ByteArray source)
        {
            var ba = new ByteArrayEnumerator(source);
            // With a zero header size or length position the input cannot be split, so the whole
            // input is one batch.
            if (HeaderSize == 0 || LengthIndicatorPosition == 0)
            {
                yield return source;
                yield break;
            }

            // Only a header that is followed by its full value, as TryTake reports, yields a
            // record.
            while (ba.TryTake(HeaderSize, out var header))
            {
                var length = header[LengthIndicatorPosition];
                if (ba.TryTake(length, out var parameter))
                {
                    yield return header.Concat(parameter);
                }
            }
        }
    }

    public sealed class ParameterListSerializer
    {
        ParameterListBatcher batcher = new ParameterListBatcher();
        ParameterSerializer pSerializer = new ParameterSerializer();

        public bool LogErrors { get; set; } = false;
        public bool PerformLengthCheck { get; set; } = true;
        public ByteArray Serialize(ParameterList input)
        {
            return Serialize(input.IsUserParameter, input);
        }

        public ByteArray Serialize(bool isUserSettings, IEnumerable<Types.DeviceParameter> input)
        {
            // Example: a user list with subsystem 0x03 and parameter 0x10 writes 83 10.
            var flag = isUserSettings ? 0x80 : 0;
            Func<byte, byte> addUserFlag = subsystem => (byte)(flag | subsystem);
            var serial = new ByteList(0);

            foreach (var p in input)
            {
                serial.Add(addUserFlag(p.Subsystem));
                serial.Add(p.Parameter);
            }

            return serial;
        }

        /// <summary>
        /// Checks run in order: subsystem known, ID known, not both empty and invalid, serializer
        /// implemented, and length matching when PerformLengthCheck is set. The first one hit
        /// decides the message, and its Exception is returned as a failed result.
        /// </summary>
        Failable<Parameter<ByteArray>> resolve(ParameterListBatcher.Result res)
        {
            byte subsystem = res.Subsystem;
            byte parameter = res.Parameter;
            var value = res.Value;


            int id = Types.DeviceParameter.IDGenerator(subsystem, parameter);
            if (!Enums.IsDefined<DeviceSubsystem>(subsystem))
            {
                return _fail($"Subsystem 0x{subsystem:X2} not defined");
            }
            else if (!ParameterLookup.IDLookup.ContainsKey(id))
            {
                return _fail($"Parameter {(DeviceSubsystem)subsystem} : 0x{parameter:X2} not defined"); ;
            }

            var pDefinition = ParameterLookup.IDLookup[id];
            if (value.Length == 0 && !res.Valid)
            {
                var userFlag = res.IsUser ? "User " : "";
                return _fail(userFlag + " Parameter " + pDefinition.Name + " is flagged as Invalid.");
            }

            else if (pDefinition.ValueDefinition.Serializer is Parameters.Parsers.NotImplementedSerializer)
            {
                return _fail($"{pDefinition.Name} (0x{subsystem:x2}{parameter:x2}) value [{value}] is not implemented (Serializer: {pDefinition.ValueDefinition.Serializer.PriroroValueType})");
            }

            else if (PerformLengthCheck && (value.Length != pDefinition.ValueDefinition.Length))
            {
                return _fail($"{pDefinition.Name} (0x{subsystem:x2}{parameter:x2}) value [{value}] does not have a defined length of {pDefinition.ValueDefinition.Length} Bytes");
            }


            // Only the raw bytes are attached here; conversion to a readable value happens later
            // in convertToDeviceValue.
            return pDefinition.AddValue(res.Value);
        }
        Exception _fail(string msg) => new SerializationException(msg);

        public Failable<ParameterList> Deserialize(ByteArray input)
        {
            // Materialized once so batching runs a single time for the several queries below.
            var validations = batcher.ValidateParameterArray(input).ToList();
            var failures = validations.SelectFailures();
            var list = validations.SelectValues();

            // The list is marked as user settings if any accepted record had the user bit.
            var hasUserParameters = validations.Any(p => p.HasValue && p.Value.IsUser);
            var flaggedInvalid = new Selection();

            var deserial = list.Select(p =>
            {
                var par = resolve(p);
                // Parameters that resolve but carry a cleared valid byte stay in the list and are
                // also recorded in InvalidParameters.
                if (par.Success && !p.Valid)
                    flaggedInvalid.Add(par.Value.ID);
                return par;
            }).ToList();

            MaybeLog(deserial.SelectFailures());
            var parameters = new ParameterList(hasUserParameters) { InvalidParameters = flaggedInvalid };
            // Each resolved parameter is converted separately, and a conversion error keeps the
            // parameter rather than dropping it.
            parameters.AddRange(deserial.SelectValues().Select(convertToDeviceValue).ToArray());

            return parameters;
        }

        public Parameter<ParameterValue> convertToDeviceValue(Parameter<ByteArray> parameter)
        {
            var result = pSerializer.Deserialize(parameter.ID, parameter.Value);
            if (result.Failed(out var ex))
            {
                MaybeLog(ex.ToSingleElementList());
                // The raw bytes stay attached, with the text Serialization Error as the shown
                // value.
                return parameter.AddParameterValue(parameter.Value, "Serialization Error");
            }
            else
                return result.Value;
        }

        void MaybeLog(IEnumerable<Failable<Parameter<ByteArray>>> enumerable)
            => MaybeLog(enumerable.SelectNotNull(p => p.Exception));

        void MaybeLog(IEnumerable<Exception> exceptions)
        {
            if (LogErrors)
            {
                foreach (var ex in exceptions)
                {
                    Log.Warning(ex.ToString());
                }
            }
        }
    }
}
