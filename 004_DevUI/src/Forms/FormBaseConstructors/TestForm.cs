using DevUI.Forms;
using DevUI.GUI_Elements;
using DevUI.InvocationService;
using DevUI.Panels;
using DallaDex.Processing;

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
        Dependencies dependencies = new Dependencies();
        ConfigLauncher(dependencies, onLaunch);
        EnableDragAndDrop(onDragAndDrop);
    }

    private void onLaunch(IApplyMagnetPanel panel, Dependencies handle)
    {
        // The task is disposed when this method returns, so the view keeps a reference to a
        // disposed task.
        using var task = new DeviceAccessTask();
        AddComponent(new ApplyMagnetPanelView(panel,task));
    }

    private void onDragAndDrop(IEnumerable<string> paths)
    {

    }

    public record Dependencies : ComponentMarkers.IDependency
    {
    }
}
