/*
 * Renders a firmware-source card for a device update view and picks its markup from the
 * Presentation mode. The default form lets the user switch between taking the latest package
 * online and picking a local binary file. The other modes show a summary after a backup, an
 * already-updated notice or a prompt to go on without a backup, and each one swaps in a nested
 * default card once clickedEdit is set. Rendering reads firmware status through Query and
 * appstate, while the actions go through the injected PackageProvider, BinFiles and Updater and
 * then call NotifyChanged so the view renders again. ActivityResolver resets a binding's activity
 * and can mark the selected device as dismissed.
 */
using FrontEnd.Razor.Base;
using FrontEnd.Razor.WinForms;
using HandheldUpdateApp.Classes;
using static HandheldUpdateApp.Domain.AppHandles;
using Updater = HandheldUpdateApp.Domain.AppHandles.Updater;
using HandheldUpdateApp.UI.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Reactive;
using System.Threading.Tasks;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Reactive;
using static HandheldUpdateApp.UI.AppQueries;

namespace HandheldUpdateApp.UI
{
    /// <summary>
    /// The card uses State, appstate, Device, Name, SetState and NotifyChanged from TerminalAppView
    /// and keeps only two flags of its own.
    /// </summary>
    public class FirmwareCard : TerminalAppView {

        /// <summary>
        /// True only while SelectFile is awaiting the file dialog. It stops a second call from
        /// opening another dialog, and it makes fileSelector draw just its outer frame in the
        /// meantime.
        /// </summary>
        bool selectingFile;
        /// <summary>
        /// Click handlers set this to true, which switches the AfterBackupTool, AlreadyUpdated and
        /// ShowOnConfirm modes to their expanded form. No shown path sets it back to false.
        /// </summary>
        bool clickedEdit = false;

        /// <summary>
        /// Shortcut used for firmware type, package name and file checks, so the markup reads the
        /// same firmware query that getSource reaches through appstate.
        /// </summary>
        firmware Query => appstate.Query.Firmware;

        /// <summary>
        /// Chooses the branch of BuildRenderTree. A nested FirmwareCard created without this
        /// parameter falls back to Default.
        /// </summary>
        [Parameter] public mode Presentation { get; set; } = mode.Default;

		[Inject] PackageProvider packages { get; set; }
        [Inject] BinFiles binfiles { get; set; }
        [Inject] Updater updater { get; set; }

        /// <summary>
        /// Turns a FilePath into the text shown for the chosen binary in both the tool panel and
        /// the summary.
        /// </summary>
        string friendlyName(FilePath path) => path.FriendlyInfo();

        (VersionNumber num, string file) getSource() {
            // The online source wins over a local file. When AutoDownload is on, the tuple carries
            // the latest package version and an empty file name, even if a file had been picked
            // earlier.
            if (appstate.Query.Firmware.AutoDownload) {
                return (
                    packages.LatestVersion(Device).Value,
                    "");
            }
            // In the local-file case the version slot gets an empty string, and the file name
            // falls back to "" when FileName(true) yields null.
            if (appstate.Query.Firmware.hasFile)
                return (
                    "",
                    State.File.BinFile.FileName(true) ?? "");

            // With neither source set, both slots are empty strings.
            return ("","");
        }

