namespace HandheldUpdateApp.Modules;
using System.Runtime.Loader;

using Fronend.Modules.Classes;

using HandheldUpdateApp.Modules.Main.Frontend;
using HandheldUpdateApp.Classes;
using static HandheldUpdateApp.Domain.AppHandles;
