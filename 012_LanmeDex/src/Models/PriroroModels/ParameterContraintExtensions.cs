/*
 * Adds inclusive range validators for doubles and ints, and an extension that copies a parameter
 * DTO's unit and length onto the serializer held by a successful validation.
 */
using static LanmeDex.Models.PriroroModels.PriroroDtos;
using LanmeDex.Parameters;
using static LanmeDex.Parameters.SerializerFeatures;
using NorleRo.Classes;

namespace LanmeDex.Models.PriroroModels;

public static class ParameterContraintExtensions
{
    /// <summary>
    /// Both ends of the range pass; a value outside it yields a message that names the two bounds.
    /// </summary>
    private static Validator<double> between(double min, double max)
    {
        return new Validator<double>(val => val >= min && val <= max ? true : $"Value must be between {min} and {max}");
    }

    private static Validator<int> between(int min, int max)
    {
        return new(val => val >= min && val <= max ? true : $"Value must be between {min} and {max}");
    }

    public static Validation<ParameterSerializerBase> AddUnitAndLength(
        this Validation<ParameterSerializerBase> self,
        ParameterDto parameter)
    {
        // A failed validation passes through untouched, so Value is only read once Success holds.
        if (!self.Success)
            return self;

        // A null or empty unit leaves any existing unit as it is, and only serializers
        // implementing HasUnit take one.
        if (parameter.unit != null &&
            parameter.unit != "")
        {
            if (self.Value is HasUnit unit)
            {
                unit.Unit = parameter.unit;
            }
        }

        self.Value.Length = parameter.length;

        return self;
    }
}
