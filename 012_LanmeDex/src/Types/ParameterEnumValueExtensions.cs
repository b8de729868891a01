/*
 * Builds a value definition for a parameter whose value is one entry of an EnumList, using
 * ParameterEnumSerializer with a Length that defaults to 1.
 */
using NorleRo.EnumHelpers;
using LanmeDex.Parameters;

namespace LanmeDex.Types;

static class ParameterEnumValueExtensions
{
	public static ParameterValueStub ValueEnum(
		this ParameterDefinition self,
		EnumList values)
		=> ValueEnum(self, 1, values);

	public static ParameterValueStub ValueEnum(
		this ParameterDefinition self,
		int length,
		EnumList values)
		=> new Parameters.Parsers.ParameterEnumSerializer(values){Length = length}
		.AsValueDefinition(self);
}
