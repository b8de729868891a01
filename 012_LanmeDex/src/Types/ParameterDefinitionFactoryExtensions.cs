/*
 * Turns (subsystem, number) or (subsystem, number, name) tuples into ParameterDefinitions; the int
 * is cast to byte, so 0x1FF becomes 0xFF unless overflow checking is on.
 */
namespace LanmeDex.Types;

static class ParameterDefinitionFactoryExtensions
{
	public static ParameterDefinition AsParameterDefinition
	(this (DeviceSubsystem,int,string) self)
		=> new (self.Item1, (byte)self.Item2, self.Item3);
	public static ParameterDefinition AsParameterDefinition
	(this (DeviceSubsystem,int) self)
		=> new (self.Item1, (byte)self.Item2);
}
