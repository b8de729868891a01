/*
 * Builds value definitions for memory parameters: a size is an enum choice of Length 1, and a
 * block uses ParamType.MemoryBlock with the given BlockSize.
 */
using NorleRo.EnumHelpers;
using LanmeDex.Parameters;

namespace LanmeDex.Types;

static class ParameterMemoryFactoryExtensions
{
	public static ParameterValueStub ValueMemorySize(this ParameterDefinition self, EnumList values)
		=> self.ValueEnum(1, values);

	public static ParameterValueStub ValueMemoryBlock(this ParameterDefinition self, int BlockSize)
		=> new ParamType.MemoryBlock(){ BlockSize = BlockSize }
		.AsValueDefinition(self);
}
