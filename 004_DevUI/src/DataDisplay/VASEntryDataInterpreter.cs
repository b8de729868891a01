using DevUI.DataDisplay;
using DevUI.WinForms;
using DallaDex.TextGenerators.DataText.Entry;
using LanmeDex.Data;
using LanmeDex.Properties;

namespace DevUI.DataDisplay
{
    /// <summary>
    /// Has no members.
    /// </summary>
    class VASEntryDataInterpreter
    {
    }
}
