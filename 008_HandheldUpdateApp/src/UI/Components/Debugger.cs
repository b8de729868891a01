/*
 * Renders a two-tab debug page for the handheld updater. The first tab flips simulated device,
 * backup and firmware conditions and drives running update, backup and recover simulations. The
 * second lists derived query values and a tree of explicit application state. Everything comes
 * from the injected AppState, whose Value and Query are reread on every access, and from the
 * static running-process slots of the debug simulation classes. Nothing is drawn until debug has
 * been built after the first render. Clicks change shared state or simulation flags, and some
 * handlers then call NotifyChanged.
 */
using FrontEnd.Razor.Base;
using FrontEnd.Razor.Components;
using FrontEnd.Razor.Templates;
using static HandheldUpdateApp.Domain.AppHandles;
using Updater = HandheldUpdateApp.Domain.AppHandles.Updater;
using HandheldUpdateApp.Modules.Debugging;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Generics;
using NorleRo.Interfaces;
using static HandheldUpdateApp.UI.TerminalUpdater;

namespace HandheldUpdateApp.UI.Components
{
    public partial class Debugger : ComponentView
    {
        /// <summary>
        /// Static, so every Debugger instance shares it. It is only read here, where it shows the
        /// simulation switch and adds the "(simulated)" suffix to the device heading.
        /// </summary>
        public static bool IsSimulated = false;

        /// <summary>
        /// Both accessors below dereference appState each time they are read, so they always see
        /// its current Value and Query.
        /// </summary>
        [Inject] private AppState appState { get; set; }
        /// <summary>
        /// Used only by the Start Firmware Update button.
        /// </summary>
        [Inject] private Updater updater { get; set; }
        /// <summary>
        /// Used only by the Start Backup Process and Start Recover Process buttons.
        /// </summary>
        [Inject] private CollarBackup backups { get; set; }
        /// <summary>
        /// Named as TerminalUpdater.Binding on purpose: inside Debugger the bare name Binding
        /// resolves to the nested Debugger.Binding declared further down.
        /// </summary>
        private TerminalUpdater.Binding state => appState.Value;
        private AppQueries query => appState.Query;

        /// <summary>
        /// The bare Binding here is the nested Debugger.Binding. Its arrays start empty, so the
        /// second tab shows only its section headers until they are replaced.
        /// </summary>
        public   Binding DebuggerState { get; set; } = new();
        /// <summary>
        /// Stays null until the first render has finished. BuildRenderTree checks it and draws
        /// nothing while it is unset.
        /// </summary>
        private AppDebuggerProperties debug { get; set; } = null!;
        /// <summary>
        /// Holds the dependency IDs of the last clicked query value. SelectDependencies refills it,
        /// and the second tab asks it through Includes which rows to mark.
        /// </summary>
        private Selection selectedQueryNode { get; } = new();
        /// <summary>
        /// ID of the last clicked query value. It starts at 0, and the second tab never highlights
        /// ID 0, so no row is selected at first.
        /// </summary>
        private int selectedQuery;
        /// <summary>
        /// Tab captions handed to DebugPage together with the Tab1 and Tab2 fragments.
        /// </summary>
        private string[] Tabs = ["Handheld Updater", "Internal State"];
        /// <summary>
        /// Static and shared. The simulation switch flips it, and here its value only drives the
        /// switch's checked class.
        /// </summary>
        public static bool SimulateDevice = false;

        public Debugger() : base("")
        {
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Runs once. It binds the component to the shared state, builds debug from appState,
            // and raises NotifyChanged last, so any re-render it causes finds debug set and draws
            // the page instead of the empty first pass.
            if (firstRender)
            {
                base.SetState(state);
                debug = new(appState);

                state.NotifyChanged();
            }

            // The base handler is called on every render, not only the first.
            await base.OnAfterRenderAsync(firstRender);
        }


        /// <summary>
        /// These read the static slot of the matching simulation class on every access, so the
        /// controls follow whichever process is running at render time. An empty Optional means no
        /// process of that kind is running.
        /// </summary>
        private Optional<ProcessControls> runningFirmware => UpdateDebugSimulation.RunningSimulation;
        private Optional<ProcessControls> runningBackup => BackupDebugSimulation.runningBackup;
        private Optional<ProcessControls> runningRecover => RecoverDebugSimulation.runningRecover;

