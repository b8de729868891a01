/*
 * Renders the error card for a failed firmware update, backup or backup restore, with the layout
 * chosen by the Presentation parameter. For backup and restore errors, GetError decides whether
 * the failure looks like a lost connection. If it does, offlineError replaces the titled header;
 * otherwise alertHeader shows a title above the current State.Activity.Error text. Buttons and
 * links either hand a dismiss to an ActivityResolver built over State, or ask the injected backup
 * service to retry the backup or restore on Device. The update layout instead shows a dismiss link
 * or restart-key instructions, chosen by NeedsDismissal, above a TerminalScreen in its
 * flash-process view.
 */
using HandheldUpdateApp.Classes;
using HandheldUpdateApp.Domain;
using static HandheldUpdateApp.Domain.AppHandles;
using Updater = HandheldUpdateApp.Domain.AppHandles.Updater;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

using System;
using System.Linq;
using System.Threading.Tasks;

#nullable enable
namespace HandheldUpdateApp.UI.Components;

public class ErrorPage : TerminalAppView
{
    /// <summary>
    /// Added as a valueless attribute to every element, including those inside raw markup strings,
    /// so that style rules keyed to it match this component's output.
    /// </summary>
    private const string Scope = "b-ffy70e53cs";

    [Inject]
    Updater Updater { get; set; }
    /// <summary>
    /// Supplies BackupTerminal and RestoreTerminal, which the two retry buttons call with Device.
    /// </summary>
    [Inject]
    CollarBackup Backups { get; set; }
    /// <summary>
    /// None means there is no active error; Offline and Other split real errors by whether the
    /// device appears disconnected.
    /// </summary>
    public enum errorState { Offline, Other, None };
    public enum mode { UpdateError, BackupError, RestoreError };

    /// <summary>
    /// Builds a fresh resolver over the shared State on every call, so each dismiss click works on
    /// the State held at click time.
    /// </summary>
    private ActivityResolver getResolver() => new ActivityResolver(State);

    [Parameter]
    public mode Presentation { get; set; }

