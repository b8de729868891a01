using DevUI.GUI_Elements;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Reactive;

namespace DevUI.Controls.Forms;

public partial class FormHandle : Scope
{
    public ISignal FormActive => formActive; 
    public Form FormControl { get; }
    
    Signal formActive = new Signal();
    /// <summary>
    /// Close runs under this flag so concurrent calls do not close and dispose at the same time.
    /// </summary>
    private SyncFlag closingFlag = new SyncFlag("closingFlag");

    public FormHandle(Form form)
    {
        FormControl = form;
        FormControl.FormClosing += onFormClosing;
        FormControl.WhenVisibilityChanged(onVisibilityChanged);
    }
    public void Close() =>
        closingFlag.Locked(()=>
        {
            // Closing is marshalled to the form's thread before the scope is disposed.
            FormControl.InvokeOrCallOrWhatever(FormControl.Close);
            Dispose();
        });
    /// <summary>
    /// The handle ends with its form: a close that is not cancelled disposes the scope.
    /// </summary>
    private void onFormClosing(object? sender, FormClosingEventArgs e)
    {
        if (!e.Cancel)
            Dispose();
    }

    /// <summary>
    /// Runs once, when the form first becomes visible.
    /// </summary>
    private void onVisibilityChanged() => formActive.Notify();

    public override void Dispose()
    {
        base.Dispose();
    }
}
