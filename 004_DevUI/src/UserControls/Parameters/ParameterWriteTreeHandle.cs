/*
 * Drives a parameter tree in which the user edits values to be written, compared against
 * telemetry. Display or DisplayPreset loads telemetry, the available selection and the ignored
 * selection into the private _writeListObject. That object publishes a fresh ParameterWriteConfig
 * on WriteList whenever the write list or the ignored selection changes. Click handlers wired in
 * the constructor add, drop or restore edited values, refresh the row, and call updateWriteConfig
 * to republish. The visible rows are recomputed from telemetry, plus the available parameters when
 * ShowWritables is on, whenever the user filter or ShowWritables changes.
 */
using DevUI.Bindings;
using DevUI.Bindings.TreeBindings;
using DevUI.Formating;
using DevUI.GUI_Elements;
using DevUI.InvocationService;
using DevUI.InvocationService.DisplayInterfaces;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Serialization;
using LanmeDex.Types;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Types;

namespace DevUI.UserControls.Parameters;

public class ParameterWriteTreeHandle : Scope, IParameterEdit, IParameterFilter, IPresetDisplay, IDeviceDisplay
{
    /// <summary>
    /// Called once from the constructor; checkboxes are on by default and parameter IDs are always
    /// shown.
    /// </summary>
    protected virtual IParameterTreeConfiguration GetTreeViewConfiguration(bool enableCheckboxes = true) => new ParameterTreeViewConfiguration() { EnableSelections = enableCheckboxes, ShowParameterID = true };
    /// <summary>
    /// What parameters are intended to be written by default in this device
    /// </summary>
    private static Selection Writeable => ParameterLookup.Selections.WriteOnly;
    /// <summary>
    /// Display keeps only parameters in this selection, so values outside it never become telemetry
    /// or editable rows.
    /// </summary>
    public virtual Selection DefaultWriteSelection { get; } = Writeable;
    /// <summary>
    /// Applied to displayed lists and to the writable rows added under ShowWritables; init-only, so
    /// it is fixed for each handle.
    /// </summary>
    public Selection IgnoredParameters { get; init; } = Selection.Empty;
    public bool ShowWritables
    {
        get { return showWritables.Value; }
        set { showWritables.Value = value; }
    }
    /// <summary>
    /// Backing Changeable, so the subscription made in Display re-pushes the tree selection when
    /// ShowWritables flips.
    /// </summary>
    private Changeable<bool> showWritables = new(false);
    public TreeFontStyling NodeFonts { get; set; } = TreeFonts.Some;
    /// <summary>
    /// Replaced in the constructor by the click logic's DisposeEdit; Display calls it first to end
    /// any open edit.
    /// </summary>
    private Action disposeCurrentEdit = () => { };
    private _writeListObject _writeList = new();
    public ICanChange<ParameterWriteConfig> WriteList => _writeList;
    /// <summary>
    /// Starts as every parameter, so nothing is hidden until FilterParameter is called.
    /// </summary>
    private Changeable<Selection> userFilter = new(ParameterLookup.Selections.All);
    private UniqueDisposable _displayContent = new();
    /// <summary>
    /// No-op until the constructor sets it to republish from the current write list and ignored
    /// selection.
    /// </summary>
    private Action updateWriteConfig = () => { };
    /// <summary>
    /// Telemetry is the filtered list from the last Display; writelist is the edit list of the
    /// current config.
    /// </summary>
    private ParameterList telemetry => _writeList.Telemetry;
    private ParameterList writelist => _writeList.Value.WriteList;
    private ParameterTreeViewBinding binding;