    /// <summary>
    /// When null, GetError works out the state from the live activity instead of using this
    /// override.
    /// </summary>
    [Parameter]
    public errorState? ErrorType { get; set; }
    /// <summary>
    /// Checks in priority order: an explicit ErrorType wins, then no error on query.DeviceActivity
    /// gives None, then the offline flag or offline wording gives Offline, and anything else is
    /// Other. Example: ErrorType is null, an error is present, DeviceOffline is false and the text
    /// is "Port UNAVAILABLE"; offlineText matches regardless of case, so the result is Offline.
    /// </summary>
    private errorState GetError()
    {
        if (ErrorType.HasValue) return ErrorType.Value;
        if (!query.DeviceActivity.HasError) return errorState.None;
        if (query.Main.DeviceOffline || offlineText()) return errorState.Offline;
        return errorState.Other;
    }
    /// <summary>
    /// Matches the word anywhere in the error message, ignoring case. A message saying something is
    /// unavailable therefore counts as a lost connection even when the offline flag is not set.
    /// </summary>
    private bool offlineText() => State.Activity.Error.Contains("unavailable", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// True only for the HHTV6_Serial board type. Such a device gets a clickable dismiss link in
    /// the update layout instead of the on-device restart instructions.
    /// </summary>
    public bool NeedsDismissal => State.Selected.PCBType == TypePCB.HHTV6_Serial;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", base.Name);
        builder.AddAttribute(2, Scope);
        if (Presentation == mode.UpdateError)
        {
            // Read once here for the key-label choice in the restart instructions below.
            TerminalDevice device = Device;
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "errorCard --colored");
            builder.AddAttribute(5, Scope);
            builder.AddContent(6, alertHeader("Update Error"));
            builder.AddMarkupContent(7, "\r\n            \r\n            ");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "updateError --dotted");
            builder.AddAttribute(10, Scope);
            builder.OpenElement(11, "section");
            builder.AddAttribute(12, Scope);
            builder.AddMarkupContent(13, $"<span class=\"--explain\" {Scope}>\r\n                        The firmware update was unsuccessful and cannot be continued. A <strong {Scope}>manual hardware reset</strong> needs to performed. \r\n                    </span>");
            if (NeedsDismissal)
            {
                builder.OpenElement(14, "span");
                // Same effect as getResolver: on click, DismissError is called on a new resolver
                // built over State.
                builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => new ActivityResolver(State).DismissError())));
                builder.AddAttribute(16, "class", "--instruction dismiss");
                builder.AddAttribute(17, Scope);
                builder.AddContent(18, "Click here to Dismiss Error");
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(19, "span");
                builder.AddAttribute(20, "class", "--instruction");
                builder.AddAttribute(21, Scope);
                builder.AddMarkupContent(22, "\r\n                            Please press [START] and then ");
                // OldCasing picks the key label: devices it reports true for restart with [F10],
                // all others with [F1].
                builder.AddContent(23, TerminalQuery.OldCasing(device) ? "[F10]" : "[F1]");
                builder.AddMarkupContent(24, $" <br {Scope}> \r\n                            on your device to restart update\r\n                            \r\n                        ");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(25, "\r\n\r\n                ");
            // The flash-process screen appears below the message in both the dismiss case and the
            // key-instruction case.
            builder.OpenComponent<TerminalScreen>(26);
            builder.AddComponentParameter(27, nameof(TerminalScreen.Presentation), TerminalScreen.Screen.FlashProcess);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
        else if (Presentation == mode.BackupError)
        {
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "errorCard");
            builder.AddAttribute(30, Scope);
            // Offline errors get the connection checklist in place of the titled header and
            // message. The Dismiss and Retry buttons below are rendered in either case.
            if (GetError() == errorState.Offline)
            {
                builder.AddContent(31, offlineError());
            }
            else
            {
                builder.AddContent(32, alertHeader("Backup Error"));
                builder.AddMarkupContent(33, $"<div class=\"subtext\" {Scope}><p {Scope}>\r\n                        The backup of current device has failed. You may reattempt the process.\r\n                    </p></div>");
            }
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "resolve backup");
            builder.AddAttribute(36, Scope);
            builder.OpenElement(37, "nav");
            builder.AddAttribute(38, "class", "options");
            builder.AddAttribute(39, Scope);
            builder.OpenElement(40, "button");
            builder.AddAttribute(41, "class", "dismiss secondary");
            // EventCallback.Factory ties the handler to this component as receiver. The Action
            // form suits the synchronous dismiss, while the retry buttons use Func<Task> so the
            // callback awaits the asynchronous work.
            builder.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => getResolver().DismissError())));
            builder.AddAttribute(43, Scope);
            builder.AddContent(44, "Dismiss");
            builder.CloseElement();
            builder.AddMarkupContent(45, "\r\n                    ");
            builder.OpenElement(46, "button");
            builder.AddAttribute(47, "class", "retry primary");
            // Retries the backup of the current Device through the injected service; the event
            // callback awaits the returned task.
            builder.AddAttribute(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => Backups.BackupTerminal(Device))));
            builder.AddAttribute(49, Scope);
            builder.AddContent(50, "Retry Backup");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        else if (Presentation == mode.RestoreError)
        {
            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "class", "errorCard");
            builder.AddAttribute(53, Scope);
            // Uses the same offline check as the backup layout. The non-offline header reuses the
            // "Backup Error" title, with restore-specific wording beneath it.
            if (GetError() == errorState.Offline)
            {
                builder.AddContent(54, offlineError());
            }
            else
            {
                builder.AddContent(55, alertHeader("Backup Error"));
                builder.AddMarkupContent(56, $"<div class=\"subtext\" {Scope}><p {Scope}>\r\n                        The backup recovery of current device has failed. You may reattempt the process.\r\n                    </p></div>");
            }
            builder.OpenElement(57, "div");
            builder.AddAttribute(58, "class", "resolve recover");
            builder.AddAttribute(59, Scope);
            builder.OpenElement(60, "nav");
            builder.AddAttribute(61, "class", "options");
            builder.AddAttribute(62, Scope);
            builder.OpenElement(63, "button");
            builder.AddAttribute(64, "class", "dismiss secondary");
            builder.AddAttribute(65, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => getResolver().DismissError())));
            builder.AddAttribute(66, Scope);
            builder.AddContent(67, "Dismiss");
            builder.CloseElement();
            builder.AddMarkupContent(68, "\r\n                    ");
            builder.OpenElement(69, "button");
            builder.AddAttribute(70, "class", "retry primary");
            // Calls RestoreTerminal rather than BackupTerminal, again with Device.
            builder.AddAttribute(71, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => Backups.RestoreTerminal(Device))));
            builder.AddAttribute(72, Scope);
            builder.AddContent(73, "Retry Recovery");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        else
        {
            // Reached only for a Presentation value outside the three named modes. For example,
            // (mode)5 on this class renders "Unimplemented ErrorPage page: 5", because an
            // undefined enum value formats as its number.
            string presentation = $"{Presentation}";
            string typeName = GetType().Name ?? "";
            builder.OpenElement(74, "h1");
            builder.AddAttribute(75, Scope);
            builder.AddContent(76, "Unimplemented ");
            builder.AddContent(77, typeName);
            builder.AddContent(78, " page: ");
            builder.AddContent(79, presentation);
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Builds a bad-alert box titled with the given word plus " Error" above the current
    /// State.Activity.Error text; for example, "Backup" gives the title "Backup Error".
    /// </summary>
    private RenderFragment exception(string what) => builder =>
    {
        builder.OpenElement(80, "div");
        builder.AddAttribute(81, "class", "alert bad");
        builder.AddAttribute(82, Scope);
        builder.AddMarkupContent(83, $"<div class=\"icon mdi mdi-alert-circle-outline\" {Scope}></div>\r\n                ");
        builder.OpenElement(84, "header");
        builder.AddAttribute(85, Scope);
        builder.OpenElement(86, "div");
        builder.AddAttribute(87, "class", "text");
        builder.AddAttribute(88, Scope);
        builder.AddContent(89, what);
        builder.AddContent(90, " Error");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(91, "\r\n\r\n                ");
        builder.OpenElement(92, "content");
        builder.AddAttribute(93, Scope);
        builder.OpenElement(94, "div");
        builder.AddAttribute(95, "class", "exception");
        builder.AddAttribute(96, Scope);
        builder.OpenElement(97, "span");
        builder.AddAttribute(98, "class", "--text");
        builder.AddAttribute(99, Scope);
        builder.AddContent(100, State.Activity.Error);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    };

    /// <summary>
    /// Builds the alert layout used by the update layout and by the non-offline backup and restore
    /// layouts. It shows an alert icon, the given title, and beneath it the current
    /// State.Activity.Error text, so the raw error message appears under the caller's title.
    /// </summary>
    private RenderFragment alertHeader(string title) => builder =>
    {
        builder.OpenElement(101, "div");
        builder.AddAttribute(102, "class", "alertHeader alert__layout");
        builder.AddAttribute(103, Scope);
        builder.AddMarkupContent(104, $"<div class=\"icon mdi mdi-alert-circle-outline\" {Scope}></div>\r\n            ");
        builder.OpenElement(105, "header");
        builder.AddAttribute(106, Scope);
        builder.OpenElement(107, "div");
        builder.AddAttribute(108, "class", "text");
        builder.AddAttribute(109, Scope);
        builder.AddContent(110, title);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(111, "\r\n\r\n            ");
        builder.OpenElement(112, "content");
        builder.AddAttribute(113, Scope);
        builder.OpenElement(114, "div");
        builder.AddAttribute(115, "class", "exception");
        builder.AddAttribute(116, Scope);
        builder.OpenElement(117, "span");
        builder.AddAttribute(118, "class", "--text");
        builder.AddAttribute(119, Scope);
        builder.AddContent(120, State.Activity.Error);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    };

    /// <summary>
    /// Builds the lost-connection message box. The device named in it comes from State.Selected
    /// rather than Device, and a fixed checklist of things to verify follows the name.
    /// </summary>
    private RenderFragment offlineError() => builder =>
    {
        TerminalDevice device = State.Selected;
        builder.OpenElement(121, "div");
        builder.AddAttribute(122, "class", "messageBox");
        builder.AddAttribute(123, Scope);
        builder.OpenElement(124, "content");
        builder.AddAttribute(125, Scope);
        builder.AddMarkupContent(126, $"<div class=\"icon mdi mdi-connection\" {Scope}></div>\r\n                ");
        builder.OpenElement(127, "section");
        builder.AddAttribute(128, "class", "text");
        builder.AddAttribute(129, Scope);
        builder.OpenElement(130, "span");
        builder.AddAttribute(131, Scope);
        builder.AddMarkupContent(132, "\r\n                        Connection to ");
        // The object overload adds the device's string form as escaped text.
        builder.AddContent(133, (object)device);
        builder.AddMarkupContent(134, " has been lost. Please ensure that the device\r\n                    ");
        builder.CloseElement();
        builder.AddMarkupContent(135, "\r\n\r\n                    ");
        builder.AddMarkupContent(136, $"<ul class=\"fix\" {Scope}><li {Scope}>is plugged in correctly</li>\r\n                        <li {Scope}>is turned on</li></ul>");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    };
}
