/*
 * Builds number value definitions for a ParameterDefinition. Each method creates a
 * ParameterNumberSerializer with a signedness and a length, can set its Range, and wraps it
 * through AsValueDefinition. ValueSigned is the only signed form. A second class offers the same
 * entry points for decimal parameters, using ParameterDoubleSerializer.
 */
using NorleRo.Types;
using LanmeDex.Parameters;

namespace LanmeDex.Types;

static class ParameterValueNumberFactoryExtension
{
	/// <summary>
	/// isSigned and length go straight to the serializer's constructor; the public methods differ
	/// only in these two values and in whether a range is set on the result.
	/// </summary>
	static Parameters.Parsers.ParameterNumberSerializer CreateSerializer(bool isSigned, int length)
		=> new(isSigned, length);
	/// <summary>
	/// Sets Range on the given serializer and returns that same object, so the call can be chained
	/// before AsValueDefinition.
	/// </summary>
	static Parameters.Parsers.ParameterNumberSerializer addValueRange(
		this Parameters.Parsers.ParameterNumberSerializer self, IntValueRange range)
	{
		self.Range = range;
		return self;
	}
	static Parameters.Parsers.ParameterNumberSerializer addUnit(
		this Parameters.Parsers.ParameterNumberSerializer self, string unit)
		=> self;

	public static ParameterValueStub ValueText(
		this ParameterDefinition self, int length)
		=> CreateSerializer(false, length)
		.AsValueDefinition(self);

	public static ParameterValueStub ValueUnsigned(
		this ParameterDefinition self, int length)
		=> CreateSerializer(false, length)
		.AsValueDefinition(self);
	public static ParameterValueStub ValueUnsigned(
		this ParameterDefinition self, int length,
		string unit)
		=> CreateSerializer(false, length)
		.addUnit(unit)
		.AsValueDefinition(self);
	/// <summary>
	/// The range is stored on the serializer before it is wrapped, so the resulting definition
	/// carries it.
	/// </summary>
	public static ParameterValueStub ValueUnsigned(
		this ParameterDefinition self, int length,
		IntValueRange valueRange)
		=> CreateSerializer(false, length)
		.addValueRange(valueRange)
		.AsValueDefinition(self);
	public static ParameterValueStub ValueUnsigned(
		this ParameterDefinition self, int length,
		string unit, IntValueRange valueRange)
		=> CreateSerializer(false, length)
		.addUnit(unit)
		.addValueRange(valueRange)
		.AsValueDefinition(self);

	public static ParameterValueStub ValueSigned(
		this ParameterDefinition self, int length)
		=> CreateSerializer(true, length)
		.AsValueDefinition(self);
}

static class ParameterValueDecimalFactoryExtension
{
	static Parameters.Parsers.ParameterDoubleSerializer CreateSerializer(bool isSigned, int length)
		=> new();
	static Parameters.Parsers.ParameterDoubleSerializer addValueRange(
		this Parameters.Parsers.ParameterDoubleSerializer self, FloatValueRange range)
		=> self;
	static Parameters.Parsers.ParameterDoubleSerializer addUnit(
		this Parameters.Parsers.ParameterDoubleSerializer self, string unit)
		=> self;

	public static ParameterValueStub ValueDecimal(
		this ParameterDefinition self, int length,
		string unit)
		=> CreateSerializer(false, length)
		.addUnit(unit)
		.AsValueDefinition(self);
	public static ParameterValueStub ValueDecimal(
		this ParameterDefinition self, int length)
		=> CreateSerializer(false, length)
		.AsValueDefinition(self);
}