    #region IParameterTreeHandle
    public virtual void Display(ParameterList parameterList, Selection availableParameter, Selection ignoredParameter)
    {
        // Ends any in-progress cell edit before the content beneath it is replaced.
        disposeCurrentEdit();
        Map<ParameterList, ParameterList> applyFilters = (list)
        => list.ApplySelection(DefaultWriteSelection).Filter(IgnoredParameters).AsParameterList();
        parameterList = applyFilters(parameterList);
        // Setting this may notify the constructor's link, but _writeList.Set below publishes
        // afterwards, so the final config reflects the new list.
        binding.IgnoredParameter.Value = ignoredParameter;
        // Displayed parameters are always available to edit, even if the caller's selection left
        // them out.
        availableParameter = availableParameter.Concat(parameterList);

        // Baseline for the changed flag: a later config is flagged only when its ignored selection
        // differs from the one passed in here.
        _writeList.IgnoredHasChanged = (Selection ign) => !ign.IsEqualSelection(ignoredParameter);
        // Stores the filtered list as telemetry and publishes a config with an empty write list,
        // discarding earlier edits.
        _writeList.Set(parameterList, availableParameter, ignoredParameter);
        // Rows shown are telemetry narrowed by the user filter, plus, with ShowWritables on, the
        // available parameters filtered by IgnoredParameters.
        Action push = () =>
        {
            var filter = telemetry.ApplySelection(userFilter.Value).AsSelection();
            if (ShowWritables)
                filter = filter.Concat(availableParameter.Filter(IgnoredParameters));

            binding.PushParameterSelection(filter.AsSelection());
        };

        // Re-runs push whenever the user filter or ShowWritables changes; both subscriptions are
        // kept together in _displayContent.
        _displayContent.Value = Disposables.Collect(
            userFilter.Subscribe(_ => { push(); }, nameof(Display)),
            showWritables.Subscribe(_ => { push(); }, nameof(Display))
        );
        // Pushes once now, so the tree shows the new content without waiting for a change.
        push();

    }
    /// <summary>
    /// Builds the three callbacks for WriteTreeClickHandlerLogic and returns the disposable from
    /// attaching them to the binding; the out parameter receives the logic's DisposeEdit.
    /// </summary>
    private IDisposable clickHandlers(ParameterTreeViewBinding binding, out Action disposeCurrentEdit){
        // Starting value for an edit: the pending write value if one exists, otherwise the
        // telemetry value, otherwise (false, null).
        PredicateGetter<IHasID, ParameterValue> initValue = (IHasID id) =>
        {
            if(writelist.ContainsID(id, out var parameter) || telemetry.ContainsID(id, out parameter))
                return (true, parameter.Value)!;
            return (false, null)!;
        };
        // Restores a row to telemetry by dropping its pending write; it does nothing if the row
        // has no pending write.
        Action<IHasID> clearChanges = id =>
        {
            if (writelist.ContainsID(id, out _))
            {
                writelist.Remove(id.ID);
                binding.RefreshRow(id);
                updateWriteConfig();
            }
        };
        var serialize = new ParameterSerializer();
        Action<Parameter<ParameterValue>> changeParameter = value =>
        {
            if (initValue(value).TryGet(out var oldValue))
            {
                serialize.Deserialize(value.ID, oldValue.Data);
                serialize.Deserialize(value.ID, value.Value.Data);
            }
            // A value equal byte for byte to telemetry is not added to the write list. An entry
            // that is already listed is removed.
            var sameAsTelemetry = telemetry.ContainsID(value, out var telemetryValue) && telemetryValue.Value.Data.SequenceEqual(value.Value.Data);
            if (!sameAsTelemetry)
            {
                writelist.Add(value);
                updateWriteConfig();
            }
            else if (writelist.ContainsID(value, out _))
            {
                writelist.Remove(value.ID);
                updateWriteConfig();
            }
            // The row is refreshed in every branch, so the Info column switches between Restore,
            // Clear Changes and blank.
            binding.RefreshRow(value);
        };
        var handle = new WriteTreeClickHandlerLogic(initValue, clearChanges, changeParameter);
        // Handed out so that Display can end an edit started through this logic.
        disposeCurrentEdit = handle.DisposeEdit;

        return handle.AddHandlers(binding);
    }
    #endregion
    #region TreeConfiguration
    public ParameterWriteTreeHandle(ITreeView tree, bool enableCheckboxes = true)
    {
        // Runs before binding exists, so an override must not rely on it.
        var config = GetTreeViewConfiguration(enableCheckboxes);
        // Both columns read live from writelist and telemetry, so RefreshRow picks up changes
        // without rebinding.
        var views = new ParameterTreeColumn[]
        {
            ("Configuration", new TextProvider<Parameter>(editColumnValues)),
            ("Info", new TextProvider<Parameter>(helpColumnValues))
        };
        binding = config.BindTree(tree, views[0], views[1]).Named("paramWriteTree");
        var disposeHandle = clickHandlers(binding, out this.disposeCurrentEdit);
        // Whenever the binding's ignored selection changes, the config is republished with the
        // current write list and that selection.
        var link = binding.IgnoredParameter.Subscribe(_writeList.Update);
        // Republishes after each edit, using the current write list and the configuration's
        // ignored selection.
        updateWriteConfig = () => _writeList.Update(writelist, config.IgnoredParameter.Value);
        // The handler and link subscriptions are disposed together with this Scope.
        Disposables.Collect(disposeHandle, link).DisposeWith(this);
    }
    #endregion
    #region DisplayStuff
    /// <summary>
    /// A pending write value takes priority over telemetry; rows in neither list show empty text.
    /// </summary>
    private FormatedString editColumnValues(IHasID id)
    {
        if (writelist.ContainsID(id, out var listed))
            return listed.Value.Text;
        if (telemetry.ContainsID(id, out var telemetryValue))
            return telemetryValue.Value.Text;
        return (FormatedString)"";
    }

