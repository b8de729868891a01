using FrontEnd.Razor.WinForms;
using Fronend.Modules;
using Fronend.Modules.Classes;
using HandheldUpdateApp.Classes;
using HandheldUpdateApp.Modules;
using HandheldUpdateApp.Modules.Debugging;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Concurrent;
using System.Security.Cryptography.Pkcs;
using DallaDex.Configuration;
using NorleRo;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Formating;

namespace HandheldUpdateApp.Domain;
