/*
 * Wraps a serializer in a ParameterValueDefinition and pairs it with a parameter definition as a
 * ParameterValueStub.
 */
using LanmeDex.DataTypes;
using LanmeDex.Parameters;

namespace LanmeDex.Types;

public static class ParameterSerializableExtensions
{
	public static ParameterValueStub AsValueDefinition(this ParameterSerializerBase self, ParameterDefinition p)
	{
		return new(p, new ParameterValueDefinition(self));
	}
}
