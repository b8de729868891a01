using DevUI.GUI_Elements;
using DevUI.Bindings;
using System;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.CleanUp;
using NorleRo.Linq;
using System.Reactive;
using NorleRo.Reactive;
using DevUI.Bindings.TreeBindings;
using DevUI.WinForms;

namespace DevUI.UserControls.Parameters;

/// <summary>
/// contains all logic of the parameter input tree for write type device params.
/// </summary>
/// <param name="HasInitValue"> retrieves the last active write value, of a corresponding </param>
internal class WriteTreeClickHandlerLogic(PredicateGetter<IHasID, ParameterValue> HasInitValue, Action<IHasID> Remove, Action<Parameter<ParameterValue>> Add)
{
    private readonly PredicateGetter<IHasID, ParameterValue> hasInitValue = HasInitValue;
    private readonly Action<IHasID> DeleteParam = Remove;
    private readonly Action<Parameter<ParameterValue>> AddParamValue = Add;
    /// <summary>
    /// Holds the running edit session; an empty session has ID default and a no-op disposable, so
    /// disposing it is always harmless.
    /// </summary>
    private edit currentEdit = new();

    /// <summary>
    /// disposes any edit session is currently poening
    /// </summary>
    public void DisposeEdit() => currentEdit.Dispose();

    /// <summary>
    /// adds observeable event handler to parameter binding
    /// </summary>
    /// <param name="binding">binding, the event handlers are added to</param>
    /// <returns>disposeable combination of addtional handlers</returns>
    public IDisposable AddHandlers(ParameterTreeViewBinding binding)
    {
        var validationControl = new ParameterFieldValidationControl();
        var constructor = new EditFieldConstructor();

        // gets parameters when gui elements are clicked that represent them.
        IDisposable clickHandling = binding.FirstColumnClicked.Subscribe(edit_trigger);

        //delete param when remove icon is clicked
        IDisposable deletionHandling = binding.SecondColumnClicked.Subscribe(delete_trigger);

        return Disposables.Collect(clickHandling, deletionHandling);

        /// <summary>
        /// logic for passing an edit control to a parameter
        /// </summary>
        void edit_trigger(ClickEvent click)
        {
            // Ends any running edit before a new click, so only one edit field is open at a time,
            // even when the click lands on a non-editable node.
            currentEdit.Dispose();

            // Clicks on nodes that match no known parameter, or on parameters that are not
            // write-only, open no edit field.
            if (!ParameterLookup.All.TryGetID(click, out var param)) return;

            if (!ParameterLookup.Selections.WriteOnly.Includes(param)) return;

            var editControl = binding.EditParameter(click);

            var editField = constructor.GetEditField(param, editControl);

            // When a prior write value exists it pre-fills the input, so the user edits the last
            // active value instead of starting empty.
            if (hasInitValue(click).TryGet(out var initValue))
                editField.Input.Value = initValue.Text;

            var validationSubscription = validationControl.TrackValidation(param.AddValue(editField), out var validationIsUpdated);

            // A passed validation replaces the message with "[OK] text (data)"; a failed one shows
            // the failure message.
            validationIsUpdated.Subscribe(val => { if (!val.Failed(out var message)) { var value = val.Value; message = $"[OK] {value.Text} ({value.Data})"; } editControl.Notify(message); });

            // Runs on confirmation and when the field is disposing; only a value that passes
            // validation is added, and the session is always ended afterwards.
            var sendReadOut = () =>
            {
                var res = validationControl.Validate(param, editField.Input.Value);
                if (res.HasValue) AddParamValue(param.AddValue(res.Value));

                currentEdit.Dispose();
            };

            var editSubscription = Disposables.Collect(editField.Control.SubscribeConfirmation(sendReadOut),
                                                       editField.Control.SubscribeAbort(() => currentEdit.Dispose()),
                                                       editField.Disposing.Subscribe(sendReadOut));

            var editCleanUp = Disposables.Collect(validationSubscription,
                                                  editField,
                                                  editControl,
                                                  editSubscription,
                                                  binding.EmptyCellClick.Subscribe(() => currentEdit.Dispose()),
                                                  Disposables.Do(() => currentEdit = new()));

            // Assigned only after the clean-up is built; the ID lets delete_trigger spot the
            // parameter that is being edited.
            currentEdit = new(param.ID, editCleanUp);
        }


        /// <summary>
        /// logic for removing a paramverify
        /// </summary>
        void delete_trigger(ClickEvent click)
        {
            // A parameter under edit is not deleted, so the open field never points at a removed
            // value.
            if (currentEdit.ID == click.ID) return;

            DeleteParam(click);
            // Ends an edit of another parameter after the deletion.
            currentEdit.Dispose();
        }
    }

    /// <summary>
    /// represents an active parameter edit session of this parameter tree, including the editfield input session via Idisposable.
    /// </summary>
    /// <param name="Disposable">holds the lower abstraction levels, represents until when the edit session is ongoing</param>
    private record edit(int ID, IDisposable Disposable) : IHasID, IDisposable
    {
        /// <summary>
        /// Empty session with ID default and nothing to release.
        /// </summary>
        public edit() : this(default, Disposables.DoNothing) { }

        public void Dispose() => Disposable.Dispose();
    }
}
