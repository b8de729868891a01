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
    public override void Dispose()
    {
        base.Dispose();
    }
}