        /// <summary>
        /// Clearing first stops dependencies of an earlier click from lingering. Example: clicking
        /// the value with ID 5 whose Dependency holds 7 and 9 sets selectedQuery to 5, and on the
        /// next render rows 7 and 9 are marked as dependencies.
        /// </summary>
        private void SelectDependencies(Binding.queryValue query)
        {
            selectedQueryNode.Clear();
            selectedQuery = query.ID;
            selectedQueryNode.Add(query.Dependency);
        }


        /// <summary>
        /// Raises the breaking-changes dialog flag on the shared state and then notifies listeners
        /// so the change can be picked up.
        /// </summary>
        void showWarning()
        {
            state.breakingChangesDialog = true;
            state.NotifyChanged();
        }

        /// <summary>
        /// True only when the state exists and a device is selected. It gates the start buttons,
        /// every toggle click and the disabled class from maybeDisabled.
        /// </summary>
        private bool hasDevice => state is not null && state.Selected is not null;

        /// <summary>
        /// Sequence numbers belong to source positions, not to items. They are reused across loop
        /// iterations, and each branch of an if gets its own numbers, which Blazor's diffing relies
        /// on.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The whole page is skipped until OnAfterRenderAsync has assigned debug.
            if (debug != null)
            {
                __builder.OpenComponent<DebugPage>(0);
                __builder.AddComponentParameter(1, "Tabs", Tabs);
                __builder.AddComponentParameter(2, "Tab1", (RenderFragment)(tab =>
                {
                    tab.OpenElement(3, "div");
                    tab.AddAttribute(4, "class", "wrapper");

                    tab.OpenElement(5, "section");
                    tab.AddAttribute(6, "class", "device");

                    tab.OpenElement(7, "div");
                    // The switch shows when the static simulation flag is on or when no device is
                    // selected. Clicking it flips SimulateDevice and notifies the state so the
                    // checked class is redrawn.
                    if (IsSimulated || !hasDevice)
                    {
                        // Either "checked" or empty. It is appended to both the outer and the
                        // inner class of the switch.
                        var d = SimulateDevice ? "checked" : "";
                        Action toogle = () =>
                        {
                            SimulateDevice = !SimulateDevice;
                            state.NotifyChanged();
                        };

                        tab.OpenElement(8, "div");
                        tab.AddAttribute(9, "class", "checkbox-toggle --deviceSimulation");
                        tab.OpenElement(10, "div");
                        tab.AddAttribute(11, "class", $"outer {d}");
                        tab.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => toogle()));
                        tab.OpenElement(13, "div");
                        tab.AddAttribute(14, "class", $"inner {d}");
                        tab.CloseElement();
                        tab.CloseElement();
                        tab.CloseElement();
                    }
                    tab.CloseElement();

                    tab.OpenElement(15, "div");
                    tab.AddAttribute(16, "class", "__device");
                    // With a device, the heading shows the selected device's string form. When
                    // IsSimulated is on, it adds " (simulated - offline)" for an offline device
                    // and " (simulated)" otherwise. Without a device, a grey placeholder is shown
                    // instead.
                    if (hasDevice)
                    {
                        tab.OpenElement(17, "h2");
                        tab.AddContent(18, state.Selected);
                        if (IsSimulated)
                        {
                            if (state.Selected.IsOffline)
                            {
                                tab.AddContent(19, " (simulated - offline)");
                            }
                            else
                            {
                                tab.AddContent(20, " (simulated)");
                            }
                        }
                        tab.CloseElement();
                    }
                    else
                    {
                        tab.AddMarkupContent(21, "<h2 style=\"color: lightgray\">Simulate Device</h2>");
                    }
                    tab.CloseElement();

                    tab.CloseElement();


                    tab.OpenElement(22, "section");
                    // maybeDisabled adds "disabled" to this section and the ones below when no
                    // device is selected. It is only a CSS class; the clicks themselves are gated
                    // inside toggle and toggleText.
                    tab.AddAttribute(23, "class", $"controlField hardware {maybeDisabled}");
                    tab.AddMarkupContent(24, "<header>Hardware</header>");
                    // A two-label toggle bound to a debug property. Clicking either label flips
                    // the value, and nothing happens without a device.
                    tab.AddContent(25, toggleText(new ControlOptions.Toggle("Old Firmware", "New Firmware")
                    {
                        Discription = "device needs backups",
                        Setter = debug.BreakingUpdate
                    }));
                    // When the main query reports the device offline, the same bootloader toggle
                    // is wrapped in a dimmed div. The wrapper only adds a class, so the toggle and
                    // its handler stay the same. Each branch has its own sequence numbers.
                    if (query.Main.DeviceOffline)
                    {
                        tab.OpenElement(26, "div");
                        tab.AddAttribute(27, "class", "dimmed");
                        tab.AddContent(28, toggleText(new ControlOptions.Toggle("Bootloader Mode", "Firmware Mode")
                        {
                            Discription = "switch device modes",
                            Setter = debug.SetBootloader
                        }));
                        tab.CloseElement();
                    }
                    else
                    {
                        tab.AddContent(29, toggleText(new ControlOptions.Toggle("Bootloader Mode", "Firmware Mode")
                        {
                            Discription = "switch device modes",
                            Setter = debug.SetBootloader
                        }));
                    }
                    tab.CloseElement();


                    tab.OpenElement(30, "section");
                    tab.AddAttribute(31, "class", $"controlField backups {maybeDisabled}");
                    tab.AddMarkupContent(32, "<header>Backups</header>");
                    // Checkbox-style toggles. Where the on and off texts are equal, the switch
                    // alone shows the state. The error toggles sit inside --error wrappers.
                    tab.AddContent(33, toggle(new ControlOptions.Toggle("Backup stored", "Backup stored")
                    {
                        Discription = "",
                        Setter = debug.HasBackups,
                    }));
                    tab.OpenElement(34, "div");
                    tab.AddAttribute(35, "class", "--error");
                    tab.AddContent(36, toggle(new ControlOptions.Toggle("Backup Error", "No Backup Error")
                    {
                        Discription = "",
                        Setter = debug.BackupError,
                    }));
                    tab.CloseElement();
                    tab.AddContent(37, toggle(new ControlOptions.Toggle("Backup Restored", "Backup Restored")
                    {
                        Discription = "",
                        Setter = debug.Restored,
                    }));
                    tab.OpenElement(38, "div");
                    tab.AddAttribute(39, "class", "--error");
                    tab.AddContent(40, toggle(new ControlOptions.Toggle("Restore Error", "No Restore Error")
                    {
                        Discription = "",
                        Setter = debug.RestoreError,
                    }));
                    tab.CloseElement();
                    tab.AddContent(41, toggle(new ControlOptions.Toggle("Device Updated", "Device Updated")
                    {
                        Discription = "",
                        Setter = debug.HasUpdated,
                    }));
                    tab.CloseElement();


                    tab.OpenElement(42, "section");
                    tab.AddAttribute(43, "class", $"controlField files {maybeDisabled}");
                    tab.AddMarkupContent(44, "<header>Firmware Files</header>");
                    // Switches the simulated firmware sources between online and offline mode.
                    tab.AddContent(45, toggle(new ControlOptions.Toggle("Online Mode", "Offline Mode")
                    {
                        Discription = "switch device modes",
                        Setter = debug.OnlineRecources
                    }));
                    // Whether a firmware file counts as selected. files() reads the same property
                    // to dim its Valid and Invalid pair.
                    tab.AddContent(46, toggle(new ControlOptions.Toggle("Firmware Selected", "Firmware Selected")
                    {
                        Discription = "switch device modes",
                        Setter = debug.SimulateFirmwareFile
                    }));
                    // Appends the Valid and Invalid pair for the simulated firmware file.
                    tab.AddContent(47, files());
                    tab.CloseElement();


                    tab.OpenElement(48, "section");
                    tab.AddAttribute(49, "class", $"firmwareUpdate process {maybeDisabled}");
                    // The start button shows only with a device and no firmware simulation
                    // running. Otherwise the controls show only while query.Update.IsUpdating is
                    // true, so a running simulation that the query does not report as updating
                    // leaves this section empty.
                    if (hasDevice && !runningFirmware.HasValue)
                    {
                        // state.Selected is read when the button is clicked, not when the page is
                        // rendered.
                        tab.AddContent(50, button("Start Firmware Update", () => updater.Update(state.Selected)));
                    }
                    else if (query.Update.IsUpdating)
                    {
                        tab.AddMarkupContent(51, "<header>Running FW Update</header>");
                        tab.AddContent(52, processControls(runningFirmware));
                    }
                    tab.CloseElement();

                    // The whole backup section is hidden while the main query reports an update in
                    // progress.
                    if (!query.Main.IsUpdating)
                    {
                        tab.OpenElement(53, "section");
                        tab.AddAttribute(54, "class", $"backup process {maybeDisabled}");

                        // While a backup process is active, IsBackup chooses between backup and
                        // recover controls. When none is active and a device is selected,
                        // HasBackup decides whether a restore or a backup button is offered, so
                        // only one start action appears at a time.
                        if (query.Backups.IsActive)
                        {
                            if (query.Backups.IsBackup)
                            {
                                tab.AddMarkupContent(55, "<header>Running Backup</header>");
                                tab.AddContent(56, processControls(runningBackup));
                            }
                            else
                            {
                                tab.AddMarkupContent(57, "<header>Recover Backup</header>");
                                tab.AddContent(58, processControls(runningRecover));
                            }
                        }
                        else if (hasDevice)
                        {
                            if (query.DeviceState.HasBackup)
                            {
                                tab.AddContent(59, button("Start Recover Process", () => backups.RestoreTerminal(state.Selected)));
                            }
                            else
                            {
                                tab.AddContent(60, button("Start Backup Process", () => backups.BackupTerminal(state.Selected)));
                            }
                        }

                        tab.CloseElement();
                    }

                    tab.CloseElement();
                }));

