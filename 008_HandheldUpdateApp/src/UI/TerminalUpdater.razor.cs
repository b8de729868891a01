/*
 * Renders the handheld terminal update screen as a hand-built Blazor render tree and starts
 * firmware updates for the selected device. BuildRenderTree wraps everything in a layout and hands
 * three fragments to a Views component: a no-device notice, a default update flow, and a flow with
 * backup, restore and recovery stages. Each flow gives Pages, ActivityTypes and TaskHandler
 * components one fragment per stage, and every fragment decides what to draw from the injected
 * AppState's Binding and its query objects each time it renders. Buttons go through Update, which
 * calls the injected updater either directly or with a local firmware file. A failed update
 * renders an error fragment that starts StartRecoveryTask, with one recovery running at a time.
 */
using FrontEnd.Razor.Base;
using FrontEnd.Razor.Components;
using FrontEnd.Razor.WinForms;
using HandheldUpdateApp.Classes;
using HandheldUpdateApp.Domain;
using static HandheldUpdateApp.Domain.AppHandles;
using Updater = HandheldUpdateApp.Domain.AppHandles.Updater;
using HandheldUpdateApp.UI.Components;
using HandheldUpdateApp.UI.Structure;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Threading.Tasks;
using DallaDex.FileSystem;
using LanmeDex.FirmwareFiles;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Types;
using static HandheldUpdateApp.Domain.AppHandles.Devices;
using static HandheldUpdateApp.UI.Components.DeviceModeSwitch;
using static HandheldUpdateApp.UI.Components.Slides;

namespace HandheldUpdateApp.UI
{
    public class TerminalUpdater : ComponentView
    {
        /// <summary>
        /// Hides the base class's Binding. It is the state object that State reads from appstate on
        /// every access, so every fragment below sees the current values when it renders.
        /// </summary>
        public new class Binding : ComponentBinding
        {
            /// <summary>
            /// The device every fragment and helper acts on. deviceOnNewestVersion,
            /// serialBootloadWithUnknownFirmware and the Update buttons read it without a null
            /// check, so those paths need a selected device.
            /// </summary>
            public TerminalDevice Selected;
            public bool breakingChangesDialog;

            /// <summary>
            /// Settings for where firmware comes from; Update reads only AutoDownload.
            /// </summary>
            public class BinSource
            {
                public string Error;

                public string Summary { get; set; }

                public FilePath BinFile { get; set; }

                /// <summary>
                /// When true, Update calls the updater with the device alone; when false, it first
                /// looks up a local firmware file through the injected BinFiles.
                /// </summary>
                public bool AutoDownload = true;
            }

            public Binding() : base()
            {
            }

            /// <summary>
            /// Progress counters; getPercent divides Current by Total.
            /// </summary>
            public DeviceActivity Activity { get; set; } = new DeviceActivity();
            public BinSource File { get; } = new BinSource();
            public SoftwareUpdate.Binding SoftwareUpdate { get; set; }

            public bool OnlineRecourcesAvailable { get; set; }

            /// <summary>
            /// Starts as an empty array rather than null, so code that enumerates it needs no null
            /// check.
            /// </summary>
            public TerminalDevice[] AvailableDevices = Array.Empty<TerminalDevice>();
        }

        public TerminalUpdater() : base("")
        {
        }

        /// <summary>
        /// Read from appstate, an IHasValue&lt;Binding&gt;, on every access.
        /// </summary>
        public Binding State { get => appstate.Value; }

        [Inject]
        Updater FirmwareUpdate { get; set; }

        [Inject] CollarBackup back { get; set; }

        [Inject] BinFiles files { get; set; }

        [Inject] PackageProvider packages { get; set; }

        [Inject]
        AppState appstate { get; set; }

        /// <summary>
        /// Shortcuts into appstate.Query. Each access goes through appstate again, so they always
        /// reflect the current state.
        /// </summary>
        AppQueries query => appstate.Query;
        AppQueries.main Query => query.Main;
        AppQueries.device deviceQuery => query.DeviceState;



