using DevUI.Formating;
using DevUI.UserControls;
using DevUI.WinForms;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace FrontEndApps.Tests.DevUI;

public class DevUIMendTests2
{
    // A progress that starts halfway through a larger range: the bar shows the part done within
    // the range, not the absolute position.
    [Fact]
    public void ProgressWithANonZeroStartFillsTheBarByThePartDone()
    {
        var panel = new Panel();
        var component = new ProgressBarComponent(panel);

        component.SetProgress(new Progress { Start = 50, Current = 60, End = 100 });

        Assert.Equal((10, 50), panel.Shown);
        Assert.Equal("20%", panel.ProgressValue.Caption.Text);
    }

    class Panel : IProgressBarPanel
    {
        public (int value, int total) Shown { get; private set; }
        public ILabel ProgressInfo { get; } = new Label();
        public ILabel ProgressValue { get; } = new Label();
        public void SetProgress(int value, int total) => Shown = (value, total);
    }

    class Label : ILabel
    {
        public string EditorCaption => "";
        public void SetTooltip(Getter<string> tooltip) { }
        public void Invoke(Action invoke) => invoke();
        public Action OnClickHandler { get; set; } = () => { };
        public FormatedString Caption { get; set; } = "";
        public bool IsVisible { get; set; }
        public bool IsEnabled { get; set; }
    }
}
