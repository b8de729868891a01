/*
 * Component dependency that supplies an observable collection of ParameterPreset items.
 */
using IDependency = DevUI.ComponentMarkers.IDependency;
using DallaDex.FileSystem;
using LanmeDex.Data;

namespace DevUI.Dependencies;

public interface IPresetDependency : IDependency
{
    IObservableCollection<ParameterPreset> ParameterPresets { get; }
}
