/*
 * Converts parameter values between text and bytes by parameter ID, returning failures as results
 * rather than throwing.
 */
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Types;

namespace LanmeDex.Serialization
{
    public sealed class ParameterSerializer
    {
        /// <summary>
        /// Built once per instance from ParameterLookup.All, so an unknown ID is reported as a
        /// failure in both directions.
        /// </summary>
        Dictionary<int, Parameter> lookup { get; } = ParameterLookup.All.AsDictionary(p => p.ID, p => p);
        Func<string, Exception> _fail = msg => new SerializationException(msg);

        public Failable<Parameter<ParameterValue>> Serialize(Parameter id, string value)
            => Serialize(id.ID, value);

        public Failable<Parameter<ParameterValue>> Serialize(int id, string value)
        {
            if (!lookup.TryGetValue(id, out var par))
                return _fail($"Parameter with {id} not found");

            try
            {
                var encoded = par.Serialize(value);
                if (encoded.Failed(out var why))
                    return _fail(why);

                // The encoded bytes are decoded again so the result carries both the bytes and the
                // text they read back as.
                var readBack = par.Deserialize(encoded.Value);
                return par.AddParameterValue(encoded.Value, readBack);
            }
            catch (Exception ex)
            {
                return ex;
            }
        }

        public Failable<Parameter<ParameterValue>> Deserialize(int id, ByteArray value)
        {
            if (!lookup.TryGetValue(id, out var par))
                return _fail($"Parameter with {id} not found");

            string valString = "";
            try
            {
                // A value made only of 0xFF bytes is shown as undefined without calling the
                // parameter's decoder.
                valString = value.AllFF()
                    ? "undefined"
                    : par.Deserialize(value);
            }
            catch (Exception ex)
            {
                return ex;
            }

            return par.AddParameterValue(value, valString);
        }

    }
}
