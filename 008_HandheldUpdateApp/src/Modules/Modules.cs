namespace HandheldUpdateApp.Modules;
using System.Runtime.Loader;

using Fronend.Modules.Classes;
using Fronend.Modules.Main;

using HandheldUpdateApp.FrontEnd;
using HandheldUpdateApp.Modules.Main.Backups;
using HandheldUpdateApp.Modules.Main.Frontend;
using HandheldUpdateApp.Modules.Main.Configuration;
using HandheldUpdateApp.Classes;
using HandheldUpdateApp.Domain.AppHandles;
using HandheldUpdateApp.Modules.Main.TerminalStatus;
