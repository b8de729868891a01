/*
 * A Blazor component that renders the progress view for a device update, backup or recovery,
 * choosing its layout from the Presentation parameter and the current device activity state.
 * BuildRenderTree writes the render tree directly with hand-numbered sequence slots. Small helpers
 * open elements, buttons and bars, and each one stamps the component's CSS scope attribute. The
 * bar widths are percent strings worked out from the counters in State.Activity. The failure views
 * offer Dismiss and Retry buttons that call the activity resolver, the backup service or the
 * updater for the current Device.
 */
using static HandheldUpdateApp.Domain.AppHandles;
using Updater = HandheldUpdateApp.Domain.AppHandles.Updater;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using LanmeDex.DataModel;

namespace HandheldUpdateApp.UI.Components;

//ProgressBar : A GUI component.
//Shows current progress in update process, takes presentation mode paramter.
//Shows information about overall progress, the pipe and information obtained from the progress service at backgorund
//And an UI element (bar) for current exact subprogress at pipe


public class ProgressBar : TerminalAppView
{
    /// <summary>
    /// Added as a bare attribute on every element so the scoped stylesheet's selectors match; any
    /// element emitted without it loses the component's styles.
    /// </summary>
    const string cssScope = "b-9ke74kqgq3";

    [Inject] private CollarBackup backups { get; set; }  //To restore a recovery if it fails
    AppQueries.firmware sourceQuery => query.Firmware;
    private bool clickedEmergencyBackup;
    /// <summary>
    /// Used only by the Retry Update button in the failed UpdateProgress view.
    /// </summary>
    [Inject] private Updater Updater { get; set; }

    /// <summary>
    /// Builds a fresh resolver over the current State on each call; the render branches create one
    /// per render and capture it in their Dismiss callbacks.
    /// </summary>
    ActivityResolver getResolver() => new(State);
    public enum mode
    {
        //This component needs to know what Updta/Reset mode it is in
        UpdateProgress,
        BackupProgress,
        RecoverProgress,
        ErrorTaskBar
    }
    /// <summary>
    /// Picks which of the four branches in BuildRenderTree is rendered.
    /// </summary>
    [Parameter] public mode Presentation { get; set; }
    void resetAndDismiss()
    {
        if (appstate.Query.Main.DeviceSelected)
        {
            Device.State.Dismissed = true;
            State.NotifyChanged();
        }
        reset();
    }

    void reset()
    {
        State.Activity = new();
        State.NotifyChanged();
    }
    /// <summary>
    /// Evaluated on every read, so each use reflects State as it is at that moment of rendering.
    /// </summary>
    string progressPercent => getPercent();

    string subprogressPercent()
    {
        if (State.Activity?.SubProgress is not null)
        {
            // Without this guard, 0/0 in float arithmetic would yield NaN rather than a
            // percentage.
            if (State.Activity.SubProgress.Current == 0 && State.Activity.SubProgress.Total == 0)
                return "0%";

            // The ratio is scaled and then truncated toward zero by the int cast, e.g. 1 of 3
            // gives 33.33 and so "33%".
            var subcurrent = (int)((float)State.Activity.SubProgress.Current / (float)State.Activity.SubProgress.Total * (float)100.0);
            return $"{subcurrent}%";
        }
        return "";
    }

    string getPercent()
    {
        // Success overrides the counters, so a finished activity always shows a full bar even if
        // Current never reached Total.
        if (query.DeviceActivity.IsSuccess)
            return "100%";
        else if (State.Activity is not null)
        {
            if (State.Activity.Current == 0 && State.Activity.Total == 0)
                return "0%";

            // For example, 7 of 8 gives 87.5, which truncates to "87%"; the result is "" when
            // there is no Activity at all.
            var current = (int)((float)State.Activity.Current / (float)State.Activity.Total * (float)100.0);
            return $"{current}%";
        }
        return "";
    }



