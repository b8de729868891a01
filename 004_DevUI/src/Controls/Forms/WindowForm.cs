/*
 * Wraps a Windows Forms form built from an IFormConstructor and runs it modally on a thread
 * started through STATask.Run. open creates the form and registers the form and the constructor
 * for disposal with this wrapper. It then initialises the form, applies the start position,
 * signals _formBuilt and blocks in ShowDialog. The static Open helpers wait only until the form is
 * built or the open task ends, so they return while the dialog is still showing. CloseForm and
 * GetFocus route their calls through the form control's invoke helper.
 */
using DevUI.UserControls;
using DevUI.Controls.LayoutPanels;
using DevUI.Forms;
using DevUI.WinForms;
using NorleRo.CleanUp;
using NorleRo.Threading;
using Serilog;

namespace DevUI.Controls.Forms
{
    public partial class WindowForm : DisposableObject, IForm, IEquatable<WindowForm>
    {
        private IForm _form;
        public string Name { get; init; } = "App";
        /// <summary>
        /// Replaced by the constructor overload that takes a border style, which builds a
        /// DynamicForm with the constructor's title.
        /// </summary>
        private Func<Form> createForm = () => new DynamicForm();
        private Action formInit = () => { };
        /// <summary>
        /// Defaults to doing nothing; SetStartPosition replaces it, and open applies it after Init.
        /// </summary>
        private Action<Form> setPosition = (Form f) => { };
        public Task Scope;
        public Form FormControl;
        private IFormConstructor constructor;
        /// <summary>
        /// Set just before ShowDialog blocks, so waiters learn that FormControl exists without
        /// waiting for the dialog to close.
        /// </summary>
        private readonly TaskCompletionSource<bool> _formBuilt = new TaskCompletionSource<bool>();
        public static IForm Open(Func<Control> panelConstructor)
        {
            WindowForm win = new WindowForm(panelConstructor(), "");
            // WaitAny also returns if open fails before the form is built, in which case
            // FormControl may still be null.
            Task.WaitAny(win.Open(), win._formBuilt.Task);
            return win;
        }
        public static IForm OpenSTA(Func<Control> panelConstructor)
        {
            WindowForm win = new WindowForm(panelConstructor(), "");
            Task.WaitAny(win.OpenSTA(), win._formBuilt.Task);
            return win;
        }
        public static IForm Open(IFormConstructor constructor)
        {
            WindowForm win = new WindowForm(constructor);
            Task.WaitAny(win.Open(), win._formBuilt.Task);
            return win;
        }
        /// <summary>
        /// The returned task completes only when the dialog closes, because open blocks in
        /// ShowDialog.
        /// </summary>
        public static Task OpenScoped(IFormConstructor constructor)
        {
            WindowForm win = new WindowForm(constructor);
            return win.Open();
        }
        public WindowForm(IFormConstructor constructor, FormBorderStyle BorderStyle)
        {
            createForm = () => new DynamicForm(BorderStyle) { Title = constructor.FormTitle };
            this.constructor = constructor;
        }
        public WindowForm(IFormConstructor constructor) : this(constructor, FormBorderStyle.Sizable) { }
        public WindowForm(Control Panel, string name = "") : this(new SinglePanelConstructor(Panel, name)) { }
        /// <summary>
        /// Has effect only if called before the form is opened, since setPosition is applied during
        /// open.
        /// </summary>
        public void SetStartPosition(Point p)
        {
            setPosition = (Form f) =>
            {
                FormControl.StartPosition = FormStartPosition.Manual;
                FormControl.Location = p;
            };
        }
        public void SetStartPosition(FormStartPosition startPosition)
        {
            setPosition = (Form f) => FormControl.StartPosition = startPosition;
        }
        /// <summary>
        /// Logs the exception message when the open task faults; otherwise the continuation does
        /// nothing.
        /// </summary>
        public Task OpenLogged() => Open().ContinueWith(handler =>
        {
            if (handler.IsFaulted || handler.Exception is not null)
            {
                Log.Error(handler.Exception.Message);
            }
        });
        public Task OpenSTA() => STATask.Run(open);
        public Task Open() => STATask.Run(open);
        private void open()
        {
            // The scope is disposed together with this wrapper, which also disposes the form's
            // IForm view and the constructor.
            var scope = new DisposableObject().DisposeWith(this);
            FormControl = createForm();
            _form = FormControl as IForm;
            scope.AddDisposable(_form);
            scope.AddDisposable(constructor);
            Init(constructor, FormControl);
            setPosition(FormControl);
            // Disposing the form disposes the wrapper and therefore the scope, so both go away
            // however the form closes.
            FormControl.Disposed += (ss, ee) => Dispose();
            _formBuilt.TrySetResult(true);
            FormControl.ShowDialog();
        }
        /// <summary>
        /// Same setup as open but without disposal registration or the _formBuilt signal;
        /// OpenAsDialog uses it on the calling thread.
        /// </summary>
        private void initForm()
        {
            FormControl = createForm();
            _form = FormControl as IForm;
            Init(constructor, FormControl);
            setPosition(FormControl);
        }
        public DialogResult OpenAsDialog()
        {
            initForm();
            FormControl.ShowInTaskbar = false;
            return FormControl.ShowDialog();
        }
        /// <summary>
        /// Requires _form to be set, so the control produced by createForm must implement IForm.
        /// FormBase constructors also get the parent info and the OnFormCreated callback.
        /// </summary>
        public void Init(IFormConstructor constructor, Form formcontrol)
        {
            _form.Init(constructor);
            formcontrol.Text = constructor.FormTitle;
            if (constructor is FormBase fBase)
            {
                fBase.Binding.FormInfo = new ParentInfo(formcontrol);
                fBase.OnFormCreated();
            }
        }
        public void Init(IFormConstructor constructor) => Init(constructor, this.FormControl);
        public void CloseForm() => Invoke(() => _form.CloseForm());
        public void GetFocus() => Invoke(() => _form.GetFocus());
        public bool Equals(WindowForm? other) => false;
        public override int GetHashCode() => 0;
        private void Invoke(Action action) => FormControl.InvokeOrCallOrWhatever(action);
        public void SetTitle(string title)
        {
        }
    }
}