                // The second tab renders DebuggerState: derived query values first, then the tree
                // of explicit application state.
                __builder.AddComponentParameter(61, "Tab2", (RenderFragment)(tab =>
                {
                    tab.OpenElement(62, "section");
                    tab.AddAttribute(63, "class", "appQueries states");
                    tab.AddMarkupContent(64, "<header>Logical derivatives on basis of internal state</header>");
                    // Inside this loop, query is the loop variable and hides the query property.
                    foreach (var query in DebuggerState.AppQueries)
                    {
                        tab.OpenElement(65, "div");
                        tab.AddAttribute(66, "class", "query");
                        tab.OpenElement(67, "header");
                        tab.AddContent(68, query.Name);
                        tab.CloseElement();
                        tab.OpenElement(69, "ul");
                        foreach (var value in query.Values)
                        {
                            // Rows with ID 0 are never marked. Example: after clicking ID 5 with
                            // dependencies {7}, row 5 gets class "selected  " and row 7 gets "
                            // dependency ". Rows marked IsReference also get "reference".
                            var selected = value.ID != 0 && selectedQuery == value.ID ? "selected" : "";
                            var dependency = value.ID != 0 && selectedQueryNode.Includes(value.ID) ? "dependency" : "";
                            var reference = value.IsReference ? "reference" : "";

                            tab.OpenElement(70, "li");
                            tab.AddAttribute(71, "class", $"{selected} {dependency} {reference}");
                            // Each click handler captures the value of its own iteration, so each
                            // row selects itself.
                            tab.AddAttribute(72, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectDependencies(value)));
                            tab.OpenElement(73, "strong");
                            tab.AddContent(74, value.Name);
                            tab.CloseElement();
                            tab.OpenElement(75, "span");
                            tab.AddAttribute(76, "class", "value");
                            tab.AddContent(77, value.Value);
                            tab.CloseElement();
                            tab.CloseElement();
                        }
                        tab.CloseElement();
                        tab.CloseElement();
                    }
                    tab.CloseElement();

                    tab.OpenElement(78, "section");
                    tab.AddAttribute(79, "class", "appStates states");
                    tab.AddMarkupContent(80, "<header>Explicit state of Application</header>");
                    // Each top-level node is drawn by nodeValue, which recurses into its children.
                    foreach (var node in DebuggerState.AppStates)
                    {
                        tab.OpenElement(81, "div");
                        tab.AddAttribute(82, "class", "appState");
                        tab.AddContent(83, nodeValue(node));
                        tab.CloseElement();
                    }
                    tab.CloseElement();
                }));
                __builder.CloseComponent();
            }
        }

        /// <summary>
        /// A node with no children is drawn as a name and value pair. Otherwise its name is drawn,
        /// followed by each child rendered recursively inside a "value tree" div. Nesting depth
        /// follows the tree, and the value of a branch node is not shown.
        /// </summary>
        private RenderFragment nodeValue(Binding.appNode node) => __builder =>
        {
            var isSimple = node.Childs.Count == 0;

            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "node");
            if (isSimple)
            {
                __builder.OpenElement(2, "div");
                __builder.AddAttribute(3, "class", "value simple");
                __builder.OpenElement(4, "strong");
                __builder.AddContent(5, node.Name);
                __builder.CloseElement();
                __builder.OpenElement(6, "span");
                __builder.AddAttribute(7, "class", "value");
                __builder.AddContent(8, node.Value);
                __builder.CloseElement();
                __builder.CloseElement();
            }
            else
            {
                __builder.OpenElement(9, "div");
                __builder.AddAttribute(10, "class", "value tree");
                __builder.OpenElement(11, "strong");
                __builder.AddContent(12, node.Name);
                __builder.CloseElement();
                foreach (var child in node.Childs)
                {
                    __builder.AddContent(13, nodeValue(child));
                }
                __builder.CloseElement();
            }
            __builder.CloseElement();
        };

        /// <summary>
        /// Returns "disabled" without a selected device and an empty string otherwise. It is used
        /// as a CSS class on the tab's control sections.
        /// </summary>
        string maybeDisabled
        {
            get
            {
                if (!hasDevice) return "disabled";
                return "";
            }
        }


        /// <summary>
        /// Draws Completed, Error and Cancel labels for one simulated process. Each label is
        /// checked when its flag is set, and the whole row gets "disabled" when no process is
        /// running.
        /// </summary>
        RenderFragment processControls(Optional<ProcessControls> control) => __builder =>
        {
            var disabled = !control.HasValue ? "disabled" : "";
            var done = control.HasValue && control.Value.Done ? "checked" : "";
            var fatal = control.HasValue && control.Value.Fatal ? "checked" : "";
            var cancel = control.HasValue && control.Value.Cancel ? "checked" : "";

            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", $"controlOptions controlField threeColumns {disabled}");

            __builder.OpenElement(2, "label");
            __builder.AddAttribute(3, "class", $"control {done}");
            // Clicks only ever set a flag to true; nothing here clears one. The handler checks the
            // Optional captured at render time, so with no running process a click does nothing.
            __builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { if (control.HasValue) control.Value.Done = true; }));
            __builder.AddContent(5, "Completed");
            __builder.CloseElement();

            __builder.OpenElement(6, "label");
            __builder.AddAttribute(7, "class", $"control {fatal}");
            __builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { if (control.HasValue) control.Value.Fatal = true; }));
            __builder.AddContent(9, "Error");
            __builder.CloseElement();

            __builder.OpenElement(10, "label");
            __builder.AddAttribute(11, "class", $"control {cancel}");
            __builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { if (control.HasValue) control.Value.Cancel = true; }));
            __builder.AddContent(13, "Cancel");
            __builder.CloseElement();

            __builder.CloseElement();
        };

        /// <summary>
        /// Draws a Valid and Invalid pair for the simulated firmware file. Each click flips
        /// debug.FirmwareValid.
        /// </summary>
        private RenderFragment files() => __builder =>
        {
            var online = debug.SimulateFirmwareFile;
            var valid = debug.FirmwareValid;

            // The pair is dimmed while SimulateFirmwareFile is off.
            var isSimulating = online ? "" : "dimmed";

            // The names are crossed: notValid holds "checked" when the file is valid and is put on
            // the Valid label, while isValid goes on the Invalid label. Exactly one label is
            // checked.
            var isValid = valid ? "" : "checked";
            var notValid = valid ? "checked" : "";

            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", $"textToggle control {isSimulating}");

            __builder.OpenElement(2, "label");
            // Both labels flip the value, whichever one is clicked. Unlike toggle and toggleText,
            // these clicks are not gated on hasDevice.
            __builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => valid.Toggle()));
            __builder.AddAttribute(4, "class", notValid);
            __builder.AddContent(5, "Valid");
            __builder.CloseElement();

            __builder.OpenElement(6, "label");
            __builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => valid.Toggle()));
            __builder.AddAttribute(8, "class", isValid);
            __builder.AddContent(9, "Invalid");
            __builder.CloseElement();

            __builder.CloseElement();
        };


        /// <summary>
        /// A button that gets the "clicked" class when clicked() returns true. That check runs
        /// once, while the fragment renders.
        /// </summary>
        RenderFragment toggleButton(string caption, Action onClick, Func<bool> clicked) => __builder =>
        {
            var isClicked = clicked() ? "clicked" : "";

            __builder.OpenElement(0, "button");
            __builder.AddAttribute(1, "class", $"control {isClicked}");
            __builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => onClick()));
            __builder.OpenElement(3, "label");
            __builder.AddContent(4, caption);
            __builder.CloseElement();
            __builder.CloseElement();
        };


        /// <summary>
        /// A plain button that calls onClick on each click.
        /// </summary>
        RenderFragment button(string caption, Action onClick) => __builder =>
        {
            __builder.OpenElement(0, "button");
            __builder.AddAttribute(1, "class", "control");
            __builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => onClick()));
            __builder.OpenElement(3, "label");
            __builder.AddContent(4, caption);
            __builder.CloseElement();
            __builder.CloseElement();
        };

        /// <summary>
        /// Draws the on and off texts as two labels and marks the one that matches the setter's
        /// current value as checked.
        /// </summary>
        RenderFragment toggleText(ControlOptions.Toggle options) => __builder =>
        {

            // The value is read at render time, so the classes only change on the next render.
            var isOn = options.Setter.Value ? "checked" : "";
            var isOff = options.Setter.Value ? "" : "checked";


            // Clicking either label flips the value instead of setting it, so clicking the label
            // that is already checked also flips it. Nothing happens without a selected device.
            Action doToggle = () =>
            {
                if (hasDevice)
                {
                    options.Setter?.Toggle();
                }
            };

            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "textToggle control");

            __builder.OpenElement(2, "label");
            __builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, doToggle));
            __builder.AddAttribute(4, "class", isOn);
            __builder.AddContent(5, options.OnText);
            __builder.CloseElement();

            __builder.OpenElement(6, "label");
            __builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, doToggle));
            __builder.AddAttribute(8, "class", isOff);
            __builder.AddContent(9, options.OffText);
            __builder.CloseElement();

            __builder.CloseElement();
         };

        /// <summary>
        /// Draws a checkbox-style switch followed by a label. The label shows the on text when the
        /// value is true and the off text otherwise.
        /// </summary>
        RenderFragment toggle(ControlOptions.Toggle options) => __builder =>
        {
            var isOn = options.Setter.Value ? "checked" : "";

            void doToggle()
            {
                if (hasDevice)
                {
                    options.Setter?.Toggle();
                }
            }

            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "toggle control");
            // The whole control is clickable, not only the switch, and clicks flip the value only
            // when a device is selected.
            __builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => doToggle()));

            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "checkbox-toggle");
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", $"outer {isOn}");
            __builder.OpenElement(7, "div");
            __builder.AddAttribute(8, "class", $"inner {isOn}");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            __builder.OpenElement(9, "label");
            if (options.Setter.Value)
            {
                __builder.AddContent(10, options.OnText);
            }
            else
            {
                __builder.AddContent(11, options.OffText);
            }
            __builder.CloseElement();

            __builder.CloseElement();
        };



    }

    public partial class Debugger
    {
        /// <summary>
        /// Data shown by the second tab: derived query groups with their values, and a tree of
        /// explicit state nodes.
        /// </summary>
        public class Binding : ComponentBinding
        {
            public query[] AppQueries = [];
            public appNode[] AppStates = [];

            /// <summary>
            /// One named group of derived values, drawn as a header above a list.
            /// </summary>
            public record query : IHasName
            {
                public string Name { get; init; } = "";
                public queryValue[] Values { get; init; } = [];
            }

            /// <summary>
            /// One derived value row. The second tab compares its ID with the selected ID and with
            /// the dependency set of the last clicked row.
            /// </summary>
            public record queryValue(string Name, string Value) : IEntry
            {
                public int ID { get; init; }
                /// <summary>
                /// IDs of the rows this value depends on, copied into selectedQueryNode when the
                /// row is clicked. Each value gets its own instance.
                /// </summary>
                public Selection Dependency = new();

                /// <summary>
                /// Only adds the "reference" class to the row.
                /// </summary>
                public bool IsReference = false;
            }

            /// <summary>
            /// One node of the explicit state tree. Its name comes from the base class, its value
            /// is shown only on leaves, and its children nest under it.
            /// </summary>
            public class appNode : Named
            {
                public string Value = null!;
                /// <summary>
                /// An empty list makes the node a leaf in nodeValue.
                /// </summary>
                public List<appNode> Childs = [];
            }
        }
    }
}