        /// <summary>
        /// SetState(State) runs on the first render only, before the base class handles the render.
        /// Later renders skip it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender) {
            if (firstRender) {
                SetState(State);
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Opens the file dialog and drives selectingFile around the wait, so the selector shows
        /// its busy frame. A notification is sent both before and after the await.
        /// </summary>
        private async void SelectFile() {
            // A click that arrives while a dialog is pending returns at once, so two dialogs never
            // overlap from this card.
            if (selectingFile)
                return;
            selectingFile = true;
            // Notifies before awaiting so the selector redraws without its content while the
            // dialog is open.
            NotifyChanged();

            await binfiles.SelectFile("Select Firmware File");

            // The value returned by the dialog is not read here. After the flag is cleared, the
            // next render shows the file details through Query and State.File.
            selectingFile = false;
            NotifyChanged();
        }

        /// <summary>
        /// Opens one outer div whose class is Name, then renders exactly one branch chosen by
        /// Presentation. Abreviated matches no branch and leaves the div empty.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", Name);
            if( Presentation == mode.Default ) {

                // The Website/Local File switch appears only when online resources are available.
                // Otherwise only the static local-file header is shown.
                if (State.OnlineRecourcesAvailable) {
                     // The two class strings are complementary, so exactly one button is marked.
                     // For example, AutoDownload true gives auto "selected" and local "".
                     var auto = State.File.AutoDownload ? "selected" : "";
                     var local = State.File.AutoDownload ? "" : "selected";

                    // select
                        __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "online");
            __builder.OpenElement(6, "div");
            __builder.AddAttribute(7, "class", "header firmware");
            __builder.AddMarkupContent(9, "<header><h2>Select Firmware Source</h2></header>");
            // The subline text follows the current choice, so it changes as soon as
            // setAutoDownload flips the flag and the card renders again.
            if (State.File.AutoDownload) {
                        __builder.AddMarkupContent(10, "<span class=\"subline\">Retrieves latest software from Website</span>");
            } else {
                        __builder.AddMarkupContent(11, "<span class=\"subline\">Select a binary file from local drive</span>");
            }
            __builder.CloseElement();
            __builder.AddMarkupContent(12, "\n\n                ");
            __builder.OpenElement(14, "div");
            __builder.AddAttribute(15, "class", "selection");
            __builder.OpenElement(17, "button");
            __builder.AddAttribute(18, "class", auto + " website hasIcon");
            // Both buttons go through setAutoDownload, which writes the shared state and notifies.
            // The card itself keeps no copy of the choice.
            __builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _=>setAutoDownload(true)));
            __builder.AddMarkupContent(21, "<span class=\"mdi mdi-web\"></span> Website");
            __builder.CloseElement();
            __builder.AddMarkupContent(22, "\n                    ");
            __builder.OpenElement(23, "button");
            __builder.AddAttribute(24, "class", local + " file hasIcon");
            __builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _=>setAutoDownload(false)));
            __builder.AddMarkupContent(27, "<span class=\"mdi mdi-folder-open-outline\"></span> Local File");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
                }
                else {
                     __builder.AddMarkupContent(30, "<div class=\"header firmware\"><header><h2>Select Firmware File</h2></header>\n                <aside><span>Select a binary file from local drive</span></aside></div>");
                }

            // what to do after all infos have been provided
            __builder.OpenElement(31, "div");
            __builder.AddAttribute(32, "class", "toolWrapper");
            // The online panel needs both conditions to hold. If AutoDownload is still on but
            // online resources are gone, the local-file panel and selector are shown instead.
            if (State.OnlineRecourcesAvailable && State.File.AutoDownload ) {
                var device = State.Selected;
                // The latest package for the selected device is looked up again on every render
                // rather than cached in the card.
                var source = packages.LatestVersion(device).Value;
                var pcbType = Query.PCBFirmwareType(device);
                // A known date is shown as day.month.two-digit-year in parentheses. Without a
                // date, the label is "(latest)".
                var dat = source.Date.HasValue ? "(" + source.Date.Value.ToString("dd.MM.yy") + ")" : "(latest)";

                __builder.OpenElement(34, "div");
                __builder.AddAttribute(35, "class", "websiteFile fileTool");
                __builder.AddMarkupContent(37, @"<header><span></span>
                                <span class=""mdi mdi-circle green""><em></em>Online</span></header>

                            ");
                __builder.OpenElement(38, "ul");
                __builder.AddAttribute(39, "class", "form");
                __builder.AddMarkupContent(40, "<li>Firmware Type</li>\n                                ");
                __builder.OpenElement(41, "li");
                __builder.AddAttribute(42, "class", "value");
                __builder.AddContent(43, pcbType);
                __builder.CloseElement();
                __builder.AddMarkupContent(44, "\n                                ");
                __builder.AddMarkupContent(45, "<li>Software Version</li>\n                                ");
                __builder.OpenElement(46, "li");
                __builder.AddAttribute(47, "class", "value version");
                // The version text, a space and the date label sit in one value cell.
                __builder.AddContent(48, source.ToString(false));
                __builder.AddContent(49, " ");
                __builder.AddContent(50, dat);
                __builder.CloseElement();
                __builder.CloseElement();
                      __builder.CloseElement();
            }
            else {
                // The local panel shows the device's firmware type so the user can match it to the
                // file they pick.
                var device = State.Selected;
                var pcbType = Query.PCBFirmwareType(device);

                __builder.OpenElement(51, "div");
                __builder.AddAttribute(52, "class", "localFile fileTool");
                __builder.OpenElement(54, "ul");
                __builder.AddAttribute(55, "class", "flavour");
                __builder.AddMarkupContent(56, "<li>You can download the latest firmware <a class=\"value mdi mdi-link-variant\" href=\"https://www.firmware-vendor.example/downloads#firmware-updates\">  from our website</a></li>\n                                ");
                __builder.OpenElement(57, "li");
                __builder.AddAttribute(58, "class", "package");
                __builder.AddContent(59, "The corresponding firmware type of device is ");
                __builder.OpenElement(60, "em");
                __builder.AddAttribute(61, "class", "value");
                __builder.AddContent(62, pcbType);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(63, "\n                                ");
                __builder.AddMarkupContent(64, "<li>Firmware files have the file ending <em class=\"value\">.bin</em></li>");
                __builder.CloseElement();
                __builder.AddMarkupContent(65, "\n\n                            ");
                __builder.OpenElement(66, "div");
                __builder.AddAttribute(67, "class", "fileSelector");
                // Embeds the same fileSelector fragment that binarySelectTool uses, so the busy,
                // good, bad and empty states look the same in both places.
                __builder.AddContent(68, this.fileSelector);
                __builder.CloseElement();
                __builder.CloseElement();
            }
            // Closes the toolWrapper div, which both panel branches share.
            __builder.CloseElement();

            }
            else if (Presentation == mode.AfterBackupTool) {
                // After a backup, the card shows one of three states: editing, ready with a
                // summary, or blocked until the firmware settings change.
                __builder.OpenElement(69, "div");
                __builder.AddAttribute(70, "class", "card slider");
                // While editing, a nested FirmwareCard is rendered with no parameters, so it uses
                // Default and shows the full source form inside this card.
                if (clickedEdit == true) {
                    __builder.OpenElement(72, "div");
                    __builder.AddAttribute(73, "class", "expanded");
                    __builder.OpenElement(75, "content");
                    __builder.OpenComponent<FirmwareCard>(77);
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    // The start button appears under the nested card only while FirmwareOK holds,
                    // so the update cannot be started from here with unusable settings.
                    if (query.Firmware.FirmwareOK) {
                        __builder.OpenElement(80, "nav");
                        __builder.AddAttribute(81, "class", "startUpdateButton");
                        __builder.OpenElement(83, "button");
                        __builder.AddAttribute(84, "class", "primary start");
                        // Hides any visible snackbar before asking the updater to update the
                        // current device.
                        __builder.AddAttribute(85, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, this.startUpdateHideSnackbar));
                        __builder.AddContent(87, "Start Update");
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    __builder.CloseElement();
                }
                else if (query.Firmware.FirmwareOK) {
                    __builder.AddMarkupContent(91, @"<div class=""backupExplanation""><h2>Backup has completed successfully</h2>

                        <p>
                            The device can now be updated and all collected data can be restored after completion.
                            Below you may edit the <strong>Firmware File</strong> that will be used for the update.
                        </p></div>");
                    __builder.OpenElement(92, "div");
                    __builder.AddAttribute(93, "class", "firmwareSelect");
                    // A click anywhere in the summary enters edit mode. The Edit button inside it
                    // has no handler of its own, so its click takes effect through this div.
                    __builder.AddAttribute(94, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ()=>clickedEdit = true));
                    __builder.AddContent(96, updateSource());
                    __builder.CloseElement();
                    __builder.OpenElement(97, "nav");
                    __builder.AddAttribute(98, "class", "startUpdateButton");
                    __builder.OpenElement(100, "button");
                    __builder.AddAttribute(101, "class", "primary start");
                    __builder.AddAttribute(102, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, this.startUpdateHideSnackbar));
                    __builder.AddContent(104, "Start Update");
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                else {
                    __builder.AddMarkupContent(107, @"<div class=""backupExplanation""><h2>Backup has completed successfully</h2>

                        <p>
                            The device can now be updated and all collected data can be restored after completion.
                        <strong>Please modify the firmware settings to proceed</strong></p></div>");
                    __builder.OpenElement(108, "nav");
                    __builder.AddAttribute(109, "class", "startUpdateButton");
                    __builder.OpenElement(111, "button");
                    __builder.AddAttribute(112, "class", "primary start");
                    __builder.AddAttribute(113, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ()=>clickedEdit = true));
                    __builder.AddContent(115, "Edit Firmware Settings");
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                __builder.CloseElement();
            }
            else if (Presentation == mode.AlreadyUpdated) {
                    // A local Action with the same effect as the expand method, used by the Rerun
                    // button in this branch.
                    var expand = new Action<bool>(val => clickedEdit = val);

                // Once rerun is chosen, a nested card with Presentation set explicitly to Default
                // replaces the notice.
                if (clickedEdit == true) {
                    __builder.OpenComponent<FirmwareCard>(119);
                    __builder.AddComponentParameter(120, "Presentation", mode.Default);
                    __builder.CloseComponent();
                }
                else {
                    __builder.OpenElement(122, "section");
                    __builder.AddAttribute(123, "class", "alreadyUpdated");
                    __builder.AddMarkupContent(125, @"<div class=""block""><header>Device has been updated successfully</header>
                        <content><span>You may unplug the device now or rerun the update</span></content></div>

                    ");
                    __builder.OpenElement(126, "button");
                    __builder.AddAttribute(127, "class", "secondary");
                    // Rerun only expands the card. The update itself is started from the nested
                    // form.
                    __builder.AddAttribute(128, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ()=>expand(true)));
                    __builder.AddContent(130, "Rerun Update");
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
            }
            else if (Presentation == mode.ShowOnConfirm) {
                __builder.OpenElement(132, "div");
                __builder.AddAttribute(133, "class", "warning");
                if (clickedEdit == false) {
                    __builder.OpenElement(135, "content");
                    __builder.AddAttribute(136, "class", "toolButton --confirm downloadButton unrecommended");
                    __builder.AddMarkupContent(137, "<span>A data backup is not neccessary for current device</span>\n                        ");
                    __builder.OpenElement(138, "button");
                    // This call goes to the expand method, because the local Action of the same
                    // name exists only inside the AlreadyUpdated branch.
                    __builder.AddAttribute(139, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ()=>{expand(true);}));
                    __builder.AddContent(141, "Proceed without Backup");
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                else {
                    __builder.OpenComponent<FirmwareCard>(143);
                    __builder.AddComponentParameter(144, "Presentation", mode.Default);
                    __builder.CloseComponent();
                }
                __builder.CloseElement();
            }
            // Closes the outer div opened before the mode branches, whichever mode rendered.
            __builder.CloseElement();
            
        }

    /// <summary>
    /// Only sets the flag and sends no notification itself. Callers rely on the event callback path
    /// for the card to render again.
    /// </summary>
    void expand(bool value) {
        clickedEdit = value;
    }

    /// <summary>
    /// Hides the snackbar first so it is out of view before the updater starts on Device.
    /// </summary>
    void startUpdateHideSnackbar () {
        if (AppSnackBar.Visible) {
			AppSnackBar.Hide();
		}
        updater.Update(Device);
    }

    /// <summary>
    /// Writes the choice into the shared state and notifies that state rather than the card, so
    /// other views bound to it also see the switch.
    /// </summary>
    void setAutoDownload(bool enabled) {
        State.File.AutoDownload = enabled;
        State.NotifyChanged();
    }

    /// <summary>
    /// Returns a fragment that calls getSource and the queries when it is rendered, not when it is
    /// created, so it reflects the state at render time. It emits nothing unless FirmwareOK holds.
    /// </summary>
    private RenderFragment updateSource() {
        return __builder => {
            var info = getSource();
            var version = info.num;
            var pcbType = Query.PCBFirmwareType(Device);

            // FirmwareOK gates both summaries. Inside it, AutoDownload is checked before hasFile,
            // which matches the priority used in getSource.
            if (appstate.Query.Firmware.FirmwareOK) {
                if (appstate.Query.Firmware.AutoDownload) {
                    __builder.AddMarkupContent(147, "<h4 class>The Firmware File is fetched from an online ressource</h4>\n                ");
            __builder.OpenElement(148, "div");
            __builder.AddAttribute(149, "class", "updateSource form");
            __builder.OpenElement(151, "ul");
            __builder.AddAttribute(152, "class", "labelList");
            __builder.AddMarkupContent(153, "<li>Firmware Type</li>\n                        ");
            __builder.OpenElement(154, "li");
            __builder.AddAttribute(155, "class", "value");
            __builder.AddContent(156, pcbType);
            __builder.CloseElement();
            __builder.AddMarkupContent(157, "\n                        ");
            __builder.AddMarkupContent(158, "<li>Software Version</li>\n                        ");
            __builder.OpenElement(159, "li");
            __builder.AddAttribute(160, "class", "value version");
            // The version comes from getSource and is always labelled "(latest)"; unlike the tool
            // panel, no date is shown here.
            __builder.AddContent(161, version.ToString(false));
            __builder.AddContent(162, " (latest)");
            __builder.CloseElement();
            __builder.CloseElement();
            // The device itself is written into the summary after the label list.
            __builder.AddContent(164, Device);
            __builder.AddMarkupContent(165, "<button class=\"edit mdi mdi-square-edit-outline\">Edit</button>");
            __builder.CloseElement();
                } else if (appstate.Query.Firmware.hasFile) {
                __builder.AddMarkupContent(166, "<h4 class>Firmware is provided from a local file</h4>");
                __builder.OpenElement(167, "div");
                __builder.AddAttribute(168, "class", "updateSource form");
                __builder.OpenElement(169, "ul");
                __builder.AddAttribute(181, "class", "labelList");
                __builder.AddMarkupContent(182, "<li>Firmware Type</li>\n                        ");
                __builder.OpenElement(170, "li");
                __builder.AddAttribute(171, "class", "value");
                __builder.AddContent(172, pcbType);
                __builder.CloseElement();
                __builder.AddMarkupContent(173, "\n                        ");
                __builder.AddMarkupContent(174, "<li>File Path</li>\n                        ");
                __builder.OpenElement(175, "li");
                __builder.AddAttribute(176, "class", "path");
                // Uses the same friendly path text as the file selector.
                __builder.AddContent(177, friendlyName(State.File.BinFile.Path));
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(179, "\n\n                    ");
                __builder.AddMarkupContent(180, "<button class=\"edit mdi mdi-square-edit-outline\">Edit</button>");
                __builder.CloseElement();
                }
            }
        };
    }

    /// <summary>
    /// Builds a section that names the selected device and the newest package version for it,
    /// looked up when the fragment renders.
    /// </summary>
    RenderFragment websiteInfo() {
        return __builder => {
            var device = State.Selected;
            var source = packages.LatestVersion(device);
            var pcbType = Query.PCBFirmwareType(device);
            
            __builder.OpenElement(181, "section");
            __builder.AddAttribute(182, "class", "info autoDownload");
            __builder.AddMarkupContent(183, "<p>Target</p>\n\n            ");
            __builder.OpenElement(184, "ul");
            __builder.AddAttribute(185, "class", "form");
            __builder.AddMarkupContent(186, "<li>PCB</li>\n                ");
            __builder.OpenElement(187, "li");
            __builder.AddAttribute(188, "class", "--bold");
            __builder.AddContent(189, device);
            __builder.CloseElement();
            __builder.AddMarkupContent(190, "\n                ");
            __builder.AddMarkupContent(191, "<li>Version</li>\n                ");
            __builder.OpenElement(192, "li");
            __builder.AddAttribute(193, "class", "--bold");
            __builder.AddContent(194, "newest (");
            // The looked-up value is written directly between "newest (" and ")".
            __builder.AddContent(195, source.Value);
            __builder.AddContent(196, ")");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        };
    }

    /// <summary>
    /// Builds a section with download instructions, the package name required for the selected
    /// device and an embedded fileSelector.
    /// </summary>
    RenderFragment binarySelectTool() {
        return __builder => {
            var device = State.Selected;

            __builder.OpenElement(197, "section");
            __builder.AddAttribute(198, "class", "fileSelectTool");

            __builder.AddMarkupContent(199, @"<header><span> Please provide the firmware file to update</span>
                <span>
                    You can download the latest firmware
                    <a href=""https://www.firmware-vendor.example/downloads#firmware-updates"">from our website</a></span></header>

            ");
            __builder.OpenElement(200, "ul");
            __builder.AddAttribute(201, "class", "form");
            __builder.AddMarkupContent(202, "<li>Required Package</li>\n                ");
            __builder.OpenElement(203, "li");
            __builder.AddAttribute(204, "class", "--bold");
            // The required package name comes from the firmware query for the device, so it
            // matches whichever device is selected when this renders.
            __builder.AddContent(205, Query.PackageName(device));
            __builder.CloseElement();
            __builder.AddMarkupContent(206, "\n                ");
            __builder.AddMarkupContent(207, "<li>Select File</li>\n                ");
            __builder.OpenElement(208, "li");
            __builder.AddContent(209, this.fileSelector);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        };
    }

    /// <summary>
    /// Each read of this property yields a new fragment that looks at Query and State.File when
    /// rendered. It picks style and icon first: no file gives neutral whatever invalidFile says, a
    /// file with invalidFile gives bad, and a valid file gives good.
    /// </summary>
    RenderFragment fileSelector => __builder => {
        var hasFile = Query.hasFile;
        var hadInvalidFile = Query.invalidFile;
	    var (style, icon) = hasFile ? (
                    hadInvalidFile ? ("bad", "mdi-file-remove-outline") : ("good", "mdi-file-check-outline")
                ) : ("neutral", "mdi-file-question-outline");
				
        __builder.OpenElement(210, "div");
        __builder.AddAttribute(211, "class", "fileSelector " + style + " --horizontal");
        // Clicking anywhere on the frame opens the dialog through SelectFile, whose guard ignores
        // clicks while a dialog is already pending.
        __builder.AddAttribute(212, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SelectFile));
        // While a dialog is open, the frame with its style class is drawn with no content inside.
        if (!selectingFile) {
            if (Query.hasFile) {
                __builder.OpenElement(216, "div");
                __builder.AddAttribute(217, "class", "mdi " + icon);
                __builder.CloseElement();
                __builder.AddMarkupContent(218, "\n                   ");
                __builder.OpenElement(219, "content");
                __builder.AddAttribute(220, "class", "withFile");
                __builder.OpenElement(222, "span");
                __builder.AddAttribute(223, "class", "path");
                __builder.AddContent(224, friendlyName(State.File.BinFile.Path));
                __builder.CloseElement();
                // An invalid file shows State.File.Error under the path, and a valid one shows
                // State.File.Summary instead.
                if (Query.invalidFile) {
                    __builder.OpenElement(226, "span");
                    __builder.AddAttribute(227, "class", "info error");
                    __builder.AddContent(228, State.File.Error);
                    __builder.CloseElement();
                }
                else {
                    __builder.OpenElement(230, "span");
                    __builder.AddAttribute(231, "class", "info valid");
                    __builder.AddContent(232, State.File.Summary);
                    __builder.CloseElement();
                }
                __builder.CloseElement();
            }
            else {
                __builder.OpenElement(236, "div");
                __builder.AddAttribute(237, "class", "mdi " + icon);
                __builder.CloseElement();
                __builder.AddMarkupContent(238, "\n                    ");
                __builder.OpenElement(239, "content");
                __builder.AddAttribute(240, "class", "noFile");
                __builder.OpenElement(242, "span");
                __builder.AddAttribute(243, "class", "path instruction");
                // This span repeats the frame's handler. If both run for one click, the first call
                // sets selectingFile before its await, so the second one returns at once.
                __builder.AddAttribute(244, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SelectFile));
                __builder.AddContent(246, "Click here to select firmware file");
                __builder.CloseElement();
                __builder.CloseElement();
            }
        }
        __builder.CloseElement();
    };

        /// <summary>
        /// Values for Presentation. Abreviated has no branch in BuildRenderTree.
        /// </summary>
        public enum mode { Default, Abreviated, AfterBackupTool, ShowOnConfirm, AlreadyUpdated }
    }

    /// <summary>
    /// Resets the activity held by a TerminalUpdater.Binding. Both methods replace it with a fresh
    /// default instance and then notify the binding.
    /// </summary>
    public class ActivityResolver {
        readonly TerminalUpdater.Binding state;

        public ActivityResolver(TerminalUpdater.Binding state) {
            this.state = state;
        }

        /// <summary>
        /// Reads the binding's current activity.
        /// </summary>
        DeviceActivity activity => state.Activity;
        /// <summary>
        /// Clears the current activity without marking the device as dismissed, then notifies.
        /// </summary>
        public void DismissError() {
			state.Activity = new();
			state.NotifyChanged();
		}

		/// <summary>
		/// Without final, this does the same as DismissError. With final, it also sets Dismissed on
		/// the selected device's state, but only when a device is still selected.
		/// </summary>
		public void Dismiss(bool final = false) {
            state.Activity = new();
            if (final && state.Selected != null) // device might get detached
                state.Selected.State.Dismissed = true;
            // Notifies once, after both writes, so observers see the cleared activity and the
            // dismissed flag together.
            state.NotifyChanged();
        }
    }
}
