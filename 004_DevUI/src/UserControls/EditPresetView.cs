/*
 * Binds an edit panel (a checkbox parameter tree, a preset combobox bound to the preset file, a
 * status caption and save controls) around one shared value, `displayedPreset`. That property
 * wraps a local backing field created in `initPresetDisplay`, and the tree redraws from it. Two
 * subscriptions keep it and the combobox selection in step, and the `IsSaving` flag suppresses the
 * echo after a save. Saving turns the tree's write list into a preset, adds it to the file and
 * shows it. The public display methods and `AddToPreset` work by assigning `displayedPreset`, and
 * the constructor's subscriptions are collected and disposed with the view.
 */
using DevUI.Controls;
using DevUI.Formating;
using DevUI.FormBuilders;
using DevUI.InvocationService.DisplayInterfaces;
using DevUI.UserControls.ConfigurationPresets.AddParameter;
using DevUI.UserControls.Parameters;
using DevUI.WinForms;
using System.Reactive.Linq;
using DallaDex.Communication;
using DallaDex.Configuration;
using DallaDex.FileSystem;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DevUI.UserControls
{
    public class EditPresetView : BaseView, IConfigDisplay, IPresetDisplay
    {
        /// <summary>
        /// Assigned through the `out` parameter of `initPresetDisplay`; its setter replaces the
        /// backing field and updates the info caption.
        /// </summary>
        private readonly IDynamicProperty<ParameterPreset> displayedPreset;
        /// <summary>
        /// Replaced in the constructor by a lookup in `handle.PresetFile`; the no-op default keeps
        /// the delegate non-null.
        /// </summary>
        private Action<string> findAndDisplay = _ => { };
        private readonly IButton recentTelemetry;

        public EditPresetView(IEditPresetPanel panel, dependency handle)
        {
            recentTelemetry = panel.RecentTelemetry;
            // Hidden until `ShowRecentTelemetry` supplies a telemetry to offer.
            recentTelemetry.IsVisible = false;

            // The four listed SYSTEM parameters are passed to the tree as its ignored parameters.
            var parameterView = new ParameterWriteTreeHandle(panel.PresetTree, enableCheckboxes: true)
            {
                IgnoredParameters = ParameterSelection.From(new Parameter[]
                {
                    ParameterTable.SYSTEM._05_Device_Time,
                    ParameterTable.SYSTEM._01_Production_Number,
                    ParameterTable.SYSTEM._04_Device_ID,
                    ParameterTable.SYSTEM._02_Production_Date,
                }),
                NodeFonts = new TreeFontStyling()
                {
                    DefaultFont = FontCreator.Create(FontFamilies.Console, 10),
                }
            };

            // Passed to `BindCombobox` with id 0 as the combobox's empty choice.
            var emptyEntry = new Entry<ParameterPreset>(0, "Empty", ParameterPreset.Empty);
            var presetSelectionCase = handle.PresetFile.BindCombobox(panel.PresetsCombo, emptyEntry, out var presetSelection);
            var displayPresetCase = initPresetDisplay(panel, parameterView.WriteList, out displayedPreset);

            var bindPresetToDisplay = displayedPreset.Subscribe(parameterView.DisplayPreset);
            var availableVisibiltyCase = panel.ShowAvailable.Subscribe(doShow => parameterView.ShowWritables = doShow);
            var addCase = addParameter(panel.AddParameter);
            parameterView.ShowWritables = true;

            // Set by `loadSaved` just before a saved preset is shown, and cleared by the selection
            // handler once the combobox has followed it.
            bool IsSaving = false;
            var presetCaseHandle = new[]
                {
                    presetSelection.Subscribe(preset =>
                    {
                        // While saving, this selection change was caused by the handler below, and
                        // the saved preset is already displayed, so only the flag is reset.
                        if (!IsSaving)
                        {
                            displayedPreset.Value = preset.Value;
                        }
                        else
                        {
                            IsSaving = false;
                        }
                    }),
                    displayedPreset.Subscribe(preset =>
                    {
                        // With no selection, `Value?.Name` is null, so any preset name counts as a
                        // mismatch.
                        bool nameDoesntMatch = (presetSelection.Value?.Name != preset.Name);
                        // The combobox only moves when the file finds an entry for the preset;
                        // presets not in the file leave the selection as it is.
                        if
                        (
                            (nameDoesntMatch || IsSaving) &&
                            handle.PresetFile.TryGetName(preset, out var selectedFile)
                        )
                        {
                            presetSelection.Set(this, selectedFile);
                        }
                    })
                }.Collect();


            Action<IEntry<ParameterPreset>> loadSaved =
                saved =>
                {
                    // Set before the assignment so the `displayedPreset` handler sees it and
                    // forces the combobox onto the saved entry.
                    IsSaving = true;
                    displayedPreset.Value = saved.Value;
                };

            var savePresetCaseHandle = new saveHandler(panel, handle.PresetFile, displayedPreset)
            {
                SavePreset = name =>
                {
                    // Snapshot of the tree's current write list under the name typed in the panel.
                    var preset = parameterView.WriteList.Value.AsPreset(name);
                    var savedPresetFile = handle.PresetFile.Add(name, preset);
                    loadSaved.Invoke(savedPresetFile);
                },
            };

            // Names with no entry in the preset file are ignored.
            findAndDisplay = name =>
            {
                if (handle.PresetFile.TryGetName(name, out var preset))
                {
                    DisplayPreset(preset.Value);
                }
            };

            new[]
            {
                availableVisibiltyCase,
                presetSelectionCase,
                displayPresetCase,
                bindPresetToDisplay,
                presetCaseHandle,
                savePresetCaseHandle,
                addCase,
            }.Collect()
             .DisposeWith(this);
        }

        /// <summary>
        /// Each call shows the button and labels it with the telemetry's owner; a click displays
        /// that telemetry through `DisplayConfig`.
        /// </summary>
        public void ShowRecentTelemetry(DeviceTelemetry deviceTelemetry)
        {
            recentTelemetry.IsVisible = true;
            recentTelemetry.Caption = $"Use {deviceTelemetry.Owner} Telemetry";

            recentTelemetry.OnClick
            (
                () => DisplayConfig(deviceTelemetry)
            );
        }

        /// <summary>
        /// The button is disabled while the dialog is open and re-enabled when the form disposes
        /// its disposables. Each parameter picked is wrapped in a throwaway preset and merged
        /// through `AddToPreset`.
        /// </summary>
        private IDisposable addParameter(IButton addParameter)
        {
            return addParameter.OnClick(() =>
            {
                addParameter.IsEnabled = false;
                var selectPanel = new SelectParameterPanel();
                var form = new WindowForm("Add Parameter to Preset", selectPanel);
                form.Run((form, _) =>
                {
                    var view = new SelectParameterView(selectPanel);
                    form.AddDisposables
                    (
                        view,
                        view.AddParameters.Subscribe(param =>
                        {
                            AddToPreset(new ParameterPreset("dont care", new ParameterList(), param));
                        })
                    );

                    form.AddDisposable(() => addParameter.IsEnabled = true);
                });
            });
        }

        /// <summary>
        /// The incoming values, filtered against the current list's selection, are added or updated
        /// in the current preset's own list object. A new preset with the same name and both
        /// writable sets concatenated is then assigned, so subscribers see a change.
        /// </summary>
        protected void AddToPreset(ParameterPreset preset)
        {
            ParameterPreset current = displayedPreset.Value;
            var list = current.Value;

            preset.Value.Filter(current.Value.AsSelection())
                        .ForEach(list.AddOrUpdate);

            displayedPreset.Value = new ParameterPreset(current.Name, list, current.WriteableParameters.Concat(preset.WriteableParameters));
        }

        #region Preset
        /// <summary>
        /// The setter blanks the caption for an empty name. Each write-list change rewrites it: for
        /// preset "Default" with a non-empty config the caption reads "Displaying Default
        /// (modified)".
        /// </summary>
        private IDisposable initPresetDisplay(IEditPresetPanel panel, ICanChange<ParameterWriteConfig> writeList, out IDynamicProperty<ParameterPreset> SelectedPreset)
        {
            var backingField = EmptyPreset;

            Action<ParameterPreset> setter = preset =>
            {
                backingField = preset;
                panel.DisplayInfo.Caption = preset.Name != "" ? $"Displaying {backingField.Name}" : "";
            };

            var modifiedCase = writeList.Subscribe(config =>
            {
                string content = $"Displaying {backingField.Name}";
                if (config.NotEmpty)
                    content += " (modified)";
                panel.DisplayInfo.Caption = content;
            }, nameof(initPresetDisplay));

            SelectedPreset = new DynamicProperty<ParameterPreset>(() => backingField, new Setter<ParameterPreset>(setter));

            return new[]
            {
                modifiedCase,
            }.Collect();
        }
        #endregion

        public void DisplayPreset(string preset)
        {
            findAndDisplay(preset);
        }

        public void DisplayPreset(ParameterPreset preset)
        {
            displayedPreset.Value = preset;
        }

        /// <summary>
        /// `Owner` must be a `DeviceIdentifier`, or the cast throws. The preset is named after the
        /// device type's friendly name plus " Telemetry" and holds only the factory parameters.
        /// </summary>
        public void DisplayConfig(DeviceTelemetry Telemetry)
        {
            Telemetry = new DeviceTelemetry(Telemetry.FactoryParameter, Telemetry.UserParamter)
            {
                Owner = Telemetry.Owner,
            };

            DisplayPreset(new ParameterPreset(((DeviceIdentifier)Telemetry.Owner).DeviceType.FriendlyName() + " Telemetry", Telemetry.FactoryParameter));
        }

        /// <summary>
        /// Creates a new empty preset on each access.
        /// </summary>
        private ParameterPreset EmptyPreset => new ParameterPreset("Empty Preset", new ParameterList());

        public void ClearData()
        {
            DisplayPreset(EmptyPreset);
        }

        /// <summary>
        /// Only the configuration's telemetry is used; `device` is not read.
        /// </summary>
        public void Display(DRANOVEXDevice device, ITelemetryConfig Configuration)
        {
            DisplayConfig(Configuration.Telemetry);
        }

        private record handle : dependency
        {
            /// <summary>
            /// Defaults to the shared preset collection in `AppFilesOld`.
            /// </summary>
            public IObservableCollection<ParameterPreset> PresetFile { get; init; } = AppFilesOld.Parameters.Presets;
            public Quest<DeviceTelemetry> ReadRFTelemetry { get; init; } = new Quest<DeviceTelemetry>((_, _) => new Mission(() => null));
        }

        public interface dependency
        {
            public IObservableCollection<ParameterPreset> PresetFile { get; }
        }

        /// <summary>
        /// Mirrors the displayed preset's name into the name box and revalidates on each edit.
        /// Saving is triggered by Enter in the name box or by the Save button.
        /// </summary>
        private class saveHandler : Scope
        {
            public Action<string> SavePreset { get; init; } = _ => { };

            public saveHandler(IEditPresetPanel panel, IObservableCollection<ParameterPreset> collection, ICanChange<ParameterPreset> presetFile)
            {
                var setPresetName = presetFile.Subscribe(file => panel.File.Name.Caption = file.Name);
                var saveCase = panel.File.Name.Subscribe(name =>
                {
                    var nameCheck = collection.ValidateFileName(name);

                    // A name that already exists yields `IsOverride`, so the button reads
                    // "Override"; failed validation disables it.
                    panel.File.Save.Caption = nameCheck.IsOverride ? "Override" : "Save";
                    panel.File.Save.IsEnabled = nameCheck.Success;
                    panel.File.Info.Caption = nameCheck.Message;
                });

                Action saveCurrent = async () =>
                {
                    var presetName = panel.File.Name.Caption;
                    // Checked again at save time because Enter saves without going through the
                    // button's enabled state.
                    if (collection.ValidateFileName(presetName))
                    {
                        SavePreset.Invoke(presetName);
                        await doSavedFeedback(panel.File.Save);
                    }
                };

                var pressedEnterCase = new[]
                {
                    panel.File.Name.ControlInput.Subscribe(c =>
                    {
                        if (c == InputAction.Confirm)
                            saveCurrent();
                    }),
                    panel.File.Save.OnClick(saveCurrent),
                }.Collect();

                new[]
                {
                    setPresetName,
                    saveCase,
                    pressedEnterCase
                }.Collect()
                 .DisposeWith(this);
            }

            /// <summary>
            /// Shows a disabled "Ok" for one second, then restores the caption captured beforehand
            /// and re-enables the button.
            /// </summary>
            private async Task doSavedFeedback(IButton button)
            {
                var caption = button.Caption;
                button.IsEnabled = false;
                button.Caption = "Ok";
                await Task.Delay(1000);
                button.IsEnabled = true;
                button.Caption = caption;
            }
        }
    }

    /// <summary>
    /// Adds no bindings of its own; it only narrows the panel type to the telemetry variant.
    /// </summary>
    public class EditPresetView_Telemetry : EditPresetView
    {
        public EditPresetView_Telemetry(IEditPresetPanel_Telemetry panel, dependency handle) : base(panel, handle)
        {
            new IDisposable[]
            {

            }.Collect()
             .DisposeWith(this);
        }
    }
}
