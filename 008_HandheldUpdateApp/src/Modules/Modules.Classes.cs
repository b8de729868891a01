/*
 * Declares empty composite module types: ModuleGroup adds nothing to AppModule.Composite, and its
 * five subclasses differ from each other only by type.
 */
namespace HandheldUpdateApp.Modules;

using HandheldUpdateApp.Modules.Main;
using HandheldUpdateApp.Modules.Main.Frontend;

using Fronend.Modules;
using Fronend.Modules.Classes;
internal class ModuleGroup : AppModule.Composite
{
	
}
internal class AppDomainModules : ModuleGroup
{
	
}
internal class FirmwareModules : ModuleGroup
{
}
internal class BackupModules : ModuleGroup
{
}
internal class FrontendModules : ModuleGroup
{
}
internal class ConfigurationModules : ModuleGroup
{
}