        /// <summary>
        /// Builds a new ActivityResolver over the current State on each call; no resolver is cached
        /// on the component.
        /// </summary>
        private ActivityResolver getResolver()
        {
            return new ActivityResolver(State);
        }


        [Inject]
        Devices deviceHandler { get; set; }




        /// <summary>
        /// Re-entry guard for StartRecoveryTask. Error fragments call StartRecoveryTask from inside
        /// rendering, and they can render many times while one recovery query is still being
        /// awaited.
        /// </summary>
        bool recoveryStarted = false;
        /// <summary>
        /// Async void, so callers cannot await it. It asks the device handler how the failed device
        /// recovered and reacts to the answer.
        /// </summary>
        private async void StartRecoveryTask(TerminalDevice device)
        {
            // Later error renders that arrive while a recovery is pending return here, so only one
            // query runs at a time.
            if (recoveryStarted)
                return;
            recoveryStarted = true;
            // The resolver is created before the await, so it wraps the State as it was when
            // recovery started.
            var resolver = getResolver();
            ErrorRecovery result = await deviceHandler.QueryRecovery(device);
            // The device is back in its bootloader, so the same update is started again with the
            // current AutoDownload choice.
            if (result == ErrorRecovery.BackInBootloader)
            {
                await Update(device);
            }
            else if (result != ErrorRecovery.UserDismissal)
            {
                // Any answer other than BackInBootloader and UserDismissal clears the error
                // through the resolver; a user dismissal leaves it as it is.
                resolver.DismissError();
            }

            // Cleared only after the awaits finish, so a retried Update completes before a new
            // recovery can begin.
            recoveryStarted = false;
        }

        /// <summary>
        /// A missing firmware version, or no newest version from the package index, counts as not
        /// newest, so the normal update path is offered.
        /// State.Selected must be non-null.
        /// </summary>
        bool deviceOnNewestVersion
        {
            get
            {
                // Example: firmware 2.1 with a successful latest-version lookup of 2.0 returns
                // true; a failed lookup, or a null result when packages is missing, returns false.
                if (State.Selected.FirmwareVersion != null)
                {
                    var actual = State.Selected.FirmwareVersion;
                    var newest = packages?.LatestVersion(State.Selected);
                    // The version is compared with the lookup result itself through the >=
                    // operator.
                    return newest?.Success == true && actual >= newest;
                }

                return false;
            }
        }

        bool serialBootloadWithUnknownFirmware
        {
            get
            {
                // True only when the firmware version is missing or not valid and the device is
                // connected over a serial port. The null check comes first, so IsValid is never
                // read on a null version.
                return (State.Selected.FirmwareVersion == null || !State.Selected.FirmwareVersion.IsValid) && State.Selected.CommIdentifier.CommType == CommType.SerialPort;
            }
        }


        private Task Update(TerminalDevice dev)
        {
            // No updater injected means nothing happens and an already completed task is returned.
            if (FirmwareUpdate == null)
                return Task.CompletedTask;

            if (State.File.AutoDownload)
            {
                return FirmwareUpdate.Update(dev);
            }

            else
            {
                // Manual mode: the firmware file is resolved locally for this device.
                var result = files.GetFirmware(dev);
                if (result.Success)
                {
                    return FirmwareUpdate.Update(dev, result);
                }
            }

            // Also reached when GetFirmware fails: no update starts and no error is shown here.
            return Task.CompletedTask;
        }


        private void dropHandler(DragEventArgs e)
        {
        }

        private void enter(DragEventArgs e)
        {
        }

