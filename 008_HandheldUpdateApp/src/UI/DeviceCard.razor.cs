/*
 * Renders a Blazor card for one handheld terminal, choosing its header, status lines,
 * firmware-mode instructions and backup or restore prompts from the Presentation parameter and the
 * app-state queries. BuildRenderTree adds at most one header fragment, then either the caller's
 * ChildContent or one mode-specific body. Body buttons call the injected backup service to back up
 * or restore the device. Headers are built from smaller RenderFragment methods: UpdateHeader can
 * embed updateStatus, which embeds deviceStatus, and updateStatus reads the firmware source
 * through getSource. Every choice is recomputed from appstate on each render, so the card keeps no
 * state of its own beyond its parameters and injected services.
 */
#nullable disable

using HandheldUpdateApp.Classes;
using static HandheldUpdateApp.Domain.AppHandles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebView;
using NorleRo.FileSystem;



namespace HandheldUpdateApp.UI
{
    public partial class DeviceCard : TerminalAppView
    {

        /// <summary>
        /// Backup service whose BackupTerminal and RestoreTerminal calls are bound to the onclick
        /// of every backup, retry and recovery button in the body.
        /// </summary>
        [Inject] CollarBackup Backup { get; set; }
        /// <summary>
        /// getSource uses this to look up the latest version for the device when auto-download is
        /// enabled.
        /// </summary>
        [Inject] PackageProvider Packages { get; set; }


        /// <summary>
        /// Shorthand for appstate.Value, which supplies the selected device (State.Selected) and
        /// the chosen local firmware file (State.File).
        /// </summary>
        private TerminalUpdater.Binding State => appstate.Value;


        /// <summary>
        /// Selects both the header and the body branch in BuildRenderTree. The default JustHeader
        /// renders only the title header without any status line.
        /// </summary>
        [Parameter] 
        public mode Presentation { get; set; } = DeviceCard.mode.JustHeader;

        //  Show details before Update
        //  Show status after update
        //  show after Restore
        public enum mode { BeforeUpdate, AfterUpdate, Dismissed, BootloaderInstruction, JustHeader, BackupOptions, StatusHeader, UpdateStatus, DefaultHeader, UpdateHeader}

        /// <summary>
        /// Shorthand for the per-device query used by every body branch (backup, restore,
        /// update-completed and firmware-bug flags).
        /// </summary>
        AppQueries.device deviceState => appstate.Query.DeviceState;

        AppQueries.main mainState => appstate.Query.Main;

