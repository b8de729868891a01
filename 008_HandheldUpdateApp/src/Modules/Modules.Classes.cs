namespace HandheldUpdateApp.Modules;

using HandheldUpdateApp.Modules.Main;
using HandheldUpdateApp.Modules.Main.Frontend;

using Fronend.Modules;
using Fronend.Modules.Classes;
/// <summary>
/// Shared empty composite base so each module group below is its own type.
/// </summary>
internal class _placeholder : AppModule.Composite
{
	
}
/// <summary>
/// These group types add no behaviour; only their type identity separates the groups.
/// </summary>
internal class AppDomainModules : _placeholder
{
	
}
internal class FirmwareModules : _placeholder
{
}
internal class BackupModules : _placeholder
{
}
internal class FrontendModules : _placeholder
{
}
internal class ConfigurationModules : _placeholder
{
}
