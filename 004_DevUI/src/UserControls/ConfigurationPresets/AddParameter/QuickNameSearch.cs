/*
 * Logs, as the user types, both the matched parameter subsystem and how many parameter names
 * match. Each keystroke runs both searches on the same text.
 */
namespace DevUI.UserControls.ConfigurationPresets.AddParameter;

using System;
using System.Linq;
using DevUI.Forms;
using DevUI.Logging;
using DevUI.WinForms;
using LanmeDex.Types;

public class QuickNameSearch : BaseView
{
    public QuickNameSearch(ITextBox input)
    {
        var subsystemSearch = new ParameterSubsystemSearch();
        var nameSearch = ParameterNameSearch.WriteOnly;
        // Runs on each text change; the discard drops the subscription handle, and the results are
        // only logged.
        _ = input.Subscribe(text =>
        {
            var subsystem = subsystemSearch.Search(text);
            Log.Debug($"subsystemSearch: {subsystem}");

            var results = nameSearch.Search(text);
            Log.Debug($"nameSearch : {results.Count()} values");
        });
    }
}
