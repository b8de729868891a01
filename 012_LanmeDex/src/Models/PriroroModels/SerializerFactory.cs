using System;
using System.Linq;
using LanmeDex.Parameters;
using LanmeDex.Parameters.Parsers;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.EnumHelpers;
using static LanmeDex.Models.PriroroModels.PriroroDtos;
using static LanmeDex.Parameters.SerializerFeatures;

namespace LanmeDex.Models.PriroroModels;

/// <summary>
/// Picks the serializer of a Priroro parameter: the ParamType serializer named by its
/// parameterType, or for UNSIGNED_INT an unsigned number of its length and for ENUMERATION an
/// enumeration of its enumCoding. An unknown type fails, and ParameterDTOMapper drops that parameter.
/// </summary>
public static class SerializerFactory
{
    public static Func<ParameterDto, Validation<ParameterSerializerBase>> Create(PriroroDtos dtos)
    {
        var serializers = typeof(ParamType).GetNestedTypes()
            .Where(t => !t.IsAbstract && typeof(ParameterSerializerBase).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
            .ToDictionary(t => t.Name, StringComparer.OrdinalIgnoreCase);

        return parameter =>
        {
            ParameterSerializerBase serializer;
            if (parameter.parameterType == nameof(ParameterValueType.UNSIGNED_INT))
                serializer = new ParameterNumberSerializer(false, parameter.length);
            else if (parameter.parameterType == nameof(ParameterValueType.ENUMERATION))
                serializer = new ParameterEnumSerializer(enumList(parameter));
            else if (parameter.parameterType == null || !serializers.TryGetValue(parameter.parameterType, out var type))
                return $"Parameter type {parameter.parameterType} of {parameter.name} unknown";
            else
                serializer = (ParameterSerializerBase)Activator.CreateInstance(type)!;
            serializer.PriroroValueType = parameter.parameterType;
            return new Validation<ParameterSerializerBase>(serializer).AddUnitAndLength(parameter);
        };
    }

    /// <summary>
    /// The enumCoding maps each number, as text, to its name.
    /// </summary>
    private static EnumList enumList(ParameterDto parameter)
    {
        var values = new EnumList { Name = parameter.name };
        foreach (var (number, name) in parameter.enumCoding)
            values.Add(name, int.Parse(number));
        return values;
    }
}
