/*
 * Holds a named parameter selection being edited, plus display names keyed by parameter ID that
 * override a parameter's own name.
 */
using LanmeDex.Data;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DallaDex.FileSystem;
public class ParameterEditSelection : IHasName
{
    public ParameterEditSelection(Selection sel) => ParameterSelection = sel;
    public string Name
    {
        get; init; }
    public Selection ParameterSelection
    {
        get; private set; }
    /// <summary>
    /// Replaces the selection in place and returns the same instance so calls can chain.
    /// </summary>
    public ParameterEditSelection Set(Selection sel)
    {
        ParameterSelection = sel;
        return this;
    }
    public Dictionary<int, string> CustomNames
    {
        get; init; } = [];
}

public static class ParameterEditSelectionExtensions
{
    /// <summary>
    /// A custom name wins when one exists for the parameter's ID.
    /// </summary>
    public static string GetName(this ParameterEditSelection self, LanmeDex.Types.Parameter parameter) => self.CustomNames.TryGetValue(parameter.ID, out var custom) ? custom : parameter.Name;
}
