/*
 * Connects the edit and config panels of the parameter table: switching between them copies the
 * current selection from one to the other. Each selection change rebuilds SelectedParameter from
 * every known parameter and stores the selection back into EditSelection.
 */
using DevUI.UserControls;
using DevUI.UserControls.Parameters;
using DevUI.WinForms;
using System;
using System.Collections.Generic;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using static DallaDex.FileSystem.AppFilesOld;

namespace DevUI.UseCases
{
    internal class ParameterTableEditView : BaseView, IParameterEdit
    {
        private EditParameterView _editView;
        public ICanChange<ParameterWriteConfig> WriteList => _editView.WriteList;
        public void DisplayPreset(ParameterPreset Preset) => _editView.DisplayPreset(Preset);
        public void DisplayEmpty(IEnumerable<Parameter> parameter) => _editView.DisplayEmpty(parameter);
        public ParameterDeviceRequest SelectedParameter = new ParameterDeviceRequest(false);

        public ParameterTableEditView(IParameterTableEditPanel panel)
        {
            _editView = new EditParameterView(panel.Edit, out var editParameter);
            var parameterConfig = new ParameterEditContentView(panel.Config, out var configParameter);



            // Copies the edit panel's selection into the config panel before it is shown.
            panel.Edit.OpenEditor.OnClick(() =>
            {
                configParameter.Value = editParameter.Value;
                panel.Display.DisplayConfig();
            });
            // Copies the config selection back so the edit panel shows what was chosen there.
            panel.Config.CloseConfig.OnClick(() =>
            {
                editParameter.Value = configParameter.Value;
                panel.Display.DisplayEdit();
            });
            editParameter.Value = EditSelection.EditSelection.ParameterSelection;


            editParameter.Subscribe(sel =>
            {
                // A new request is built on each change, holding the parameters from
                // ParameterLookup.All that the selection picks.
                SelectedParameter = new ParameterDeviceRequest(false) { ParameterLookup.All.ApplySelection<Parameter>(sel) };


            });
            editParameter.Subscribe(sel =>
            {
                // Stores the selection so a later view starts from it.
                EditSelection.EditSelection = EditSelection.EditSelection.Set(sel);
            });

            // Disposing this view also disposes both child views.
            this.DisposeWith(Disposables.Collect(_editView, parameterConfig));




        }
    }
}
