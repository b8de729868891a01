/*
 * Builds the configuration-writing view. It seeds the ID and date fields, combines input
 * validation and preset selection into one changeable validation result, and keeps the Write
 * button, its caption and the summary text in step with that result and with the device scope. On
 * click, the write handler checks the button state again and resolves a target identifier, using a
 * placeholder when the scope has no device. It then sets the production number, device ID and date
 * on a configuration built from the selected preset and runs the write with the Write button
 * handed to the disabling helper. Success or failure is logged and pushed to Completed, and every
 * subscription is disposed with the view.
 */
using DevUI.Dependencies;
using DevUI.Formating;
using DevUI.Interfaces;
using DevUI.Logging;
using DevUI.WinForms;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using DallaDex.FileSystem;
using IxdaVel;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.SystemClasses;
using NorleRo.Types;
using static DevUI.Dependencies.IDeviceScopeExtensions;
using static DevUI.WinForms.IControlExtensions;
using static NorleRo.Classes.ValidationExtension;
using static NorleRo.Reactive.ChangeableExtensions;
using static NorleRo.Reactive.ISignalExtensions;
using static NorleRo.SystemClasses.BaseTypeExtensions;

namespace DevUI.UserControls;

public partial class ConfigWriterView : BaseView, IMayLog
{
    /// <summary>
    /// Device type used for the placeholder identifier when the scope has no device; if it is
    /// UNDEFINED the write handler returns without writing.
    /// </summary>
    public DRANOVEXDeviceType TempDeviceType { get; set; }

    /// <summary>
    /// Emits one completion for each finished write attempt, carrying the target identifier and
    /// whether the write succeeded.
    /// </summary>
    public IObservable<ConfigWriteCompletion> Completed => completed;

    private Subject<ConfigWriteCompletion> completed = new Subject<ConfigWriteCompletion>();
    /// <summary>
    /// Logging sink; the no-op default lets the view run without a logger.
    /// </summary>
    public Action<LogItem> WriteLog { get; init; } = (_) => { };
    private Action<DRANOVEXDevice> SetLastDevice = dev => { };

    /// <summary>
    /// When true the summary panel is shown and the summary text also names the target device, or
    /// "new board" when there is none.
    /// </summary>
    public bool SummerizeTarget { get; set; } = true;

    /// <summary>
    /// What the view needs: the device scope written to, the presets offered, and the write task.
    /// </summary>
    public interface dependency : DevUI.Dependencies.IScopeDependency, DevUI.Dependencies.IPresetDependency, DevUI.Dependencies.IConfigDependency
    {
    }

