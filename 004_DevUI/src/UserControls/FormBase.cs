/*
 * Base for the content of a form: a subclass builds the panel and can declare size, title and
 * dialog mode. FormBindingHandle holds the signals and form info through which this object and its
 * host talk to each other. Close requests and form configuration go through these signals.
 * OnFormCreated raises FormCreated, which runs callbacks queued by ConfigForm.
 */
using IDependency = DevUI.ComponentMarkers.IDependency;
using DevUI.Controls;
using DevUI.Dependencies;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Reactive;

namespace DevUI.UserControls;

internal class FormBindingHandle
{
    public Optional<IDependency> Dependency { get; }= Optional<IDependency>.Empty;
    public Signal CloseRequest { get; } = new Signal();
    public Signal FormCreated { get; } = new Signal();
    public ParentInfo FormInfo { get; set; } = new ParentInfo(new());
    public Optional<DragAndDropDelegate> DragAndDrop { get; set; } = Optional<DragAndDropDelegate>.Empty;
}

public abstract class FormBase : Component, IFormConstructor
{
    internal FormBindingHandle Binding { get; } = new ();
    protected ParentInfo Info => Binding.FormInfo;
    public abstract Control BuildPanel();
    ConstructedPanel IFormConstructor.BuildPanel() => BuildPanel();
    public virtual Size? FormSize => null;
    public virtual bool IsDialog => false;
    public virtual string FormTitle { get; }

    /// <summary>
    /// Notified once the hosting form has been created and shown.
    /// </summary>
    protected Signal FormCreated => Binding.FormCreated;

    /// <summary>
    /// Centre of the hosting form on the screen, read at the time of the call.
    /// </summary>
    public Point LocationCenterParent()
    {
        // Integer halves: Left 100 and Width 801 give an x of 500.
        var form = Binding.FormInfo.ParentForm;
        return new Point(form.Left + form.Width / 2, form.Top + form.Height / 2);
    }

    protected void ConfigForm(Action<Form> configure)
    {
        // Configuration is queued until FormCreated is raised, and it then runs through
        // InvokeOrCallOrWhatever on the parent form.
        Binding.FormCreated.Subscribe(() =>
        {
            Binding.FormInfo.ParentForm.InvokeOrCallOrWhatever(()=> configure(Binding.FormInfo.ParentForm));
        });
    }
    
    protected virtual void CloseForm()
    {
        // Only raises the request; closing is up to whoever listens to CloseRequest.
        Binding.CloseRequest.Notify();
    }

    public void OnFormCreated()
    {
        Binding.FormCreated.Notify();
    }
}
