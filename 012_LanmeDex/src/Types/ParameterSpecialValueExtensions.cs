/*
 * Creates a serializer of type TType with its parameterless constructor, optionally sets its
 * Length, and turns it into a value definition; a TType without such a constructor makes
 * Activator.CreateInstance throw.
 */
using LanmeDex.Parameters;

namespace LanmeDex.Types;

static class ParameterSpecialValueExtensions
{
	public static ParameterValueStub Value<TType>(
		this ParameterDefinition self)
		where TType : ParameterSerializerBase
	{
		var p = (TType)Activator.CreateInstance(typeof(TType))!;
		return p.AsValueDefinition(self);
	}

	public static ParameterValueStub Value<TType>(
		this ParameterDefinition self,
		int length, string unit = "")
		where TType : ParameterSerializerBase
	{
		var p = (TType)Activator.CreateInstance(typeof(TType))!;
		if(p is not null)
		{
			p.Length = length;
		}
		return p.AsValueDefinition(self);
	}
}
