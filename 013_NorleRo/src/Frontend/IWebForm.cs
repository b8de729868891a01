/*
 * Contract for a web-based form that exposes its host control, a developer-tools hook, a settable
 * callback receiving a sequence of strings on drag-and-drop, a USB change signal and its disposal
 * scope.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Buffers;
using System.IO.Compression;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
using NorleRo.CleanUp;
using NorleRo.Reactive;

namespace NorleRo.Frontend;

public interface IWebForm
{
    IHostControl HostControl { get; }
    DevToolsHook DevToolsHook { get; }
    Action<IEnumerable<string>> OnDragAndDrop { get; set; }
    Reactive.ISignal USBChanged { get; }
    IScope Scope { get; }
}
