/*
 * Ties an edit control to one tree node ID. ShowControl asks the display panel to host a
 * constructed control for that ID and registers the returned disposable. Notify forwards messages
 * to the supplied writer, and Dispose disposes everything registered and then calls the refresh
 * callback.
 */
using System;

using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;
namespace DevUI.Bindings.TreeBindings
{
	using Formating;
	using UserControls;
	using WinForms;
	using Control = System.Windows.Forms.Control;

    public class TreeEditFieldHandle: IDisposable, IHasID, IFieldEditControl
    {
		IHasID id;

		public int ID => id.ID;
		TreePanelDisplay displayPanel;
        Action<FormatedString> writeMsg;
        Action refreshContent;
		DisposableComposite cleanUp = new();
        public TreeEditFieldHandle(IHasID id, TreePanelDisplay DisplayPanel, Action<DevUI.Formating.FormatedString> writeMsg, Action refreshContent)
        {
			this.id = id;
			displayPanel = DisplayPanel;
            this.writeMsg = writeMsg;
            this.refreshContent = refreshContent;
        }



        public void Notify(FormatedString message)
		{
			writeMsg(message);
		}
		public TControl ShowControl<TControl>(Getter<TControl> invokeContructor) where TControl : Control
		{
			var (c, dis) = displayPanel.Invoke(id, () => invokeContructor());
			dis.DisposeWith(cleanUp);
			// The cast throws InvalidCastException if the panel hands back a control of another
			// type.
			return (TControl)c;
		}
		public ISignal Disposing => cleanUp.Disposing;
		public bool IsDisposed => cleanUp.IsDisposed;
		public void AddDisposable(IDisposable disposable) => cleanUp.AddDisposable(disposable);
		public void Dispose()
		{
			cleanUp.Dispose();
			// Runs only after the composite, including disposables registered by ShowControl, has
			// been disposed.
			refreshContent();
		}
	}
}