    /// <summary>
    /// For a row with a pending write, a differing telemetry text is offered for restore: telemetry
    /// "5" with written "7" gives "[Restore] 5". Otherwise, including when telemetry lacks the row,
    /// it shows "[Clear Changes]".
    /// </summary>
    private FormatedString helpColumnValues(IHasID id)
    {
        if (writelist.TryGetID(id, out var listed))
            if (telemetry.ContainsID(id, out var tel) && tel.Value.Text != listed.Value.Text)
                return "[Restore] " + tel.Value.Text!;
            else 
                return "[Clear Changes]";
        return (FormatedString)"";
    }
    #endregion
    #region Dialog Display
    /// <summary>
    /// Resets telemetry, selections and edits, then shows exactly the given parameters, bypassing
    /// the user filter and ShowWritables.
    /// </summary>
    public void DisplayEmpty(IEnumerable<Parameter> parameter)
    {
        _writeList.Clear();
        binding.PushParameterSelection(parameter.AsSelection());
    }
    #endregion
    #region IDeviceDisplay
    /// <summary>
    /// Displays the empty preset, which clears telemetry and the write list through Display.
    /// </summary>
    public void ClearData() => DisplayPreset(ParameterPreset.Empty);
    #endregion
    #region Write List
    /// <summary>
    /// Clears all Entries in the writable List
    /// </summary>
    public void ClearWriteList() => _writeList.ClearWritelist();
    #endregion
    #region ParameterPreset
    /// <summary>
    /// Preset values become telemetry and its writeable parameters become the available set. The
    /// ignored set is the writeable parameters filtered by the preset's values.
    /// </summary>
    public virtual void DisplayPreset(ParameterPreset Preset) => Display(Preset.Value, Preset.WriteableParameters, Preset.WriteableParameters.Filter(Preset.Value));
    #endregion
    /// <summary>
    /// The subscription made in Display re-runs push on this change; before any Display, the value
    /// is only stored.
    /// </summary>
    public void FilterParameter(Selection filterSelection)
    => userFilter.Value = filterSelection;
    /// <summary>
    /// Holds telemetry and the available and ignored selections, and publishes a new
    /// ParameterWriteConfig as Value on each write-list or ignored change; it starts at
    /// ParameterWriteConfig.Empty.
    /// </summary>
    private class _writeListObject : Changeable<ParameterWriteConfig>
    {
        public ParameterList Telemetry { get; private set; } = new ParameterList(false);
        public Selection Ignored { get; private set; } = Selection.Empty;
        private Selection availableParameters = Selection.Empty;
        /// <summary>
        /// Set by Display; the default reports no change, so configs published before any Display
        /// are never flagged.
        /// </summary>
        public Predicate<Selection> IgnoredHasChanged = (Selection _) => false;
        public _writeListObject() : base(ParameterWriteConfig.Empty) { }
        public void Set(ParameterList telemetry, Selection availableParameter, Selection ignoredParameter)
        {
            Telemetry = telemetry;
            Ignored = ignoredParameter;
            availableParameters = availableParameter;
            // Loading new telemetry always discards pending edits.
            ClearWritelist();
        }
        /// <summary>
        /// Every overload routes here, and each call publishes a new config object.
        /// </summary>
        public void Update(ParameterList editedParameter, Selection currentFilter)
        {
            Ignored = currentFilter;
            setWritelist(editedParameter);
        }
        public void Update(ParameterList editedParameter) => Update(editedParameter, Ignored);
        /// <summary>
        /// Keeps the current write list and swaps only the ignored selection.
        /// </summary>
        public void Update(Selection filter) => Update(Value.WriteList, filter);
        private void setWritelist(ParameterList editedParameter)
        {
            // Telemetry and the flag are init-only, so they are set in the initializer; the flag
            // compares against the baseline captured in Display.
            Value = new ParameterWriteConfig(editedParameter, availableParameters, Ignored)
            {
                Telemetry = Telemetry,
                _ignoredChangedFlag = IgnoredHasChanged(Ignored)
            };
        }
        public void ClearWritelist() => setWritelist(new ParameterList(false));

        /// <summary>
        /// Full reset used by DisplayEmpty; IgnoredHasChanged keeps the baseline from the last
        /// Display.
        /// </summary>
        public void Clear()
        {
            Telemetry = new ParameterList(false);
            Ignored = Selection.Empty;
            availableParameters = Selection.Empty;
            ClearWritelist();
        }
    }
}
