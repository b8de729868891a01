using System;
using System.Linq;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.Classes;
using static LanmeDex.Models.PriroroModels.PriroroDtos;
using static LanmeDex.Parameters.SerializerFeatures;

namespace LanmeDex.Models.PriroroModels;

/// <summary>
/// Picks the serializer of a Priroro parameter: the ParamType serializer named by its
/// parameterType. An unknown type fails, and ParameterDTOMapper drops that parameter.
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
            if (parameter.parameterType == null || !serializers.TryGetValue(parameter.parameterType, out var type))
                return $"Parameter type {parameter.parameterType} of {parameter.name} unknown";

            var serializer = (ParameterSerializerBase)Activator.CreateInstance(type)!;
            serializer.PriroroValueType = parameter.parameterType;
            return new Validation<ParameterSerializerBase>(serializer).AddUnitAndLength(parameter);
        };
    }
}
