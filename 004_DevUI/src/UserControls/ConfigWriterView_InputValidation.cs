/*
 * Validates the device ID, production number and production date text boxes and exposes the
 * result, together with the selected preset, as a changeable. That changeable is recomputed on any
 * input, preset or scope change. A second method keeps the production number mirroring the device
 * ID until the two differ, and refills the production number from the device ID when it is
 * cleared. Both methods return disposables that the caller must hold to keep the subscriptions
 * alive and must dispose to release them.
 */
using DevUI.WinForms;
using DallaDex.FileSystem;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.Parameters;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using static NorleRo.Reactive.ChangeableExtensions;
using static NorleRo.Reactive.ISignalExtensions;

namespace DevUI.UserControls;

public class ConfigWriterView_InputValidation : DisposableObject
{
    /// <summary>
    /// Validation result carrying the parsed values; the error constructor leaves the numbers at 0
    /// and the date at its default.
    /// </summary>
    public class arguments : Validation
    {
        public int DeviceID { get; }
        public int ProductionNumber { get; }
        public DateTime ProductionDate { get; }

        /// <summary>
        /// Defaults to a "Null" preset with an empty list; Init replaces it only on a successful
        /// result.
        /// </summary>
        public ParameterPreset Preset { get; init; } = new ParameterPreset("Null", new ParameterList(false));

        public arguments(string errorMessage) : base(errorMessage) { }

        public arguments(int deviceID, int prodID, DateTime productionDate) : base(true)
        {
            DeviceID = deviceID;
            ProductionNumber = prodID;
            ProductionDate = productionDate;
        }
    }

    public record panel(ITextBox DeviceID, ITextBox ProductionNumber, ITextBox ProductionDate)
    {
        public panel(IConfigWriterPanel pan)
            : this(pan.Edit.DeviceID, pan.Edit.ProductionNumber, pan.Edit.ProductionDate) { }
    }

    /// <summary>
    /// The result is computed once immediately, so validation holds a value before any input event
    /// arrives.
    /// </summary>
    public IDisposable Init(panel panel, ICanChange<ParameterPreset> presets, ISignal scope, out ICanChange<arguments> validation)
    {
        var validateConfig = () =>
        {
            // Fields are checked in order and the first failure's message is returned; a bad
            // device ID hides a bad date.
            var validID = panel.DeviceID.ValidateInt("Device ID");
            if (validID.Failed(out var error))
            {
                return new arguments(error);
            }
            var validProdID = panel.ProductionNumber.ValidateInt("Production Number");
            if (validProdID.Failed(out error))
            {
                return new arguments(error);
            }
            var validProdDate = panel.ProductionDate.ValidateDate("Production Date");
            if (validProdDate.Failed(out error))
            {
                return new arguments(error);
            }
            return new arguments(validID.Value, validProdID.Value, validProdDate.Value) { Preset = presets.Value };
        };
        Changeable<arguments> configChanged = new(validateConfig());

        // Each change replaces the whole result and reads the current preset at that moment.
        var checkConfig = () => configChanged.Value = validateConfig();

        validation = configChanged;

        // The ReplaceDate disposable is collected too, so it ends together with the change
        // subscriptions.
        return Disposables.Collect(
            panel.DeviceID.Subscribe(_ => checkConfig()),
            panel.ProductionDate.Subscribe(_ => checkConfig()),
            panel.ProductionNumber.Subscribe(_ => checkConfig()),
            scope.Subscribe(() => checkConfig()),
            presets.Subscribe(_ => checkConfig()),
            panel.ProductionDate.ReplaceDate()
        );
    }

    public IDisposable SyncIDInputs(ITextBox deviceID, ITextBox productionNumber)
    {
        bool inSync = true;
        // inSync records whether the production number last equalled the device ID text; while it
        // is true, device ID edits are copied over with SetCaption_NoEvent.
        var trackSync = productionNumber.Subscribe(val => inSync = val == deviceID.Caption.Text);
        var refillWhenCleared = productionNumber.Subscribe(val =>
        {
            // Clearing the production number refills it from a non-empty device ID.
            if (val == "" && deviceID.Caption != "")
            {
                productionNumber.SetCaption(deviceID.Caption);
            }
        });

        var doSync = deviceID.Subscribe(val =>
        {
            if (inSync)
            {
                productionNumber.SetCaption_NoEvent(val);
            }
        });

        return Disposables.Collect(trackSync, refillWhenCleared, doSync);
    }
}
