/*
 * Wires the write panel to its tasks. Device search produces a scope, and the Read and Write
 * buttons are enabled from that scope and from the edit write list. Read fetches the selected
 * parameters from the scoped device through the parameter task, shows them in the edit table and
 * points the search at the list's owner.
 */
using DevUI.GUI_Elements;
using DevUI.Logging;
using DevUI.UserControls;
using DevUI.UserControls.DeviceSearch;
using DevUI.WinForms;
using DallaDex.Communication;
using DallaDex.Settings;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Reactive;

namespace DevUI.UseCases; 

using System.Linq;
using Dependencies;
using UserControls.Parameters;
using LanmeDex.Types;
using NorleRo.Interfaces;

public class ParameterSelectionWriteView : BaseView {
    public ParameterSelectionWriteView(IParameterSelectionWritePanel panel, dependency handle) {
        var editView = new ParameterTableEditView(panel.EditPanel);
        IParameterEdit edit = editView;
    #region search
        var searchView = new DeviceSearchView(panel.DeviceSearch, new() {Available = ScopeSettings.SelectableScopes, SearchDevice = (_, id) => new Mission<LanmeDex.DRANOVEXDevice>(() => handle.DeviceSearch.SearchDevice(id))});
        var scope = searchView.Scope;
        // Write needs a defined scope and at least one write-list entry. With no scope or an empty
        // list it stays disabled.
        Predicate canWrite = () => scope.IsDefined && edit.WriteList.Value.WriteList.Any();
        var subscription = Disposables.Collect(
                scope.Subscribe(_ => {
                    panel.WriteToDevice.IsEnabled = canWrite();
                    // Read depends only on the scope, so it is enabled once a device is defined,
                    // even with an empty write list.
                    panel.ReadFromDevice.IsEnabled = scope.IsDefined;
                    }),
                edit.WriteList.Subscribe(_ => panel.WriteToDevice.IsEnabled = canWrite())
                );
    #endregion
        panel.ReadFromDevice.OnClick(() => {
            if(scope.IsNotAvailable(out var device)) {
                return;
                }
            var request = editView.SelectedParameter;
            // An empty selection means nothing to read, so the click returns without starting a
            // call.
            if(!request.Any()) {
                return;
                }
            var read = new Mission<DeviceParameterList>(() => handle.Parameter.ReadParameter(device, request));
            GuiTracer.Call(this, read, device, "readParamter").DisableButton(panel.ReadFromDevice)
                    .OnSuccess(list => {
                        edit.Display(list.List);
                        // The values are shown first, then the search view is pointed at the
                        // device that owned the returned list.
                        searchView.SetScope(list.Owner);
                        }); //you can select another scope
            });
        }

    /// <summary>
    /// Extra needs beyond IScopeDependency: the parameter task used for reads and the device search
    /// used by the search view.
    /// </summary>
    public interface dependency : IScopeDependency {
        ParameterAccessTask Parameter { get; }
        DeviceSearchTask DeviceSearch { get; }
        }
    }