    //Actual rendering
    //----------------
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (Presentation == mode.RecoverProgress)
        {
            // Bootloader takes priority over failure here; the spinner's default text asks the
            // user to wait for plain firmware mode.
            if (Device.IsInBootloader)
            {
                //We are waiting for a device to restart in fw mode
                __builder.AddContent(0, modeSpinner());
            }
            else if (query.DeviceActivity.HasFailed)
            {
                //Only if a taskbar is already available but device activity has failed
                var resolver = getResolver();
                //Show another taskbar (red error taskbar)
                __builder.AddContent(1, errorTaskBar());
                // Sequence numbers jump by the slots each helper uses: openScoped with a class
                // takes three (2, 5, 8).
                openScoped(__builder, 2, "div", "failure");
                openScoped(__builder, 5, "section", "block dense error");
                // AddMarkupContent bypasses openScoped, so the scope attribute is interpolated
                // into the raw markup by hand.
                __builder.AddMarkupContent(8, $"<header {cssScope}>Update process aborted</header>\r\n");
                __builder.AddMarkupContent(9, $"<content class=\"span-inline\" {cssScope}><span {cssScope}>\r\nDue to an error this backup recovery process cannot be continued.\r\n</span></content>\r\n");

                openScoped(__builder, 10, "aside");
                button(__builder, 12, "dismiss", EventCallback.Factory.Create<MouseEventArgs>(this, () => { resolver.Dismiss(); }), "Dismiss");
                __builder.AddMarkupContent(17, "\r\n");
                button(__builder, 18, "retry", EventCallback.Factory.Create<MouseEventArgs>(this, () => backups.RestoreTerminal(Device)), "Retry Recovery");
                // These three closes match, in order, the aside, the section and the failure div.
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            else
            {
                // This case covers neither bootloader nor failure: the normal recovery bars.
                openScoped(__builder, 23, "div", "updateControl");
                __builder.AddContent(26, recoverProgress());
                __builder.CloseElement();
            }
        }
        else if (Presentation == mode.ErrorTaskBar)
        {
            //We are displaying only the task bar for now
            __builder.AddContent(27, errorTaskBar());
        }
        else if (Presentation == mode.BackupProgress)
        {
            openScoped(__builder, 28, "div", "updateControl");
            __builder.AddContent(31, backupProgress());
            __builder.CloseElement();
        }
        else if (Presentation == mode.UpdateProgress)
        {
            var resolver = getResolver();
            if (query.DeviceActivity.HasFailed)
            {
                __builder.AddContent(32, errorTaskBar());
                openScoped(__builder, 33, "div", "failure");
                openScoped(__builder, 36, "section", "block dense error");
                __builder.AddMarkupContent(39, $"<header {cssScope}>Update process aborted</header>\r\n");
                openScoped(__builder, 40, "content", "span-inline");
                openScoped(__builder, 43, "span");
                __builder.AddMarkupContent(45, "\r\nDue to an error this process cannot be continued. You may retry the update or continue the process at a diffrent time.\r\n");
                // The extra sentence is added only when the device state reports a saved backup.
                if (query.DeviceState.HasBackup)
                {
                    __builder.AddMarkupContent(46, $"<span {cssScope}>Any saved backups persists accross sessions. This application may be exited now.</span>");
                }
                // These closes end the span and the content element, so the aside that follows is
                // a sibling inside the section.
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(47, "\r\n");

                openScoped(__builder, 48, "aside");
                button(__builder, 50, "dismiss", EventCallback.Factory.Create<MouseEventArgs>(this, () => { resolver.Dismiss(); }), "Dismiss");
                __builder.AddMarkupContent(55, "\r\n");
                button(__builder, 56, "retry", EventCallback.Factory.Create<MouseEventArgs>(this, () => Updater.Update(Device)), "Retry Update");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            else if (query.Main.onlineInFirmware)
            {
                // Passing true changes the spinner text to ask for firmware update mode instead of
                // firmware mode.
                __builder.AddContent(61, modeSpinner(true));
            }
            else
            {
                openScoped(__builder, 62, "div", "updateControl");
                __builder.AddContent(65, updater());
                __builder.CloseElement();
            }
        }
    }



    //--------------------
    //View rendering logic
    //--------------------



    bool hasExternalBody => ChildContent is not null;

    [Parameter] public RenderFragment? ChildContent { get; set; }

    //Opens an element carrying the component's style scope and an optional class
    void openScoped(RenderTreeBuilder builder, int seq, string element, string? css = null)
    {
        builder.OpenElement(seq, element);
        if (css is null)
        {
            builder.AddAttribute(seq + 1, cssScope);
            return;
        }
        builder.AddAttribute(seq + 1, "class", css);
        builder.AddAttribute(seq + 2, cssScope);
    }

    /// <summary>
    /// This helper takes seq through seq+4 and closes its own element, so the next caller sequence
    /// is seq+5 (12 to 17, 50 to 55).
    /// </summary>
    void button(RenderTreeBuilder builder, int seq, string css, EventCallback<MouseEventArgs> onclick, string text)
    {
        builder.OpenElement(seq, "button");
        builder.AddAttribute(seq + 1, "class", css);
        builder.AddAttribute(seq + 2, "onclick", onclick);
        builder.AddAttribute(seq + 3, cssScope);
        builder.AddContent(seq + 4, text);
        builder.CloseElement();
    }

    //A single bar, filled to the given width
    void progressBar(RenderTreeBuilder builder, int seq, string progressCss, string width)
    {
        openScoped(builder, seq, "div", "progress " + progressCss);
        builder.OpenElement(seq + 3, "div");
        builder.AddAttribute(seq + 4, "class", "pr-current");
        builder.AddAttribute(seq + 5, "style", "width:" + width);
        builder.AddAttribute(seq + 6, cssScope);
        builder.CloseElement();
        builder.CloseElement();
    }

    //Status line below a bar
    void statusAside(RenderTreeBuilder builder, int seq, bool isHalted, Func<object?> info)
    {
        openScoped(builder, seq, "aside");
        if (isHalted)
        {
            builder.AddMarkupContent(seq + 2, $"<span class=\"status\" {cssScope}>Halted</span>");
        }
        else if (query.DeviceActivity.IsSuccess)
        {
            builder.AddMarkupContent(seq + 3, $"<span class=\"status\" {cssScope}>Update Finished</span>");
        }
        else
        {
            builder.AddMarkupContent(seq + 4, $"<span class=\"status\" {cssScope}>In Progress</span>\r\n");
            openScoped(builder, seq + 5, "span");
            builder.AddContent(seq + 7, info());
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// This spinner owns sequence range 66 to 82, which is distinct from all other fragments in the
    /// component.
    /// </summary>
    RenderFragment modeSpinner(bool requestBootloader = false) => __builder =>
    {
        var ready = requestBootloader ? "Firmware Update Mode" : "Firmware Mode";

        openScoped(__builder, 66, "div", "waitWrapper updateControl");
        __builder.AddMarkupContent(69, $"<div class=\"spinner\" {cssScope}></div>\r\n");
        openScoped(__builder, 70, "div", "block __wait");
        __builder.AddMarkupContent(73, $"<header {cssScope}>User Action Required</header>\r\n");
        openScoped(__builder, 74, "content");
        openScoped(__builder, 76, "span");
        __builder.AddContent(78, "The application is waiting for device to enter ");
        __builder.AddContent(79, ready);
        __builder.AddContent(80, ".");
        __builder.CloseElement();
        __builder.AddMarkupContent(81, "\r\n");
        __builder.AddMarkupContent(82, $"<span {cssScope}>Please follow below instructions</span>");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    };


    //Blank ProgressBar
    RenderFragment errorTaskBar() => __builder =>
    {
        openScoped(__builder, 83, "section", "task");
        progressBar(__builder, 86, "error", progressPercent);
        __builder.CloseElement();
    };

    //Top part of both recover and restoration
    RenderFragment backupProgress() => __builder =>
    {
        // A failed activity marks the status as Halted, while the bar class is "running" unless
        // the activity succeeded.
        var isHalted = query.DeviceActivity.HasFailed;
        var progressCss = query.DeviceActivity.IsSuccess ? "done" : "running";
        openScoped(__builder, 93, "div", "taskWrapper");
        openScoped(__builder, 96, "section", "task");
        openScoped(__builder, 99, "header");
        __builder.AddMarkupContent(101, "\r\nData Backup of ");
        __builder.AddContent(102, Device);
        __builder.CloseElement();
        // With a subprogress there are two bars: the overall percent on top and the current step's
        // percent beneath it.
        if (query.DeviceActivity.HasSuprogress)
        {
            var currentVal = getPercent();
            var subVal = subprogressPercent();
            openScoped(__builder, 103, "div", "doubleProgress");
            progressBar(__builder, 106, progressCss, currentVal);
            __builder.AddMarkupContent(113, "\r\n\r\n");
            progressBar(__builder, 114, progressCss, subVal);
            __builder.CloseElement();
        }
        else
        {
            var currentVal = getPercent();
            progressBar(__builder, 121, progressCss, currentVal);
        }
        // The lambda reads State.Activity only when statusAside calls it, which happens only in
        // the in-progress branch.
        statusAside(__builder, 128, isHalted, () => State.Activity.CurrentTaskInfo);
        __builder.CloseElement();
        __builder.CloseElement();
    };

    //Top part of both recover and restoration
    RenderFragment recoverProgress() => __builder =>
    {
        var isHalted = query.DeviceActivity.HasFailed;
        var progressCss = query.DeviceActivity.IsSuccess ? "done" : "running";
        openScoped(__builder, 136, "div", "taskWrapper");
        openScoped(__builder, 139, "section", "task");
        openScoped(__builder, 142, "header");
        __builder.AddMarkupContent(144, "\r\nData Recovery for ");
        __builder.AddContent(145, Device);
        __builder.CloseElement();
        if (query.DeviceActivity.HasSuprogress)
        {
            var currentVal = getPercent();
            var subVal = subprogressPercent();
            openScoped(__builder, 146, "div", "doubleProgress");
            progressBar(__builder, 149, progressCss, currentVal);
            __builder.AddMarkupContent(156, "\r\n\r\n");
            progressBar(__builder, 157, progressCss, subVal);
            __builder.CloseElement();
        }
        else
        {
            var currentVal = getPercent();
            progressBar(__builder, 164, progressCss, currentVal);
        }
        statusAside(__builder, 171, isHalted, () => State.Activity.CurrentTaskInfo);
        __builder.CloseElement();
        __builder.CloseElement();
    };



    //The updater bar, built in its own fragment
    RenderFragment updater() => __builder =>
    {
        // The updater shows a single bar under an empty header, and it never shows a subprogress
        // bar.
        var isHalted = query.DeviceActivity.HasFailed;
        var progressCss = query.DeviceActivity.IsSuccess ? "done" : "running";
        openScoped(__builder, 179, "div", "taskWrapper");
        openScoped(__builder, 182, "section", "task");
        __builder.AddMarkupContent(185, $"<header {cssScope}></header>\r\n");

        progressBar(__builder, 186, progressCss, progressPercent);
        __builder.AddMarkupContent(193, "\r\n");

        // In place of task info, the status line repeats the overall percentage.
        statusAside(__builder, 194, isHalted, () => progressPercent);
        __builder.CloseElement();
        __builder.CloseElement();
    };


}