        /// <summary>
        /// Returns a (web, file) pair in which at most one side is non-empty. AutoDownload is
        /// tested first, so it wins even when a local file is also present. With neither source
        /// set, both sides are empty strings. Null results are turned into "" so callers can render
        /// them directly.
        /// </summary>
        private (string web, string file) getSource()
        {
            if (appstate.Query.Firmware.AutoDownload)
                return (Packages.LatestVersion(Device).Value.ToString(false) ?? "", "");
            if (appstate.Query.Firmware.hasFile)
                return ("", State.File.BinFile.FileName(true) ?? "");
            else
                return ("", "");

        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this reads as (not in bootloader and nothing
        /// running) or offline. An offline device is therefore always true, even during an update.
        /// An online device in normal mode is true only while no update or backup runs.
        /// </summary>
        bool showbootloader => !State.Selected.IsInBootloader && noresult || State.Selected.IsOffline;


        /// <summary>
        /// True only while neither an update nor a backup is in progress.
        /// </summary>
        bool noresult => !( appstate.Query.Update.IsUpdating || appstate.Query.Backups.IsBackup);

        
        bool isSelected(Classes.TerminalDevice device) => true;


        /// <summary>
        /// Only HHTV7 and RTV7 count as the new casing. Every other PCB type, including any value
        /// added to the enum later, takes the old-casing branch. bootloaderInstructions uses the
        /// result to choose which key label to show.
        /// </summary>
        bool OldCasing(Classes.TerminalDevice dev) => dev.PCBType switch
        {// PCBType switch
            Classes.TypePCB.HHTV7 => false,
            Classes.TypePCB.RTV7 => false,
            _ => true// old Casing
        };

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// When the caller supplies ChildContent, it replaces every mode-specific body below, but
        /// the header chosen from Presentation still renders above it.
        /// </summary>
        bool customBody => ChildContent != null;

        /// <summary>
        /// Renders in two stages inside one outer div. First comes an optional header chosen by
        /// Presentation, then a single body: custom content, or one mode-specific branch. Sequence
        /// numbers are unique per source position, so Blazor's diff can match elements across
        /// renders when the branch changes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // Name comes from the base view and is prepended to the shared deviceCard class.
            __builder.AddAttribute(1, "class", Name + " deviceCard");

            // Header chain. BeforeUpdate, AfterUpdate, Dismissed and BackupOptions match none of
            // these branches and so render no header.
            if (Presentation == mode.BootloaderInstruction)
                __builder.AddContent(2, bootloaderInstructions(Device, false));
            else if (Presentation == mode.UpdateStatus)
                __builder.AddContent(3, updateStatus());
            else if (Presentation == mode.StatusHeader)
                __builder.AddContent(4, UpdateHeader(Device, true));
            else if (Presentation == mode.DefaultHeader)
                __builder.AddContent(5, DeviceHeader(deviceStatus));
            else if (Presentation == mode.UpdateHeader)
                __builder.AddContent(6, DeviceHeader(updateStatus));
            else if (Presentation == mode.JustHeader)
                __builder.AddContent(7, UpdateHeader(Device, false));

            // Custom content is tested before every mode branch, so it overrides them all.
            if (customBody)
            {
                __builder.OpenElement(8, "content");
                __builder.AddAttribute(9, "class", "external");
                __builder.AddContent(10, ChildContent);
                __builder.CloseElement();
            }
            else if (Presentation == mode.BeforeUpdate && !Device.IsOffline && Device.IsInBootloader)
            {
                if (deviceState.hasBackupError)
                {
                    __builder.OpenElement(11, "section");
                    __builder.AddAttribute(12, "class", "--tool");
                    __builder.AddMarkupContent(13, "<span class=\"message\">An unfinished backup process detected</span>");
                    __builder.OpenElement(14, "button");
                    // The lambda reads Device when the button is clicked, not when the tree is
                    // built. Creating the callback with this as receiver makes Blazor re-render
                    // this card after the handler runs.
                    __builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => Backup.BackupTerminal(Device)));
                    __builder.AddContent(16, "Retry Backup");
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                else if (deviceState.HasBackup)
                {
                    __builder.AddMarkupContent(17, "<section><span>A backup file has been detected and can be recovered after the firmware update</span>\r\n                <span>Please follow instructions</span></section>");
                }
                else if (deviceState.MustBackup)
                {
                    __builder.OpenElement(18, "section");
                    __builder.AddAttribute(19, "class", "warning block");
                    __builder.AddMarkupContent(20, "<header>Backup of stored collars neccessary</header>");
                    __builder.OpenElement(21, "content");
                    __builder.AddAttribute(22, "class", "--tool");
                    __builder.AddMarkupContent(23, "<span>Due to changes in the data management a backup of stored collar data is neccessary</span>");
                    __builder.OpenElement(24, "button");
                    __builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => Backup.BackupTerminal(Device)));
                    __builder.AddContent(26, "Perform Backup now");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
            }
            else if (Presentation == mode.Dismissed)
            {
                if (deviceState.UpdateCompleted)
                {
                    __builder.OpenComponent<Components.Messages>(27);
                    __builder.AddComponentParameter(28, "Presentation", Components.Messages.mode.UpdateCompleted);
                    __builder.CloseComponent();
                }
                if (deviceState.HasRestored)
                {
                    __builder.OpenComponent<Components.Messages>(29);
                    __builder.AddComponentParameter(30, "Presentation", Components.Messages.mode.RestorationCompleted);
                    __builder.CloseComponent();
                }
                else if (deviceState.HasBackup)
                {
                    __builder.OpenElement(31, "section");
                    __builder.AddAttribute(32, "class", "warning");
                    __builder.OpenElement(33, "aside");
                    __builder.AddAttribute(34, "class", "--tool");
                    __builder.AddMarkupContent(35, "<span>>A backup file has been detected an can be recovered </span>");
                    __builder.OpenElement(36, "button");
                    __builder.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => Backup.RestoreTerminal(Device)));
                    __builder.AddContent(38, "Start Recovery");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
            }
            else if (Presentation == mode.AfterUpdate)
            {
                if (deviceState.hasRestoreError)
                {
                    __builder.OpenElement(39, "section");
                    __builder.AddAttribute(40, "class", "--tool");
                    __builder.AddMarkupContent(41, "<span class=\"message\">An unfinished backup recovery process detected</span>");
                    __builder.OpenElement(42, "button");
                    __builder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => Backup.RestoreTerminal(Device)));
                    __builder.AddContent(44, "Retry Recovery");
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                else if (deviceState.HasBackup)
                {
                    __builder.OpenElement(45, "section");
                    __builder.AddAttribute(46, "class", "warning");
                    __builder.OpenElement(47, "aside");
                    __builder.AddAttribute(48, "class", "--tool");
                    __builder.AddMarkupContent(49, "<span>>A backup file has been detected an can be recovered </span>");
                    __builder.OpenElement(50, "button");
                    __builder.AddAttribute(51, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => Backup.RestoreTerminal(Device)));
                    __builder.AddContent(52, "Start Recovery");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
            }
            else if (Presentation == mode.BeforeUpdate || Presentation == mode.BackupOptions)
            {
                if (!Device.IsOffline)
                {
                    // A required backup takes precedence over every other backup message. It also
                    // adds the FirmwareCard in ShowOnConfirm mode below the prompt.
                    if (deviceState.MustBackup)
                    {
                        __builder.OpenElement(53, "section");
                        __builder.AddAttribute(54, "class", "warning block");
                        __builder.AddMarkupContent(55, "<header>Backup of stored collars is neccessary</header>");
                        __builder.OpenElement(56, "content");
                        __builder.AddAttribute(57, "class", "toolButton");
                        __builder.AddMarkupContent(58, "<span>Due to changes in the data management a backup of stored collar data is neccessary</span>");
                        __builder.OpenElement(59, "button");
                        __builder.AddAttribute(60, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => Backup.BackupTerminal(Device)));
                        __builder.AddContent(61, "Perform Backup now");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.OpenComponent<FirmwareCard>(62);
                        __builder.AddComponentParameter(63, "Presentation", FirmwareCard.mode.ShowOnConfirm);
                        __builder.CloseComponent();
                    }
                    else if (deviceState.hasBackupError)
                    {
                        __builder.OpenElement(64, "section");
                        __builder.AddAttribute(65, "class", "--tool");
                        __builder.AddMarkupContent(66, "<span class=\"message\">An unfinished backup process detected</span>");
                        __builder.OpenElement(67, "button");
                        __builder.AddAttribute(68, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => Backup.BackupTerminal(Device)));
                        __builder.AddContent(69, "Retry Backup");
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    else if (deviceState.HasRestored)
                    {
                        __builder.AddMarkupContent(70, "<span class=\"message\">A backup file has been detected and was successfully restored</span>");
                    }
                    else if (deviceState.HasBackup && !deviceState.UpdateCompleted)
                    {
                        if (deviceState.hasFirmwareBug)
                        {
                            __builder.AddMarkupContent(71, "<section><span class=\"message\">A backup file has been detected</span>\r\n                        <div class><span class>Backups can be restored after a successful firmware update</span></div></section>");
                        }
                        else
                        {
                            __builder.OpenElement(72, "section");
                            __builder.AddAttribute(73, "class", "--tool");
                            __builder.AddMarkupContent(74, "<span class=\"message\">A backup file has been detected</span>");
                            __builder.OpenElement(75, "button");
                            __builder.AddAttribute(76, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => Backup.RestoreTerminal(Device)));
                            __builder.AddContent(77, "Restore Backup Now");
                            __builder.CloseElement();
                            __builder.CloseElement();
                        }
                    }
                    // Runs after whichever message was shown, for any online device not in
                    // firmware-update mode. The instructions are dimmed while a backup is
                    // required. For example, an online device in normal mode with MustBackup true
                    // gets the warning, the FirmwareCard and dimmed instructions.
                    if (!Device.IsInBootloader)
                        __builder.AddContent(78, bootloaderInstructions(Device, deviceState.MustBackup));
                }
                else
                {
                    // An offline device gets the full, undimmed instructions with the picture, and
                    // no backup messages because its state cannot be read.
                    __builder.AddContent(79, bootloaderInstructions(Device, false));
                }
            }

            __builder.CloseElement();
        }
    }
}



