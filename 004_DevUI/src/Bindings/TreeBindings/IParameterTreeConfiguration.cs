/*
 * Binds an ITreeView using two ParameterTreeColumn choices and exposes a changeable Selection of
 * ignored parameters.
 */
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.Bindings.TreeBindings;

public interface IParameterTreeConfiguration
{
    ICanChange<Selection> IgnoredParameter { get; } 
    ParameterTreeViewBinding BindTree(
        ITreeView tree, 
        ParameterTreeColumn firstColumn, 
        ParameterTreeColumn secondColumn);
}
