/*
 * Builds the parameter edit panel. A search box looks up write-only parameters by name, and the
 * add action, run from either search confirmation or the Add button, puts a single unambiguous
 * match into displayedSelection. fillFlowPanel reacts to that selection's Added and Removed events
 * by creating or tearing down one container view per parameter ID. It pushes each new view through
 * a subject into ParameterFieldsControl, which compares edits with the loaded preset and exposes
 * the result as WriteList. DisplayPreset replaces both preset and selection, while DisplayEmpty
 * replaces only the selection and keeps the previous preset for comparisons.
 */
using DevUI.Bindings;
using DevUI.GUI_ControlTypes;
using DevUI.UserControls;
using DevUI.UserControls.Parameters;
using DevUI.WinForms;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Subjects;
using System.Windows.Forms;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Extensions;
using NorleRo.Formatters;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;

namespace DevUI.UseCases {
    public class EditParameterView : BaseView, IParameterEdit {
        /// <summary>
        /// Parameters currently shown; DisplayPreset, DisplayEmpty, the add action and each
        /// container's close button all change it, and fillFlowPanel follows its events.
        /// </summary>
        private SelectionEditor displayedSelection = new();
        /// <summary>
        /// Baseline for CanAdd and HasInitValue; it starts empty, so until a preset is displayed no
        /// field has an initial value and CanAdd is true for every parameter.
        /// </summary>
        private ParameterList preset = new();
        /// <summary>
        /// Keyed by parameter ID; AddOrUpdate means adding the same ID again replaces the earlier
        /// teardown action instead of keeping both.
        /// </summary>
        private Dictionary<int, Action> removeHandles = new();

        public ICanChange<ParameterWriteConfig> WriteList { get; }

        public void DisplayPreset(ParameterPreset Preset) {
            preset = Preset.Value;
            displayedSelection.Set(preset.AsSelection());
        }

        public void DisplayEmpty(IEnumerable<Parameter> parameter) {
            displayedSelection.Set(parameter.AsSelection());
        }

        /// <summary>
        /// Construct an EditParameterView object
        /// 
        /// Register initial and later selected parameters for display in the edit view
        /// </summary>
        public EditParameterView(IEditParameterPanel panel, out IDynamicProperty<Selection> displayed) {
            // Reads and writes go straight to displayedSelection; callOnCreation makes the
            // property notify once immediately with the current value.
            var displayedProperty = new DynamicProperty<Selection>(() => displayedSelection.Value, displayedSelection.Set);
            displayed = displayedProperty;
            displayedSelection.OnChanged(displayedProperty.NotifyChanged, callOnCreation: true);

            var searchResult = new Selection();

            panel.Search.Subscribe((input) => {
                // Empty input clears the previous matches, so a later add action finds no single
                // match and does nothing.
                if (input == "") {
                    searchResult.Clear();
                    panel.Add.IsEnabled = false;
                    return;
                }

                var parameters = ParameterNameSearch.WriteOnly.Search(input);
                searchResult = parameters.AsSelection();
                // Add is enabled only for exactly one match; e.g. 2 matches leave it disabled and
                // show the ambiguity message.
                panel.Add.IsEnabled = searchResult.Count == 1; 
                // The ambiguity message is shown only for 2 or 3 matches; 0, 1 or 4 and more
                // matches leave the caption empty.
                if (searchResult.Count <= 1 || searchResult.Count > 3)
                    panel.InfoMessage.Caption = "";
                else
                    panel.InfoMessage.Caption = "Ambiguity between: " + parameters.SelectNames().FriendlyEnum("and");

                // A single match completes the search box with that parameter's full name.
                if (searchResult.Count == 1)
                    panel.Search.SetCaption_NoEvent(parameters.First().Name);
            });

            var disableAdd = Disposables.Collect(
                panel.Search.SubscribeConfirmation(action),
                panel.Add.OnClick(action)
            );

            // Must run before ParameterFieldsControl is created, because it supplies the
            // editFields stream that control is built from.
            fillFlowPanel(panel.FlowPanel, displayedSelection, out var editFields);

            ParameterWriteConfig ApplyConfig(ParameterList list) => (ParameterWriteConfig)list;

            ParameterFieldsControl parameterFields = new(editFields) { 
                CanAdd = p => {
                    // True when the parameter is not in the preset or its data bytes differ; e.g.
                    // preset data {1,2} and edited data {1,2} give false.
                    if (!preset.ContainsID(p, out var Parameter)
                        || !p.Value.Data.SequenceEqual(Parameter.Value.Data))
                        return true;
                    return false;
                },
                HasInitValue = p => preset.ContainsID(p, out var Parameter)
                    ? (true, Parameter)
                    : (false, null)
            };

            parameterFields.Validations.Subscribe(p => {
                string message = "";
                // An empty validation message clears the info caption; otherwise it is prefixed
                // with the parameter name.
                if (p.Message != "")
                    message = $"{p.ValidatedParameter.Name} : " + p.Message;
                
                panel.InfoMessage.Caption = message;
            });

            // Each list coming from the fields is cast to a ParameterWriteConfig.
            WriteList = parameterFields.Select(ApplyConfig);
            
            void action() {
                // Acts only on exactly one match; the search text is cleared afterwards.
                if (searchResult.Count == 1) {
                    displayedSelection.Add(searchResult);
                    panel.Search.Caption = "";
                }
            }
        }

        void fillFlowPanel(IFlowPanel flowPanel, SelectionEditor displayedSelection, out IObservable<SingleParameterContainerView> editFields) {
            // Emits every newly created container view, which feeds ParameterFieldsControl.
            Subject<SingleParameterContainerView> editSubject = new();
            editFields = editSubject;

            void _addControl(Parameter p) {
                Panels.SingleParameterContainerPanel panel = new();
                var view = new SingleParameterContainerView(panel, p);
                

                flowPanel.AddControl(panel, out var removeFromFlp);
                // The stored action removes the panel from the flow panel and disposes the view,
                // in that order.
                removeHandles.AddOrUpdate(p.ID, () => { 
                    removeFromFlp();
                    view.Dispose();
                });


                editSubject.OnNext(view);

                // Closing only removes the parameter from the selection; the actual teardown
                // happens through the Removed handler below.
                panel.Close.OnClick(() => displayedSelection.Remove(p));
            }

            displayedSelection.Added.Subscribe(sel => {
                // Selected IDs are resolved to Parameter objects via ParameterLookup.All before
                // creating controls.
                foreach (var p in ParameterLookup.All.ApplySelection(sel))
                    _addControl(p);
            });

            void _removeControl(int id) {
                // IDs without a stored handle are ignored, and the handle is removed after running
                // so it cannot run twice.
                if (removeHandles.TryGetValue(id, out var remove)) {
                    remove();
                    removeHandles.Remove(id);
                }
            }
 
            displayedSelection.Removed.Subscribe(sel => {
                foreach (var id in sel)
                    _removeControl(id);
            });
        }
    }
}