// Methods
namespace HandheldUpdateApp.UI
{
    public partial class DeviceCard: TerminalAppView
    {
        /// <summary>
        /// Builds one of two layouts that share the same steps and key label. The full layout adds
        /// the TerminalScreen picture in a withPicture block; the dimmed layout is a plain list
        /// under a dimmed class. Sequence numbers differ between the two so the diff never confuses
        /// them.
        /// </summary>
        RenderFragment bootloaderInstructions(Classes.TerminalDevice device, bool dimmed) => __builder =>
        {
            var old = OldCasing(device);
            // Old casings need the two-key label, while HHTV7 and RTV7 use the single key.
            var key = old ? "F10 (Shift + F5)" : "F1";
            if (dimmed == false)
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "noBootloader block");
                __builder.AddMarkupContent(2, "<header>Device updates require <em>Firmware Mode</em></header>");
                __builder.OpenElement(3, "content");
                __builder.AddAttribute(4, "class", "withPicture");
                __builder.OpenComponent<Components.TerminalScreen>(5);
                __builder.AddComponentParameter(6, "Presentation", Components.TerminalScreen.Screen.EnterBootloader);
                __builder.CloseComponent();
                __builder.OpenElement(7, "div");
                __builder.OpenElement(8, "ul");
                __builder.AddAttribute(9, "class", "bulletPoints");
                __builder.AddMarkupContent(10, "\r\n                            To enter Firmware Update mode please\r\n                            ");
                __builder.AddMarkupContent(11, "<li class=\"optional\">Press [START] or reboot the device</li>");
                __builder.OpenElement(12, "li");
                __builder.AddContent(13, "Select '[");
                __builder.AddContent(14, key);
                __builder.AddContent(15, "] Firmware Update' to enter Firmware Update mode");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            else
            {
                __builder.OpenElement(16, "div");
                __builder.AddAttribute(17, "class", "noBootloader dimmed block");
                __builder.AddMarkupContent(18, "<header>Device updates require <em>Firmware Mode</em></header>");
                __builder.OpenElement(19, "content");
                __builder.AddAttribute(20, "class", "simple");
                __builder.OpenElement(21, "ul");
                __builder.AddAttribute(22, "class", "bulletPoints");
                __builder.AddMarkupContent(23, "\r\n                        To enter Firmware Update mode please\r\n                        ");
                __builder.AddMarkupContent(24, "<li class=\"optional\">Press [START] or reboot the device</li>");
                __builder.OpenElement(25, "li");
                __builder.AddContent(26, "Select '[");
                __builder.AddContent(27, key);
                __builder.AddContent(28, "] Firmware Update' to enter Firmware Update mode");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
        };