    /// <summary>
    /// overWrite, when given, replaces the dependency's scope both as the write target and as a
    /// validation trigger.
    /// </summary>
    public ConfigWriterView(IConfigWriterPanel panel, ConfigWriterView.dependency handle,
        IDeviceScope overWrite = null)
    {
        IDeviceScope scope = overWrite ?? handle.Scope;

        // Seeded before Init runs, so the first validation, computed at once inside Init, reads
        // these values.
        panel.Edit.DeviceID.Caption = ("3000");
        panel.Edit.ProductionDate.Caption = (DateTime.Now.ToShortDateString());

        var inputValidation = new ConfigWriterView_InputValidation().DisposeWith(this);
        var idSync = inputValidation.SyncIDInputs(panel.Edit.DeviceID, panel.Edit.ProductionNumber);
        // The preset selection must exist before Init, which reads it on every recompute and
        // subscribes to its changes.
        var presetSource = initPresets(panel, handle.ParameterPresets, out var selectedPreset);
        var updateValidationState = inputValidation.Init(new ConfigWriterView_InputValidation.panel(panel), selectedPreset,
            scope.Changed, out var configValidation);
        // canExecute reports Write only while the button is enabled, and validate sets that from
        // the validation result.
        var executeOnTarget = initWriteButton(panel, scope, configValidation, out var canExecute);

        Action increment = () =>
        {
            // Only a numeric ID is incremented: "3000" becomes "3001", while non-numeric text is
            // left as it is.
            if (panel.Edit.AutoIncrement.IsChecked && panel.Edit.DeviceID.ParseAsInt().HasValue(out int id))
            {
                int inc = id + 1;
                WriteLog($"Incrementing ID from {id} to {inc}");
                panel.Edit.DeviceID.Caption = ($"{inc}");
            }
        };

        Action write = () =>
        {
            // Checks the button state again at click time, so a click while the button is disabled
            // does nothing.
            if (canExecute() == _option.Write)
            {
                if (scope.IsNotAvailable(out var id))
                {
                    // No device in scope: targets a placeholder identifier with the maximum uint
                    // value, TempDeviceType and CAN.
                    id = new DeviceIdentifier(uint.MaxValue, TempDeviceType, CommType.CAN);
                }

                if (id.DeviceType == DRANOVEXDeviceType.UNDEFINED) return;

                var p = configValidation.Value;
                // Stops if the current validation result does not convert to true.
                if (!(bool)p) return;

                // Builds the configuration from the selected preset's parameters, named after the
                // preset, then adds or updates the three system entries from the validated input.
                var config = new ParameterList(p.Preset.Value).Named(p.Preset.Name);

                config.AddOrUpdate(
                    ParameterTable.SYSTEM._01_Production_Number.AddParameterValue(p.ProductionNumber),
                    ParameterTable.SYSTEM._04_Device_ID.AddParameterValue(p.DeviceID),
                    ParameterTable.SYSTEM._02_Production_Date.AddParameterValue(p.ProductionDate));
                // args bundles the written values for the log lines and the write call.
                var args = new ConfigurationWriteArgs((uint)p.DeviceID, id, config)
                    {
                        SetDeviceTime = panel.Edit.SetDeviceTime.IsChecked
                    };

                // Wraps the write so it can be traced under the target id and run while the Write
                // button is disabled.
                Mission write = new Mission(() => handle.ConfigWrite.WriteConfiguration(args.DeviceID, id, args.Configuration, args.SetDeviceTime));

                // Success increments the ID when auto-increment is checked and publishes a
                // successful completion; failure logs the error message if there is one and
                // publishes a failed completion.
                ControlHelper.DisableButton(GuiTracer.Call(this, write, id, "writeConfiguration"), panel.Write)
                    .OnSuccess(() =>
                    {
                        WriteLog($"Done! {args}");
                        if (panel.Edit.AutoIncrement.IsChecked) increment();
                        SetLastDevice(null);

                        completed.OnNext(new ConfigWriteCompletion(id, true));
                    })
                    .OnFailure(maybeError =>
                    {
                        WriteLog($"Failed! {args}");
                        if (maybeError.HasValue)
                            WriteLog(maybeError.Value.Message ?? "");
                        completed.OnNext(new ConfigWriteCompletion(id, false));
                    });
            }
        };

        // The returned disposable detaches the click handler.
        var writeDelegate = panel.Write.OnClick(write);

        Disposables.Collect(idSync, presetSource, updateValidationState, executeOnTarget, writeDelegate).DisposeWith(this);
    }

    /// <summary>
    /// Both scope and validation changes run the same refresh, so the button, caption and summary
    /// always reflect the latest state of both; executeOption exposes the button state to the click
    /// handler.
    /// </summary>
    private IDisposable initWriteButton(IConfigWriterPanel panel, IDeviceScope scopeValidation, ICanChange<ConfigWriterView_InputValidation.arguments> configValidation,
        out Func<_option> executeOption)
    {
        Action validate = () =>
        {
            panel.Summary.IsVisible(SummerizeTarget);

            var configInput = configValidation.Value;

            panel.Write.IsEnabled = (bool)configInput;
            // Caption is "Write" when validation succeeded, otherwise "No Config".
            panel.Write.Caption = (configInput.Success, true) switch
            {
                (true, true) => ("Write"),
                (false, true) => ("No Config"),
                (_, false) => ("No Target")
            };

            // Example: ID 3000 with preset "Base" and no device in scope gives "ID [3000] and
            // [Base] to [new board]".
            string config = $"ID [{configInput.DeviceID}]";
            if (configInput.Preset.Name != "")
            {
                config += " and [" + configInput.Preset.Name + "]";
            }

            if (SummerizeTarget)
            {
                if (scopeValidation.IsAvailable(out var d))
                {
                    config += " to [" + d.FriendlyName() + "]";
                }
                else
                {
                    config += " to [new board]";
                }
            }

            // A failed validation shows its error message in place of the summary.
            panel.Summary.ConfigSummary.Caption = (configInput.Failed(out var conf) ? conf : config);
        };



        executeOption = () => panel.Write.IsEnabled ? _option.Write : _option.Null;
        return Disposables.Collect(
            scopeValidation.Subscribe(_ => validate(), $"{nameof(initWriteButton)}"),
            configValidation.Subscribe(_ => validate(), $"{nameof(initWriteButton)}")
        );
    }

    enum _option
    {
        Write,
        Search,
        Null
    }

    /// <summary>
    /// Binds the preset collection to the combo box, passing ParameterPreset.Empty to the binding;
    /// the selection is handed out as a changeable and the binding's disposable is returned.
    /// </summary>
    private IDisposable initPresets(IConfigWriterPanel panel, IObservableCollection<ParameterPreset> presets,
        out ICanChange<ParameterPreset> selected)
    {
        var d = presets.BindCombobox(panel.Presets.Combo, ParameterPreset.Empty, out var select);

        selected = select;

        return d;
    }
}
