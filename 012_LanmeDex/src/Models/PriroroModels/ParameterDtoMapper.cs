/*
 * Turns Priroro DTOs into parameter objects and a category tree. Subsystems are resolved first;
 * then each usable parameter DTO gets a definition, access rules and a serializer, and is added to
 * a list and inserted into the tree. The list, the sorted tree and a category table are returned
 * together. The parameter loop looks up subsystems, so the subsystems dictionary must be filled
 * before it runs.
 */
using System.Runtime.Versioning;
using static LanmeDex.Models.PriroroModels.PriroroDtos;
using LanmeDex.DataTypes;
using LanmeDex.Models.PriroroModels;
using LanmeDex.Parameters;
using LanmeDex.Parameters.PriroroModels;
using static LanmeDex.Parameters.SerializerFeatures;
using LanmeDex.Types;
using NorleRo;
using NorleRo.Extensions;
using NorleRo.Interfaces;

namespace LanmeDex.Models.PriroroModels;

public class ParameterDTOMapper
{
    public class Result
    {
        public required PriroroParameter.Group[] Table { get; init; }
        public Parameter[] ParsedParameters { get; init; } = [];

        public ParameterNode TreeRoot { get; init; } = new();
    }


    /// <summary>
    /// Maps subsystem DTO ids to enum values. It is an instance field, so entries from earlier
    /// calls remain and are overwritten when an id repeats.
    /// </summary>
    private Dictionary<string, DeviceSubsystem> subsystems = new();

    public Result MapPriroroParameter()
    {
        return MapPriroroParameter(PriroroDtos.LoadCachedDTOs(), PriroroDtos.LoadParameterDtos());
    }

    internal Result MapPriroroParameter(PriroroDtos dtos, IEnumerable<ParameterDto>? _parameter)
    {
        List<Parameter> parameters = new();

        foreach (var defined in dtos.subsystemDtos)
        {
            // A subsystem identifier that cannot be resolved to a DeviceSubsystem aborts the whole
            // mapping.
            if (NorleRo.EnumHelpers.Enums.TryGetValue<DeviceSubsystem>(defined.identifier, out var subsystem))
                subsystems.AddOrUpdate(defined.id, subsystem);
            else
                throw new Exception($"Priroro Subsystem {defined.name} {defined.id} undefined");
        }

        var _ = string.Join("\n", dtos.deviceTypeDtos.Select(s => $"{s.name} 0x{s.identifier:X2}"));

        parameters = new();


        var treeParser = ParameterTreeCompiler.Create(dtos);
        var parser = SerializerFactory.Create(dtos);

        // An explicit parameter list replaces the DTO set's own list; passing null falls back to
        // it.
        foreach (var param in _parameter ?? dtos.parameterDtos)
        {
            // Parameters without a value, with "obsolete" anywhere in their name in any casing, or
            // without a category are left out.
            if (param.value == null)
            {
                continue;
            }

            if (param.name.Contains("obsolete", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            if (param.categoryId == null)
            {
                continue;
            }


            var def = new ParameterDefinition(subsystems.ReturnOrThrow(param.subsystemId), (byte)param.identifier)
                .Named(param.name);


            // User write access needs both the write flag and availability as a user parameter;
            // guest visibility alone marks a user parameter.
            var accessDef = new ParameterAccessDefinition
            {
                IsUserParam = param.visibility == "GUEST",
                UserWrite = param.write && param.isAvailableAsUserParameter,
                Write = param.write,
            };

            ParameterSerializerBase? valueDef = null;

            // A serializer that throws drops only this parameter, and the loop goes on.
            try
            {
                valueDef = (ParameterSerializerBase?)parser(param);
            }
            catch (System.Exception e)
            {
                continue;
            }

            var parameter = new Parameter(def)
            {
                Access = accessDef,
                Description = param.description,
                ValueDefinition = new ParameterValueDefinition(valueDef),
            };

            parameters.Add(parameter);
            // Insert throws when the category and subcategory pair is unknown, which ends the
            // mapping.
            treeParser.Insert(param, parameter);
        }


        ParameterLookupFileGenerator.Compile(parameters);

        return new Result()
        {
            ParsedParameters = parameters.ToArray(),
            TreeRoot = treeParser.Compile(),
            Table = PriroroParameter.CreateCategoryTree(dtos.subsystemDtos, _parameter),
        };
    }

    private record Node(string Name) : EntryRecord(Name)
    {
        public record Value(ParameterDto Parameter) : Node(Parameter.name);

        public record Group(string Name) : Node(Name)
        {
            public Node[] ChildElements = [];
        }
    }
}