        /// <summary>
        /// The currently selected device. deviceStatus and DeviceHeader read this member, while the
        /// other fragments take a device argument or use Device.
        /// </summary>
        Classes.TerminalDevice device => State.Selected;


        /// <summary>
        /// Builds the status wrapper: the device status line from deviceStatus, followed by a line
        /// describing where the firmware comes from.
        /// </summary>
        RenderFragment updateStatus() => __builder =>
        {
            var (web, file) = getSource();
            bool fail = appstate.Query.DeviceActivity.HasFailed; 

            __builder.OpenElement(0, "aside");
            __builder.AddAttribute(1, "class", "statusWrapper");
            __builder.AddContent(2, deviceStatus());
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "file");

            // Tests the same flags in the same order as getSource, so web is non-empty exactly
            // when this branch renders it, and file likewise in the next branch.
            if (appstate.Query.Firmware.AutoDownload)
            {
                __builder.OpenElement(5, "span");
                __builder.AddAttribute(6, "class", "status");
                __builder.AddContent(7, "Web File");
                __builder.OpenElement(8, "em");
                __builder.AddAttribute(9, "class", "neutral");
                __builder.AddContent(10, web);
                __builder.CloseElement();
                __builder.AddContent(11, "(Latest Version)");
                __builder.CloseElement();
            }
            else if (appstate.Query.Firmware.hasFile)
            {
                __builder.OpenElement(12, "span");
                __builder.AddAttribute(13, "class", "status");
                __builder.AddMarkupContent(14, "<em class=\"neutral\">Local File</em>");
                __builder.AddContent(15, file);
                __builder.CloseElement();
            }
            else
            {
                // With neither auto-download nor a local file, the line shows an error state so
                // the missing source is visible instead of an empty label.
                __builder.AddMarkupContent(16, "<span class=\"status\">Invalid State<em class=\"error\">No Update file present</em></span>");
            }

            __builder.CloseElement();
            __builder.CloseElement();
        };