        /// <summary>
        /// Sequence numbers are constant literals so Blazor can match elements between renders.
        /// Helpers consume the few numbers after their base, which is why callers leave gaps.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<Structure.Layout>(0);
            __builder.AddAttribute(1, "ChildContent", (RenderFragment)(layout =>
            {
                openWithClass(layout, 2, "div", "TerminalUpdater layout");
                layout.AddAttribute(4, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, dropHandler));
                layout.AddAttribute(5, "ondragenter", EventCallback.Factory.Create<DragEventArgs>(this, enter));

                layout.OpenComponent<Structure.Views>(6);
                // Views receives all three fragments; which one is shown is decided by that
                // component.
                layout.AddAttribute(7, "NoDevices", (RenderFragment)(views => views.AddContent(8, noDeviceMessage)));
                layout.AddAttribute(9, "DefaultApp", (RenderFragment)defaultApp);
                // State.Selected is read when the fragment renders, not when BuildRenderTree runs,
                // so it always uses the current selection.
                layout.AddAttribute(10, "BuggedDeviceApp", (RenderFragment)(views => views.AddContent(11, backupApp(State.Selected))));
                layout.CloseComponent();

                layout.CloseElement();
            }));
            __builder.CloseComponent();
        }

        /// <summary>
        /// Default flow: Pages picks among the Welcome, UpdateCompleted and Activity fragments.
        /// </summary>
        private void defaultApp(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Pages>(20);
            builder.AddAttribute(21, "Welcome", (RenderFragment)defaultWelcome);
            builder.AddAttribute(22, "UpdateCompleted", (RenderFragment)defaultUpdateCompleted);
            builder.AddAttribute(23, "Activity", (RenderFragment)defaultActivity);
            builder.CloseComponent();
        }

        private void defaultWelcome(RenderTreeBuilder builder)
        {
            showPresentation<DeviceCard>(builder, 30, DeviceCard.mode.DefaultHeader);

            // Outside the bootloader, the user either sees a thank-you note after asking to switch
            // to firmware mode, or sees instructions for entering the bootloader.
            if (Query.selectedInBootloader)
            {
                // Captured here so the button below updates the device that was selected when it
                // rendered, even if the selection changes before the click.
                TerminalDevice device = State.Selected;
                // After a completed update, the firmware section is dimmed and the wrapper gets
                // the newest class.
                string dimmed = deviceQuery.UpdateCompleted ? "dimmed" : "";
                string newest = deviceQuery.UpdateCompleted ? "newest" : "";

                openWithClass(builder, 32, "div", "newestHover " + newest);

                openWithClass(builder, 34, "section", dimmed);
                builder.OpenComponent<FirmwareCard>(36);
                builder.CloseComponent();
                builder.CloseElement();

                // A device already on the newest version still gets a button, but it is styled as
                // unrecommended; the primary button appears only when canUpdate is also true.
                if (deviceOnNewestVersion)
                {
                    builder.AddContent(37, newestFirmwareDownloadButton());
                }
                else if (Query.canUpdate)
                {
                    openWithClass(builder, 38, "section", "download");
                    startUpdateButton(builder, 40, "primary " + dimmed, () => Update(device));
                    builder.CloseElement();
                }

                builder.CloseElement();
            }
            else if (SerialBootloaderHandler.UserAskedToSwitchToFirmware(State.Selected))
            {
                builder.AddMarkupContent(44, "<h3>Thank you</h3>");
            }
            else
            {
                showPresentation<Slides>(builder, 45, Slides.mode.BootloaderInstruction);
            }
        }

        private void defaultUpdateCompleted(RenderTreeBuilder builder)
        {
            showPresentation<DeviceCard>(builder, 50, DeviceCard.mode.DefaultHeader);
            showPresentation<UpdateDonePage>(builder, 52, UpdateDonePage.mode.Summary);
            snackBarMessage(builder, 54, "updateCompleted", Messages.mode.UpdateCompleted, false);
        }

        /// <summary>
        /// TaskHandler shows one of three fragments for the running, failed or successful state of
        /// the current activity.
        /// </summary>
        private void defaultActivity(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TaskHandler>(60);
            builder.AddAttribute(61, "OnRunning", (RenderFragment)(running =>
            {
                showPresentation<DeviceCard>(running, 62, DeviceCard.mode.StatusHeader);
                showPresentation<ProgressBar>(running, 64, ProgressBar.mode.UpdateProgress);
                showPresentation<Messages>(running, 66, Messages.mode.UpdatingMessage);
            }));
            builder.AddAttribute(68, "OnError", (RenderFragment)(error =>
            {
                showPresentation<DeviceCard>(error, 69, DeviceCard.mode.StatusHeader);
                // Starting recovery during rendering is a side effect; the recoveryStarted check
                // together with the guard inside StartRecoveryTask keeps it to one run.
                if (!recoveryStarted)
                {
                    StartRecoveryTask(State.Selected);
                }
                showPresentation<ErrorPage>(error, 71, ErrorPage.mode.UpdateError);
            }));
            builder.AddAttribute(73, "OnSuccess", (RenderFragment)(success =>
            {
                showPresentation<DeviceCard>(success, 74, DeviceCard.mode.DefaultHeader);
                // Reaching the success fragment dismisses the activity through a fresh resolver as
                // part of rendering.
                getResolver().Dismiss(true);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Hides the app snackbar, then dismisses the activity with the same Dismiss(true) call the
        /// default success fragment makes.
        /// </summary>
        private void hideSnackbarAndDismiss()
        {
            AppSnackBar.Hide();
            getResolver().Dismiss(true);
        }


        bool canUpdateFlag { get; set; }
        /// <summary>
        /// Clears canUpdateFlag and returns an empty string.
        /// </summary>
        private string OnRerender()
        {
            canUpdateFlag = false;

            return "";
        }

        /// <summary>
        /// Like the default primary button, but the device is passed in, so the click always
        /// targets that device rather than State.Selected at click time.
        /// </summary>
        private RenderFragment updateFirmwareButton(TerminalDevice device) => __builder =>
        {
            openWithClass(__builder, 80, "section", "download");
            openWithClass(__builder, 82, "div", "--controls");
            startUpdateButton(__builder, 84, "startUpdate", () => Update(device));
            __builder.CloseElement();
            __builder.CloseElement();
        };


        /// <summary>
        /// Static markup listing the checks to make: device powered and on USB, booted into update
        /// mode, drivers installed.
        /// </summary>
        private RenderFragment noDeviceMessage => __builder =>
        {
            __builder.AddMarkupContent(90,
                "<div class=\"info tooltip noDevice\"><div class=\"messageBox\"><content>" +
                "<div class=\"icon top mdi mdi-information-slab-box-outline\"></div>" +
                "<section class=\"text\"><header>No Terminal Devices Currently Connected</header>" +
                "<p>This software did not detect any connected SYNENEX Terminal devices. " +
                "If your device is not displayed, please check the following</p>" +
                "<ul>" +
                "<li>The device is turned on and connected to your PC via USB.</li>" +
                "<li>The Terminal is booted into firmware update mode.</li>" +
                "<li>The necessary drivers are installed on your PC.</li>" +
                "</ul>" +
                "<p>For further assistance, refer to the user manual or contact our support team.</p>" +
                "</section></content></div></div>");
        };



        string percent => getPercent();

        /// <summary>
        /// Example: Current 37 and Total 150 gives 0.2466, times 100 is 24.66, and the cast
        /// truncates to "24%". The division is done in float so it does not truncate to 0.
        /// </summary>
        string getPercent()
        {
            var percent = (int)(((float)State.Activity.Current / (float)State.Activity.Total) * 100);
            return $"{percent}%";
        }

        /// <summary>
        /// Backing up counts as regular only before the update has completed; updating counts as
        /// regular only when a backup exists.
        /// </summary>
        private bool regularBackup => query.Main.IsBackingUp && !query.DeviceState.UpdateCompleted;
        private bool regularUpdate => query.Main.IsUpdating && query.DeviceState.HasBackup;

        /// <summary>
        /// Flow used when the device needs backup or recovery handling. A hidden TestPage holds two
        /// summary pages, then Pages gets fragments for Welcome, DeviceOffline, UpdateCompleted and
        /// Activity.
        /// </summary>
        private RenderFragment backupApp(TerminalDevice device) => __builder =>
        {
            // IsShown is false, so both summaries are passed in while the TestPage is told not to
            // show.
            __builder.OpenComponent<TestPage>(100);
            __builder.AddComponentParameter(101, "Rows", 3);
            __builder.AddComponentParameter(102, "IsShown", false);
            __builder.AddAttribute(103, "ChildContent", (RenderFragment)(test =>
            {
                openWithClass(test, 104, "div", "page");
                showPresentation<UpdateDonePage>(test, 106, UpdateDonePage.mode.Summary);
                test.CloseElement();

                openWithClass(test, 108, "div", "page");
                showPresentation<UpdateDonePage>(test, 110, UpdateDonePage.mode.RecoverSummary);
                test.CloseElement();
            }));
            __builder.CloseComponent();

            __builder.OpenComponent<Pages>(112);
            __builder.AddAttribute(113, "Welcome", (RenderFragment)(welcome =>
            {
                showPresentation<DeviceCard>(welcome, 114, DeviceCard.mode.DefaultHeader);

                // The Welcome branches are checked in order and the first match wins, so unknown
                // serial firmware takes precedence over the backup request, and the bootloader
                // check comes before any update tools.
                if (serialBootloadWithUnknownFirmware)
                {
                    welcome.AddMarkupContent(116,
                        "<div class=\"unkownFirmware\"><header><h4>Unknown Firmware</h4></header>" +
                        "<content>Please boot device in Firmware mode to evaluate current firmware</content>" +
                        "<aside>I am not able to start the device in firmware mode</aside></div>");
                }
                else if (this.query.DeviceState.WantsBackup)
                {
                    // A backup is wanted: the backup request is shown together with an opt-out
                    // button instead of update tools.
                    openWithClass(welcome, 117, "div", "backupWarning");
                    showPresentation<BackupMessages>(welcome, 119, BackupMessages.mode.RequireBackup);
                    welcome.CloseElement();

                    // Marks the captured device to go ahead without a backup and raises
                    // State.NotifyChanged. updateTools later offers a way to set this flag back to
                    // false.
                    void dismissBackup()
                    {
                        device.State.ProceedWithoutBackup = true;
                        State.NotifyChanged();
                    }

                    openWithClass(welcome, 121, "section", "firmwareUpdate __defaultWidth");
                    openWithClass(welcome, 123, "content", "dismissBackup toolButton");
                    welcome.AddMarkupContent(125, "<span>Updating the firmware of the device without a backup is possible but not recommended</span>");
                    welcome.OpenElement(126, "button");
                    welcome.AddAttribute(127, "class", "notRecommended");
                    welcome.AddAttribute(128, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, dismissBackup));
                    welcome.AddContent(129, "Proceed without Backup");
                    welcome.CloseElement();
                    welcome.CloseElement();
                    welcome.CloseElement();
                }
                else if (!query.Main.selectedInBootloader)
                {
                    // Not in the bootloader yet, so only the switch to bootloader mode is offered,
                    // with its spinner turned off.
                    modeSwitch(welcome, 130, DeviceModeSwitch.mode.SwitchBootloader, false);
                }
                else if (query.DeviceState.HasBackup || !device.State.ValidFirmware)
                {
                    // With a backup present or invalid firmware, the update tools are shown
                    // without the unrecommended styling.
                    welcome.AddContent(133, updateTools(false));
                }
                else
                {
                    // The remaining case is valid firmware and no backup, so updating is offered
                    // but styled as unrecommended with a backup hint.
                    welcome.AddContent(134, updateTools(true));
                }
            }));
            __builder.AddAttribute(135, "DeviceOffline", (RenderFragment)(offline =>
            {
                showPresentation<DeviceCard>(offline, 136, DeviceCard.mode.DefaultHeader);
                // A device that wants a backup is asked to come back in firmware mode; otherwise
                // it is asked to come back in the bootloader. This matches backupTask running
                // outside the bootloader and updatingTask running inside it.
                if (query.DeviceState.WantsBackup)
                {
                    modeSwitch(offline, 138, DeviceModeSwitch.mode.SwitchFirmware, false);
                }
                else
                {
                    modeSwitch(offline, 141, DeviceModeSwitch.mode.SwitchBootloader, false);
                }
            }));
            __builder.AddAttribute(144, "UpdateCompleted", (RenderFragment)(completed =>
            {
                showPresentation<DeviceCard>(completed, 145, DeviceCard.mode.DefaultHeader);
                // While recovery is still possible, the page reports that recovery was skipped;
                // otherwise it shows the recovery summary.
                if (query.DeviceState.CanRecover)
                {
                    showPresentation<UpdateDonePage>(completed, 147, UpdateDonePage.mode.SkippedRecover);
                }
                else
                {
                    showPresentation<UpdateDonePage>(completed, 149, UpdateDonePage.mode.RecoverSummary);
                }
            }));
            __builder.AddAttribute(151, "Activity", (RenderFragment)(activity =>
            {
                // The header is either the step list or a status card, chosen by
                // hasActivityHeader; the notRecommended argument does not change its output.
                activity.AddContent(152, activityHeader(false));

                activity.OpenComponent<Structure.ActivityTypes>(153);
                activity.AddAttribute(154, "Updating", (RenderFragment)updatingTask);
                activity.AddAttribute(155, "Backup", (RenderFragment)backupTask);
                activity.AddAttribute(156, "Restore", (RenderFragment)restoreTask);
                activity.CloseComponent();
            }));
            __builder.CloseComponent();
        };

        /// <summary>
        /// Update stage of the backup flow. Progress is shown only while the device is in its
        /// bootloader; otherwise the user is prompted to switch to it.
        /// </summary>
        private void updatingTask(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TaskHandler>(160);
            builder.AddAttribute(161, "OnRunning", (RenderFragment)(running =>
            {
                if (query.Main.selectedInBootloader)
                {
                    // Adds a placeholder div only when activityHeader drew a status card instead
                    // of the step list, using the same hasActivityHeader condition.
                    if (!hasActivityHeader)
                    {
                        running.AddMarkupContent(162, "<div class=\"noActivityHeader\"></div>");
                    }
                    running.AddMarkupContent(163, "<div style=\"height: 2em\"></div>");
                    showPresentation<DeviceCard>(running, 164, DeviceCard.mode.UpdateStatus);
                    showPresentation<ProgressBar>(running, 166, ProgressBar.mode.UpdateProgress);
                    showPresentation<Messages>(running, 168, Messages.mode.UpdatingMessage);
                }
                else
                {
                    // No ShowSpinner argument is given, so the DeviceModeSwitch keeps its own
                    // default.
                    modeSwitch(running, 170, DeviceModeSwitch.mode.SwitchBootloader);
                }
            }));
            builder.AddAttribute(173, "OnSuccess", (RenderFragment)(success =>
            {
                // With a backup on hand, success leads to the start-recovery page; without one, it
                // leads to the plain success page.
                if (query.DeviceState.HasBackup)
                {
                    showPresentation<UpdateDonePage>(success, 174, UpdateDonePage.mode.StartRecover);
                }
                else
                {
                    showPresentation<UpdateDonePage>(success, 176, UpdateDonePage.mode.UpdateSucess);
                }

                // Dismissable, so the message gets a Dismiss action that hides the snackbar.
                snackBarMessage(success, 178, "updateDone", Messages.mode.UpdateCompleted, true);
            }));
            builder.AddAttribute(184, "OnError", (RenderFragment)(error =>
            {
                // Uses the same single-run recovery start as the default flow's error fragment.
                if (!recoveryStarted)
                {
                    StartRecoveryTask(State.Selected);
                }
                showPresentation<ErrorPage>(error, 185, ErrorPage.mode.UpdateError);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Backup stage. It is the reverse of updatingTask: while the device is in its bootloader
        /// the user is asked to switch to firmware mode, and progress shows only outside it.
        /// </summary>
        private void backupTask(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TaskHandler>(190);
            builder.AddAttribute(191, "OnRunning", (RenderFragment)(running =>
            {
                if (query.Main.selectedInBootloader)
                {
                    modeSwitch(running, 192, DeviceModeSwitch.mode.SwitchFirmware);
                }
                else
                {
                    showPresentation<ProgressBar>(running, 195, ProgressBar.mode.BackupProgress);
                    running.AddMarkupContent(197, "<div style=\"height: 3em\"></div>");
                    showPresentation<Messages>(running, 198, Messages.mode.BackingUpMessage);
                }
            }));
            // On success, a dismissable notice appears and the firmware card switches to its
            // after-backup view.
            builder.AddAttribute(200, "OnSuccess", (RenderFragment)(success =>
            {
                snackBarMessage(success, 201, "backupDone", Messages.mode.BackupCompleted, true);
                showPresentation<FirmwareCard>(success, 207, FirmwareCard.mode.AfterBackupTool);
            }));
            builder.AddAttribute(209, "OnError", (RenderFragment)(error =>
            {
                showPresentation<ErrorPage>(error, 210, ErrorPage.mode.BackupError);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Restore stage. It shows progress and messages without any mode check, then either the
        /// recovery summary or the restore error.
        /// </summary>
        private void restoreTask(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TaskHandler>(220);
            builder.AddAttribute(221, "OnRunning", (RenderFragment)(running =>
            {
                showPresentation<ProgressBar>(running, 222, ProgressBar.mode.RecoverProgress);
                running.AddMarkupContent(224, "<div style=\"height: 3em\"></div>");
                showPresentation<Messages>(running, 225, Messages.mode.RestoringMessage);
            }));
            builder.AddAttribute(227, "OnSuccess", (RenderFragment)(success =>
            {
                showPresentation<UpdateDonePage>(success, 228, UpdateDonePage.mode.RecoverSummary);
            }));
            builder.AddAttribute(230, "OnError", (RenderFragment)(error =>
            {
                showPresentation<ErrorPage>(error, 231, ErrorPage.mode.RestoreError);
            }));
            builder.CloseComponent();
        }



        /// <summary>
        /// True whenever a backup is wanted or already exists, which is exactly when the backup
        /// flow shows the step list.
        /// </summary>
        private bool hasActivityHeader => this.query.DeviceState.WantsBackup || query.DeviceState.HasBackup;

        private RenderFragment activityHeader(bool notRecommended = false) => __builder =>
        {
            if (hasActivityHeader)
            {
                __builder.OpenComponent<ActivitySteps>(240);
                __builder.CloseComponent();
            }
            else
            {
                showPresentation<DeviceCard>(__builder, 241, DeviceCard.mode.StatusHeader);
            }
        };

        /// <summary>
        /// Draws nothing unless canUpdate; the click reads State.Selected when it happens.
        /// </summary>
        private RenderFragment downloadButton() => __builder =>
        {
            if (Query.canUpdate)
            {
                openWithClass(__builder, 250, "div", "--controls");
                startUpdateButton(__builder, 252, "__sizeMain primary", () => Update(State.Selected));
                __builder.CloseElement();
            }
        };

        /// <summary>
        /// Opens a section and an inner controls div; the div is closed before the notice span, so
        /// the span sits beside the controls inside the section.
        /// </summary>
        private RenderFragment newestFirmwareDownloadButton() => __builder =>
        {
            openWithClass(__builder, 260, "section", "download unrecommended newestFirmware");
            openWithClass(__builder, 262, "div", "--controls");
            startUpdateButton(__builder, 264, "unrecommended __sizeMain", () => Update(State.Selected));
            __builder.CloseElement();

            __builder.AddMarkupContent(268, "<span>Connected device is already on newest Firmware Version</span>");
            __builder.CloseElement();
        };

        System.Func<bool> updateAvailable = () => { return true; };

        /// <summary>
        /// Firmware card followed, when canUpdate is true, by the update button and the memory card
        /// reset warning. With notRecommended set, both sections get the unrecommended class and a
        /// backup hint is added.
        /// </summary>
        private RenderFragment updateTools(bool notRecommended = false) => __builder =>
        {
            string addClass = notRecommended ? "unrecommended" : "";
            // Sets the selected device's ProceedWithoutBackup back to false, undoing the opt-out
            // button, and re-renders through this component's NotifyChanged.
            void dismiss()
            {
                State.Selected.State.ProceedWithoutBackup = false;
                NotifyChanged();
            }

            openWithClass(__builder, 270, "section", addClass);
            __builder.OpenComponent<FirmwareCard>(272);
            __builder.CloseComponent();
            __builder.CloseElement();

            // If the device cannot be updated, only the firmware card is drawn.
            if (Query.canUpdate)
            {
                openWithClass(__builder, 273, "section", "download " + addClass);
                if (notRecommended)
                {
                    __builder.OpenElement(275, "span");
                    __builder.AddAttribute(276, "class", "pleaseConsider");
                    __builder.AddAttribute(277, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, dismiss));
                    __builder.AddContent(278, "Please consider a data backup before continuing");
                    __builder.CloseElement();
                }

                openWithClass(__builder, 279, "div", "--controls");
                startUpdateButton(__builder, 281, addClass + " __sizeMain", () => Update(State.Selected));
                __builder.CloseElement();

                __builder.AddMarkupContent(285, "<span>Updating to a newer firmware initates a memory card reset!</span>");
                __builder.CloseElement();
            }
        };

        /// <summary>
        /// Opens the element but leaves it open; the caller must close it with CloseElement. Uses
        /// two sequence numbers.
        /// </summary>
        private static void openWithClass(RenderTreeBuilder builder, int sequence, string element, string cssClass)
        {
            builder.OpenElement(sequence, element);
            builder.AddAttribute(sequence + 1, "class", cssClass);
        }

        /// <summary>
        /// Adds a component whose only parameter is Presentation, and closes it. Uses two sequence
        /// numbers.
        /// </summary>
        private static void showPresentation<TComponent>(RenderTreeBuilder builder, int sequence, object presentation) where TComponent : IComponent
        {
            builder.OpenComponent<TComponent>(sequence);
            builder.AddComponentParameter(sequence + 1, "Presentation", presentation);
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses up to three sequence numbers. A null showSpinner leaves the ShowSpinner parameter
        /// out completely, so the component's default applies.
        /// </summary>
        private static void modeSwitch(RenderTreeBuilder builder, int sequence, DeviceModeSwitch.mode presentation, bool? showSpinner = null)
        {
            builder.OpenComponent<DeviceModeSwitch>(sequence);
            builder.AddComponentParameter(sequence + 1, "Presentation", presentation);
            if (showSpinner.HasValue)
            {
                builder.AddComponentParameter(sequence + 2, "ShowSpinner", showSpinner.Value);
            }
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses up to six sequence numbers, from sequence to sequence + 5, including those inside
        /// the child fragment; callers leave room, for example 178 followed by 184.
        /// </summary>
        private static void snackBarMessage(RenderTreeBuilder builder, int sequence, string key, Messages.mode message, bool dismissable)
        {
            builder.OpenComponent<AppSnackBar>(sequence);
            builder.AddComponentParameter(sequence + 1, "Key", key);
            builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<Messages>(sequence + 3);
                content.AddComponentParameter(sequence + 4, "Presentation", message);
                if (dismissable)
                {
                    // Only dismissable messages get a Dismiss action, and that action hides the
                    // snackbar.
                    content.AddComponentParameter(sequence + 5, "Dismiss", (Action)AppSnackBar.Hide);
                }
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses four sequence numbers. The click callback wraps a Func&lt;Task&gt;, so Blazor
        /// awaits the returned update task as part of handling the click.
        /// </summary>
        private void startUpdateButton(RenderTreeBuilder builder, int sequence, string cssClass, Func<Task> onClick)
        {
            builder.OpenElement(sequence, "button");
            builder.AddAttribute(sequence + 1, "class", cssClass);
            builder.AddAttribute(sequence + 2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddContent(sequence + 3, "Start Firmware Update");
            builder.CloseElement();
        }
    }
}
