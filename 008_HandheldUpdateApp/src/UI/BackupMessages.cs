/*
 * Renders a device backup and recovery status panel as a Blazor component, picking its markup from
 * the Presentation parameter and from live state read through the inherited appstate. The backup
 * query, device state and activity worker are read again on every render, so the output follows
 * whatever state holds when BuildRenderTree runs. In RequireBackup mode a prompt offering a backup
 * may be drawn. A switch then adds the progress view (bootloader wait, halted, working) or the
 * result view (success, or an error with retry and abort). Buttons either start a backup or
 * restore of the inherited Device through the injected CollarBackup handle, or dismiss the
 * activity through an ActivityResolver.
 */
namespace HandheldUpdateApp.UI
{
    using System;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using Binding = TerminalUpdater.Binding;

    /// <summary>
    /// Panel component built on TerminalAppView, from which it takes Device and appstate; every
    /// view is wrapped in one outer div that carries the CollarBackup layout class.
    /// </summary>
    public class BackupMessages : TerminalAppView
    {
        /// <summary>
        /// Only Progress, Result and RequireBackup add content; Backup and Information leave just
        /// the empty wrapper div.
        /// </summary>
        public enum mode { Progress, Backup, Result, Information, RequireBackup }

        /// <summary>
        /// Set by the parent component; it defaults to Backup, so a parent that leaves it unset
        /// gets an empty wrapper.
        /// </summary>
        [Microsoft.AspNetCore.Components.Parameter]
        public mode Presentation { get; set; } = mode.Backup;

        /// <summary>
        /// Supplied by dependency injection; every backup, retry and restore button calls into it,
        /// so the service must be registered.
        /// </summary>
        [Microsoft.AspNetCore.Components.Inject]
        private Domain.AppHandles.CollarBackup Backup { get; set; }

        /// <summary>
        /// Read fresh on each access; IsRestore picks between "recovery" and "backup" wording, and
        /// HasErrors and IsActive pick the progress branch.
        /// </summary>
        private AppQueries.backup Query => appstate.Query.Backups;

        /// <summary>
        /// Gives the activity error and CurrentTaskInfo texts shown inside the working step of the
        /// progress view.
        /// </summary>
        private IActivityWorker State => appstate.Value.Activity;

        /// <summary>
        /// Its flags hasBackupError, HasBackup, MustBackup and WantsBackup decide which backup
        /// prompt RequireBackup mode shows.
        /// </summary>
        private AppQueries.device deviceState => appstate.Query.DeviceState;

        /// <summary>
        /// Reads the same Error as State.Error and is shown both in the halted progress view and in
        /// the failed result view.
        /// </summary>
        private string activityError => appstate.Value.Activity.Error;
        /// <summary>
        /// Builds a new resolver over the current appstate value on every call; the Result view
        /// makes one per render, and its dismiss handler keeps that instance.
        /// </summary>
        private ActivityResolver getResolver()
        {
            return new ActivityResolver(appstate.Value);
        }

