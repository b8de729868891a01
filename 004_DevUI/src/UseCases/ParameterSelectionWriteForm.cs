/*
 * Hosts the parameter write panel as a form. The constructor passes onLaunch to ConfigLauncher,
 * which hands it the panel and a dependency holding the device search and parameter access tasks.
 * Those two tasks are then registered with the panel's processing display.
 */
using IDependency = DevUI.ComponentMarkers.IDependency;
using NorleRo.Types;

namespace DevUI.UseCases; 

using Dependencies;
using Forms;
using UserControls;
using DallaDex.Communication;

public class ParameterSelectionWriteForm : FormBase<ParameterSelectionWritePanel, IParameterSelectionWritePanel> {
    /// <summary>
    /// The parameterless form uses a Dependency whose tasks are fresh default instances.
    /// </summary>
    public ParameterSelectionWriteForm() : this(new()) { }

    public ParameterSelectionWriteForm(Dependency dependency) {
        ConfigLauncher(dependency, onLaunch);
        }

    private void onLaunch(IParameterSelectionWritePanel panel, Dependency handle) {
        var (_, setStatus) = panel.Processing.TrackTasks(
                handle.DeviceSearch,
                handle.Parameter
                );
        }

    /// <summary>
    /// Either task can be replaced through init syntax; any task not given defaults to a new
    /// instance.
    /// </summary>
    public record Dependency : IDependency {
        public DeviceSearchTask DeviceSearch { get; init; } = new();

        public ParameterAccessTask Parameter { get; init; } = new();
        }

    public override string FormTitle => "Write Device Parameter App";
    }
