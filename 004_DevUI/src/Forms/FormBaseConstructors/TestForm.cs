using DevUI.Forms;
using DevUI.GUI_Elements;
using DevUI.InvocationService;
using DevUI.Panels;
using DallaDex.Processing;
using NorleRo.CleanUp;

namespace DevUI.Forms.FormBaseConstructors;

/// <summary>
/// Form hosting an ApplyMagnetPanelView; dropped files are accepted but the drop handler takes no
/// action.
/// </summary>
public class TestForm : FormBase<ApplyMagnetPanel, IApplyMagnetPanel>
{
    public override string FormTitle => "Test Form";

    public TestForm()
    {
        ConfigLauncher(new Dependencies(), onLaunch);
        EnableDragAndDrop(onDragAndDrop);
    }

    private void onLaunch(IApplyMagnetPanel panel, Dependencies handle)
    {
        // The view keeps a reference to the task, so it is disposed with the form, not when this
        // method returns.
        var task = new DeviceAccessTask().DisposeWith(this);
        AddComponent(new ApplyMagnetPanelView(panel,task));
    }

    private void onDragAndDrop(IEnumerable<string> paths)
    {

    }

    public record Dependencies : ComponentMarkers.IDependency
    {
    }
}