        /// <summary>
        /// Starts from a neutral state with a message based on bootloader mode, then applies the
        /// first matching override: offline, then a running activity, then success, then error. An
        /// offline device therefore reads "Device is Offline" even while an activity is running.
        /// </summary>
        RenderFragment deviceStatus() => __builder =>
        {
            var state = "neutral";

            var message = device.IsInBootloader ? "Device in Firmware Update Mode" : "Device in Firmware Mode";


            if (device.IsOffline)
            {
                state = "offline";
                message = "Device is Offline";
            }
            else if (appstate.Query.DeviceActivity.IsRunning)
            {
                // A running activity shares the task state with success and differs only in the
                // message. A running update is distinguished from any other processing.
                state = "task";
                if(appstate.Query.Update.IsUpdating)
                    message = "Device is Updating";
                else
                    message = "Device is Processing";

            }
            else if (appstate.Query.DeviceActivity.IsSuccess)
            {
                state = "task";
                message = "Success";
            }
            else if (appstate.Query.DeviceActivity.HasError)
            {
                state = "error";
                // Errors are labelled by the kind of the current activity: only update activities
                // read "Update Error", and every other kind reads "Failed".
                message = appstate.Value.Activity.Kind == DeviceActivity.kind.Update ? "Update Error" : "Failed";
            }

            __builder.OpenElement(0, "span");
            // The same state word styles both the outer span and the emphasised message, so one
            // class decides the colour of the whole line.
            __builder.AddAttribute(1, "class", "status " + state);
            __builder.OpenElement(2, "em");
            __builder.AddAttribute(3, "class", state);
            __builder.AddContent(4, message);
            __builder.CloseElement();
            __builder.CloseElement();
        };

        /// <summary>
        /// Shows the selected device's firmware version, or an error line followed by an early
        /// return when the version is missing.
        /// </summary>
        RenderFragment softwareStatus() => __builder =>
        {
            var device = appstate.Value.Selected;
            if (device.FirmwareVersion == null)
            {
                __builder.AddMarkupContent(0, "<span class=\"subline error\">\r\n                Software Version not available. Device must be started in <em>Firmware Mode</em></span>");
                return;
            }

            var software = device.FirmwareVersion.ToString(false) ?? "";
            var bdate = device.FirmwareVersion.Date;
            // An absent build date gives an empty suffix. A present date is formatted as two-digit
            // day, month and year separated by dots, inside parentheses.
            var cdate = !bdate.HasValue ? "" : $"({bdate.Value.ToString("dd.MM.yy")})";

            __builder.OpenElement(1, "span");
            __builder.AddAttribute(2, "class", "subline");
            __builder.AddMarkupContent(3, "\r\n                Software Version ");
            __builder.OpenElement(4, "em");
            __builder.AddContent(5, software);
            __builder.CloseElement();
            __builder.AddContent(6, cdate);
            __builder.CloseElement();
        };

        /// <summary>
        /// Renders the title as PCB model plus device ID, with the ID left out for HHTV6_Serial
        /// devices. withStatus appends the full updateStatus block below the header. StatusHeader
        /// passes true and JustHeader passes false.
        /// </summary>
        RenderFragment UpdateHeader(Classes.TerminalDevice device, bool withStatus = true) => __builder =>
        {
            var model = device.TerminalPCBName();
            // For example, a device with ID 42 gets the suffix " : ID 42" after the model and a
            // space, while an HHTV6_Serial device shows only its model.
            var id = device.PCBType == Classes.TypePCB.HHTV6_Serial ? "" : $" : ID {device.DeviceID}";
            bool fail = appstate.Query.DeviceActivity.HasFailed;
            var (web, file) = getSource();

            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "deviceHeader --update");
            __builder.OpenElement(2, "header");
            __builder.OpenElement(3, "h1");
            __builder.AddAttribute(4, "class", "title");
            __builder.AddContent(5, model);
            __builder.AddContent(6, " ");
            __builder.AddContent(7, id);
            __builder.CloseElement();
            __builder.CloseElement();
            if (withStatus)
            {
                __builder.AddContent(8, updateStatus());
            }
            __builder.CloseElement();
        };

        /// <summary>
        /// Takes a factory instead of a fragment so callers can pass deviceStatus or updateStatus
        /// as a method group. The factory is called once per render, and a null result leaves the
        /// statusWrapper aside present but empty.
        /// </summary>
        RenderFragment DeviceHeader(Func<RenderFragment> status) => __builder =>
        {
            var child = status();
            // Uses the selected device rather than a parameter, so this header always describes
            // State.Selected.
            var model = device.TerminalPCBName();
            var id = device.PCBType == Classes.TypePCB.HHTV6_Serial ? "" : $" : ID {device.DeviceID}";


            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "deviceHeader");
            __builder.OpenElement(2, "header");
            __builder.OpenElement(3, "h1");
            __builder.AddAttribute(4, "class", "title");
            __builder.AddContent(5, model);
            __builder.AddContent(6, " ");
            __builder.AddContent(7, id);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.OpenElement(8, "aside");
            __builder.AddAttribute(9, "class", "statusWrapper");
            if (child != null)
            {
                __builder.AddContent(10, child);
            }
            __builder.CloseElement();
            __builder.CloseElement();
        };


      
    }
}