        /// <summary>
        /// Sequence numbers are fixed per call site and never depend on the branch taken, so the
        /// renderer can diff renders; the repeated b-v64vid6fmx attribute is the scope marker that
        /// lets the component's isolated stylesheet match these elements.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The outer div is opened before any branch and closed at the end of the method, so
            // every branch below must close each element it opens.
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "CollarBackup --layout");
            __builder.AddAttribute(2, "b-v64vid6fmx");
            // The prompts are checked in order: an unfinished earlier backup first, then an
            // existing backup, then a required one; if none of the flags holds, the prompt renders
            // nothing.
            if (Presentation == mode.RequireBackup)
            {
                // A failed earlier backup wins even when MustBackup is also true, so the user is
                // asked to resume it rather than start fresh.
                if (deviceState.hasBackupError)
                {
                    __builder.OpenElement(3, "section");
                    __builder.AddAttribute(4, "class", "mustBackup card");
                    __builder.AddAttribute(5, "b-v64vid6fmx");
                    __builder.AddMarkupContent(6, "<header class=\"iconMessage neutral\" b-v64vid6fmx><div class=\"icon mdi mdi-information-outline\" b-v64vid6fmx></div>\r\n                    <span b-v64vid6fmx>Failed Backup of stored collar data</span></header>\r\n\r\n                ");
                    __builder.OpenElement(7, "content");
                    // The name-only overload adds class with no value.
                    __builder.AddAttribute(8, "class");
                    __builder.AddAttribute(9, "b-v64vid6fmx");
                    __builder.OpenElement(10, "button");
                    __builder.AddAttribute(11, "class", "primary __sizeMain");
                    // The mouse event args are ignored; because the callback is created with this
                    // as receiver, the component re-renders once the handler finishes.
                    __builder.AddAttribute(12, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, (_) => Backup.BackupTerminal(Device)));
                    __builder.AddAttribute(13, "b-v64vid6fmx");
                    __builder.AddContent(14, "Resume Backup now");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(15, "\r\n                    ");
                    __builder.AddMarkupContent(16, "<span class=\"--align\" b-v64vid6fmx>A previous backup has not been completed.</span>");
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                else if (deviceState.HasBackup)
                {
                    // When a backup already exists no prompt is shown, only an empty marker div
                    // for styling.
                    __builder.AddMarkupContent(17, "<div class=\"hasBackup\" b-v64vid6fmx></div>");
                }
                else if (deviceState.MustBackup)
                {
                    // WantsBackup selects a carded alert with a warning header; otherwise a plain
                    // section holds only the button and the explanation.
                    if (deviceState.WantsBackup)
                    {
                        __builder.OpenElement(18, "section");
                        __builder.AddAttribute(19, "class", "mustBackup card");
                        __builder.AddAttribute(20, "b-v64vid6fmx");
                        __builder.AddMarkupContent(21, "<header class=\"iconMessage bad\" b-v64vid6fmx><div class=\"icon mdi mdi-alert-outline\" b-v64vid6fmx></div>\r\n                        <span b-v64vid6fmx>Backup of stored collars neccessary</span></header>\r\n\r\n                    ");
                        __builder.OpenElement(22, "content");
                        __builder.AddAttribute(23, "class");
                        __builder.AddAttribute(24, "b-v64vid6fmx");
                        __builder.OpenElement(25, "button");
                        __builder.AddAttribute(26, "class", "primary __sizeMain");
                        // Same action as the resume button: a fresh backup of the current Device.
                        __builder.AddAttribute(27, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, (_) => Backup.BackupTerminal(Device)));
                        __builder.AddAttribute(28, "b-v64vid6fmx");
                        __builder.AddContent(29, "Perform Backup now");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(30, "\r\n                        ");
                        __builder.AddMarkupContent(31, "<span class=\"--align\" b-v64vid6fmx>Due to changes in the data management a backup of stored collar data is neccessary.</span>");
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    else
                    {
                        __builder.OpenElement(32, "section");
                        __builder.AddAttribute(33, "class", "mustBackup");
                        __builder.AddAttribute(34, "b-v64vid6fmx");
                        __builder.OpenElement(35, "content");
                        __builder.AddAttribute(36, "class");
                        __builder.AddAttribute(37, "b-v64vid6fmx");
                        __builder.OpenElement(38, "button");
                        __builder.AddAttribute(39, "class", "primary __sizeMain");
                        // Same action as the carded prompt, without the card styling or the alert
                        // header.
                        __builder.AddAttribute(40, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, (_) => Backup.BackupTerminal(Device)));
                        __builder.AddAttribute(41, "b-v64vid6fmx");
                        __builder.AddContent(42, "Perform Backup now");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(43, "\r\n                        ");
                        __builder.AddMarkupContent(44, "<span b-v64vid6fmx>Due to changes in the data management a backup of stored collar data is neccessary</span>");
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                }
            }
            // Runs after the prompt block for every mode; RequireBackup and Information have no
            // case, so for them the switch adds nothing.
            switch (Presentation)
            {
                case mode.Progress                                                   :
                    {
                        // For example, with IsRestore true the heading reads "Running recovery of
                        // device data"; with false it reads "Running backup of device data".
                        string backuporRestore = Query.IsRestore ? "recovery" : "backup";
                        __builder.OpenElement(45, "header");
                        __builder.AddAttribute(46, "class", "progress");
                        __builder.AddAttribute(47, "b-v64vid6fmx");
                        __builder.OpenElement(48, "strong");
                        __builder.AddAttribute(49, "b-v64vid6fmx");
                        __builder.AddContent(50, "Running ");
                        __builder.AddContent(51, backuporRestore);
                        __builder.AddContent(52, " of device data");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(53, "\r\n            ");
                        __builder.AddMarkupContent(54, "<content b-v64vid6fmx><span b-v64vid6fmx></span></content>");
                        __builder.CloseElement();
                        // Branch order is bootloader wait, then halted on errors, then working; if
                        // the device is not in the bootloader, has no errors and is not active,
                        // only the heading is shown.
                        if (Device.IsInBootloader)
                        {
                            // Inserts the fragment built by waitFirmware, which uses its own range
                            // of sequence numbers starting at 153.
                            __builder.AddContent(55, waitFirmware());
                        }
                        else if (Query.HasErrors)
                        {
                            // Halted view: states which operation stopped, shows the activity
                            // error and lists the connection checks for the user.
                            __builder.OpenElement(56, "section");
                            __builder.AddAttribute(57, "class", "halted");
                            __builder.AddAttribute(58, "b-v64vid6fmx");
                            __builder.OpenElement(59, "div");
                            __builder.AddAttribute(60, "class", "step");
                            __builder.AddAttribute(61, "b-v64vid6fmx");
                            __builder.AddMarkupContent(62, "<i b-v64vid6fmx></i>\r\n                    ");
                            __builder.OpenElement(63, "header");
                            __builder.AddAttribute(64, "b-v64vid6fmx");
                            __builder.AddContent(65, backuporRestore);
                            __builder.AddContent(66, " on halt");
                            __builder.CloseElement();
                            __builder.AddMarkupContent(67, "\r\n                    ");
                            __builder.OpenElement(68, "content");
                            __builder.AddAttribute(69, "class", "error");
                            __builder.AddAttribute(70, "b-v64vid6fmx");
                            __builder.OpenElement(71, "header");
                            __builder.AddAttribute(72, "b-v64vid6fmx");
                            // Shows the text of the activity error, which can be empty or null if
                            // the worker has not set it.
                            __builder.AddContent(73, activityError);
                            __builder.CloseElement();
                            __builder.AddMarkupContent(74, "\r\n                        ");
                            __builder.AddMarkupContent(75, "<ul class=\"bulletPoints\" b-v64vid6fmx>\r\n                            Please make sure that the device\r\n                            <li b-v64vid6fmx>is still plugged in correctly</li>\r\n                            <li b-v64vid6fmx>is still turned on</li></ul>");
                            __builder.CloseElement();
                            __builder.CloseElement();
                            __builder.AddMarkupContent(76, "\r\n\r\n                ");
                            __builder.AddMarkupContent(77, "<aside b-v64vid6fmx><span b-v64vid6fmx>Device will continue to retry</span>\r\n                    <button b-v64vid6fmx>Retry manually</button>\r\n                    <button b-v64vid6fmx>Abort proces</button></aside>");
                            __builder.CloseElement();
                        }
                        else if (Query.IsActive)
                        {
                            // Working view, reached only when the first HasErrors check was false.
                            __builder.OpenElement(78, "section");
                            __builder.AddAttribute(79, "class", "working");
                            __builder.AddAttribute(80, "b-v64vid6fmx");
                            __builder.OpenElement(81, "div");
                            __builder.AddAttribute(82, "class", "step");
                            __builder.AddAttribute(83, "b-v64vid6fmx");
                            __builder.AddMarkupContent(84, "<i b-v64vid6fmx></i>\r\n                    ");
                            __builder.AddMarkupContent(85, "<header b-v64vid6fmx>Backup in progress</header>\r\n                    ");
                            __builder.OpenElement(86, "content");
                            __builder.AddAttribute(87, "b-v64vid6fmx");
                            // Reads HasErrors again inside the working step; when it is set, the
                            // worker's error replaces the current task text.
                            if (Query.HasErrors)
                            {
                                __builder.OpenElement(88, "div");
                                __builder.AddAttribute(89, "class", "--error");
                                __builder.AddAttribute(90, "b-v64vid6fmx");
                                __builder.AddContent(91, State.Error);
                                __builder.CloseElement();
                            }
                            else
                            {
                                __builder.OpenElement(92, "div");
                                __builder.AddAttribute(93, "class", "--running");
                                __builder.AddAttribute(94, "b-v64vid6fmx");
                                // Shows the description of the task the worker is currently
                                // running.
                                __builder.AddContent(95, State.CurrentTaskInfo);
                                __builder.CloseElement();
                            }
                            __builder.CloseElement();
                            __builder.CloseElement();
                            __builder.CloseElement();
                            // The do-not-disconnect notice is added only beside the working view,
                            // not in the halted or bootloader views.
                            __builder.OpenElement(96, "section");
                            __builder.AddAttribute(97, "class", "blurb backup");
                            __builder.AddAttribute(98, "b-v64vid6fmx");
                            __builder.OpenElement(99, "span");
                            __builder.AddAttribute(100, "b-v64vid6fmx");
                            __builder.AddContent(101, "Please do not disconnect device while the ");
                            __builder.AddContent(102, backuporRestore);
                            __builder.AddContent(103, " process is running");
                            __builder.CloseElement();
                            __builder.CloseElement();
                        }
                        break;
                    }
                // Backup mode adds nothing beyond the outer wrapper.
                case mode.Backup                                                   : break;
                case mode.Result                                                   :
                    {
                        // Created before success is checked, but only the dismiss button of the
                        // failure branch uses it.
                        ActivityResolver resoler = getResolver();
                        // Success comes from the DeviceActivity query rather than from the backup
                        // query, so the success card shows whenever that activity reports success.
                        if (appstate.Query.DeviceActivity.IsSuccess)
                        {
                            __builder.AddMarkupContent(104, "<div class=\"result --success card\" b-v64vid6fmx><header class=\"iconMessage good\" b-v64vid6fmx><div class=\"icon mdi mdi-check-bold\" b-v64vid6fmx></div>\r\n                    <h3 b-v64vid6fmx>Device Backup stored successfully</h3></header></div>");
                        }
                        else
                        {
                            // Computed again here because the Progress case's local is scoped to
                            // its own block.
                            string backuporRestore = Query.IsRestore ? "recovery" : "backup";
                            __builder.OpenElement(105, "section");
                            __builder.AddAttribute(106, "class", "result error");
                            __builder.AddAttribute(107, "b-v64vid6fmx");
                            __builder.OpenElement(108, "header");
                            __builder.AddAttribute(109, "b-v64vid6fmx");
                            __builder.OpenElement(110, "span");
                            __builder.AddAttribute(111, "b-v64vid6fmx");
                            __builder.AddContent(112, "An error has occured during ");
                            __builder.AddContent(113, backuporRestore);
                            __builder.CloseElement();
                            __builder.CloseElement();
                            __builder.AddMarkupContent(114, "\r\n\r\n                ");
                            __builder.OpenElement(115, "content");
                            __builder.AddAttribute(116, "class", "result");
                            __builder.AddAttribute(117, "b-v64vid6fmx");
                            __builder.OpenElement(118, "span");
                            __builder.AddAttribute(119, "class", "errorClr");
                            __builder.AddAttribute(120, "b-v64vid6fmx");
                            __builder.AddMarkupContent(121, "<em b-v64vid6fmx>Error: </em>\r\n                        ");
                            __builder.AddContent(122, activityError);
                            __builder.CloseElement();
                            __builder.AddMarkupContent(123, "\r\n\r\n                    ");
                            __builder.OpenElement(124, "p");
                            __builder.AddAttribute(125, "b-v64vid6fmx");
                            __builder.AddMarkupContent(126, "\r\n                        You may retry the ");
                            __builder.AddContent(127, backuporRestore);
                            __builder.AddMarkupContent(128, " process immediately or ignore the error\r\n                    ");
                            __builder.CloseElement();
                            __builder.AddMarkupContent(129, "\r\n                    ");
                            // Fixed text: the support notice below the error details.
                            __builder.AddMarkupContent(130, "<strong b-v64vid6fmx>PLEASE CONTACT OUR SUPPORT TEAM WITH LOTS OF MESSAGES</strong>");
                            __builder.CloseElement();
                            __builder.AddMarkupContent(131, "\r\n\r\n                ");
                            __builder.OpenElement(132, "aside");
                            __builder.AddAttribute(133, "b-v64vid6fmx");
                            // The retry button repeats the same kind of operation: a restore
                            // retries RestoreTerminal, anything else retries BackupTerminal, both
                            // on the current Device.
                            if (Query.IsRestore)
                            {
                                __builder.OpenElement(134, "button");
                                // The parameterless lambda overload is used since the click
                                // details are not needed.
                                __builder.AddAttribute(135, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, () => Backup.RestoreTerminal(Device)));
                                __builder.AddAttribute(136, "class", "retry");
                                __builder.AddAttribute(137, "b-v64vid6fmx");
                                __builder.AddContent(138, "Retry ");
                                __builder.AddContent(139, backuporRestore);
                                __builder.CloseElement();
                            }
                            else
                            {
                                __builder.OpenElement(140, "button");
                                __builder.AddAttribute(141, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, () => Backup.BackupTerminal(Device)));
                                __builder.AddAttribute(142, "class", "retry");
                                __builder.AddAttribute(143, "b-v64vid6fmx");
                                __builder.AddContent(144, "Retry ");
                                __builder.AddContent(145, backuporRestore);
                                __builder.CloseElement();
                            }
                            __builder.OpenElement(146, "button");
                            __builder.AddAttribute(147, "class", "dismiss");
                            // Dismisses through the resolver built during this render; false is
                            // passed on unchanged to Dismiss.
                            __builder.AddAttribute(148, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, () => resoler.Dismiss(false)));
                            __builder.AddAttribute(149, "b-v64vid6fmx");
                            // Label reads, for example, "Abort backup process" or "Abort recovery
                            // process".
                            __builder.AddContent(150, "Abort ");
                            __builder.AddContent(151, backuporRestore);
                            __builder.AddContent(152, " process");
                            __builder.CloseElement();
                            __builder.CloseElement();
                            __builder.CloseElement();
                        }
                        break;
                    }
            }
            // Closes the outer div opened at the start, which every mode renders.
            __builder.CloseElement();
        }

        /// <summary>
        /// Returns a fragment instead of writing into the caller's builder, so the Progress case
        /// can insert it as content; its lambda parameter shadows the outer builder name, and it
        /// uses its own sequence range 153 to 163.
        /// </summary>
        private RenderFragment waitFirmware() => __builder =>
        {
            // Tells the user the device must be restarted in firmware mode, with a picture and
            // step list beside the text.
            __builder.OpenElement(153, "section");
            __builder.AddAttribute(154, "class", "device waitFirmware");
            __builder.AddAttribute(155, "b-v64vid6fmx");
            __builder.AddMarkupContent(156, "<content class=\"step\" b-v64vid6fmx><i b-v64vid6fmx></i>\r\n                <div class=\"info\" b-v64vid6fmx>User interaction required</div>\r\n                <content b-v64vid6fmx>\r\n                    Device must be restarted in Firmware Mode\r\n                </content></content>\r\n\r\n            ");
            __builder.OpenElement(157, "content");
            __builder.AddAttribute(158, "class", "withPicture");
            __builder.AddAttribute(159, "b-v64vid6fmx");
            // Embeds the TerminalScreen component to show the device screen the user should see.
            __builder.OpenComponent<HandheldUpdateApp.UI.Components.TerminalScreen>(160);
            // Passes the EnterFirmware screen as TerminalScreen's Presentation parameter, with the
            // value's type checked against that parameter.
            __builder.AddComponentParameter(161, "Presentation", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(HandheldUpdateApp.UI.Components.TerminalScreen.Screen.EnterFirmware));
            __builder.CloseComponent();
            __builder.AddMarkupContent(162, "\r\n                ");
            // Step list for entering firmware update mode; the first step is marked optional.
            __builder.AddMarkupContent(163, "<div b-v64vid6fmx><ul class=\"bulletPoints\" b-v64vid6fmx>\r\n                        To enter Firmware Update mode please\r\n                        <li class=\"optional\" b-v64vid6fmx>Press [START] or reboot the device</li>\r\n                        <li b-v64vid6fmx>Select 'Continue' to enter Firmware Update mode</li></ul></div>");
            __builder.CloseElement();
            __builder.CloseElement();
        };
    }
}
