using DallaDex.KeyFiles;
using DevUI.Controls;
using DevUI.Formating;
using DevUI.WinForms;
using NorleRo.Classes;
using NorleRo.Interfaces;
using RTA.Behaviour;
using RTA.Panels;

namespace FrontEndApps.Tests.RTA;

// AppContext sets the process-wide device lists and filter, so this runs alone.
[CollectionDefinition(nameof(StatusBarTests), DisableParallelization = true)]
[Collection(nameof(StatusBarTests))]
public class StatusBarTests
{
    // The status bar joins the transmitter list and the key files: it must show both counts from
    // the start and follow the key files.
    [Fact]
    public void StatusShowsBothCountsFromTheStartAndFollowsTheKeyFiles()
    {
        var context = new global::RTA.AppContext();
        var info = new Label();
        using var view = new StatusBarView(new IMainPanel.RTA_StatusBar(info, new Label(), new Bar()), context, out _);
        Assert.Equal("[0] Transmitters and [0] Drop Off Files detected.", info.Caption.Text);

        context.Keyfiles.AddFolderUnsave(new Listed(Path.GetTempPath(), 3), out var notify);
        notify();
        Assert.Equal("[0] Transmitters and [3] Drop Off Files detected.", info.Caption.Text);
    }

    // A folder that lists n key files without reading any file (nothing is verified or passed).
    class Listed(string path, int count) : KeyFileFolder(path)
    {
        public override bool HasChanged()
        {
            keyfiles = Enumerable.Range(1, count).Select(id => new KeyFile(new($"{id}.keyx"), (uint)id)).ToList();
            return true;
        }
    }

    internal class Label : ILabel
    {
        public string EditorCaption => "";
        public void SetTooltip(Getter<string> tooltip) { }
        public void Invoke(Action invoke) => invoke();
        public Action OnClickHandler { get; set; } = () => { };
        public FormatedString Caption { get; set; } = "";
        public bool IsVisible { get; set; }
        public bool IsEnabled { get; set; }
    }

    class Bar : Label, IProgressBarNew
    {
        public void SetProgress(ICompletable completableProgress) { }
        public void SetProgress(ProgressTotal progress) { }
        public void Finish() { }
    }
}
