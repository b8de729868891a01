using WF = System.Windows.Forms;
using DevUI.Controls;
using DevUI.Controls.Forms;
using DevUI.Logging;
using DevUI.UserControls;
using DevUI.WinForms.Forms;
using DallaDex.FileSystem;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Generics;
using Form = System.Windows.Forms.Form;

namespace DevUI.FormBuilders
{
    /// <summary>
    /// initializes a Form and takes care of it's state, dependencies and api. There should only be one scope! i.e. Program.cs!? 
    /// if it can be disposed on closing, you can create another, else you have to throw it away.
    /// Dependencies
    /// </summary>
    /// <remarks>Should not be singleton, because it is also a test container if a form can be initialized</remarks>
    public partial class ApplicationForm : Scope
    {
        /// <summary>
        /// Empty until a main form is registered; MainIsRunning only reports whether a value is
        /// present.
        /// </summary>
        static IOptional<mainForm> main = IOptional.Empty<mainForm>();
        public static bool MainIsRunning => main.HasValue;

        /// <summary>
        /// you may dynamically change it's delegate
        /// </summary>
        protected virtual FormCreationDelegate internalDelegate { get; set; } = new FormCreationDelegate(delegate { });

        public virtual void Run(IFormConstructor constructor, FormLaunchOptions options = null)
        {
            // A null options argument falls back to the defaults, so callers may omit it.
            options ??= new FormLaunchOptions();

            // When a main form exists, the new form is built with it as the other form; otherwise
            // with none.
            var other = MainIsRunning ? IOptional.Set(main.Value.Form) : IOptional.Empty<WF.Form>();
            var handle = new FormBuilder(closingFlag, other).Create(constructor, options);
            // The scope is registered on the handle so it is disposed together with the form.
            handle.AddDisposable(this);

            handle.OnDisposal(() =>
            {
                // Disposal runs under the closing flag, so the scope that claims the flag first
                // disposes after close.
                closingFlag.DoLocked(Dispose);
            });
            // Kept so Close can reach the form after Run returns.
            this.form = handle.FormControl;

            // The creation delegate runs before launch; subclasses swap it to add documentation or
            // a log window.
            internalDelegate(handle, constructor);
            launchForm(handle, options);
        }

        Form form;

        /// <summary>
        /// Wraps the main form so other forms can be shown owned by it through its invoke delegate.
        /// </summary>
        sealed class mainForm : WF.IWin32Window
        {
            public nint Handle { get; }

            public Form Form { get; }

            private Action<Action> Invoke;

            public mainForm(Form form)
            {
                Form = form;
                Handle = form.Handle;
                Invoke = form.InvokeOrCallOrWhatever;
            }

            public void ShowDialog(Form other) => Invoke(() => other.ShowDialog(this));

            public void Show(Form other) => Invoke(() => other.Show(this));
        }

        #region overrides any cleanup is called on destroy of form. however this dispose is called when 
        public override void Dispose()
        {
            base.Dispose();
        }

        #endregion

        #region API

        /// <summary>
        /// may fail since form may not be displayed
        /// </summary>
        public void Close()
        {
            try
            {
                // Close can throw if the form is not displayed; the exception is swallowed so
                // Close never throws.
                this.form.InvokeOrCallOrWhatever(form.Close);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region new approach

        #region private stuff

        private SyncFlag closingFlag = new SyncFlag(nameof(closingFlag)); // the first scope to claim the sync flag will dispose after close

        /// <summary>
        /// The first form launched becomes the main form and runs the message loop until it closes;
        /// later forms are shown owned by the main form, as a dialog when the options ask for one.
        /// </summary>
        private void launchForm(FormHandle handle, FormLaunchOptions options)
        {
            var form = handle.FormControl;
            saveAndRestoreWindowState(handle);

            if (MainIsRunning)
            {
                if (options.AsDialog)
                    main.Value.ShowDialog(form);
                else
                    main.Value.Show(form);
                return;
            }

            main = IOptional.Set(new mainForm(form));
            try
            {
                WF.Application.Run(form);
            }
            finally
            {
                main = IOptional.Empty<mainForm>();
            }
        }

        /// <summary>not saving if it is maximized or minimized</summary>
        private void saveAndRestoreWindowState(FormHandle handle)
        {
            var form = handle.FormControl;

            /* Restore if it was saved before */
            var size = AppFilesOld.UserSettings.GetProperty(this, nameof(FormSettings.WindowSize));

            // Saving is only hooked up when a stored size could be read as an int array.
            if (size.TryGetIntArray(out var dimensions))
            {
                // Only exactly two values are applied, as width then height; any other length
                // leaves the form size unchanged.
                if (dimensions.Length == 2)
                {
                    form.Width = dimensions[0];
                    form.Height = dimensions[1];
                }

                handle.OnDisposal(() =>
                {
                    // Only a normal window state is saved, so a maximized or minimized size never
                    // overwrites the stored one.
                    if (form.WindowState != FormWindowState.Normal)
                        return; // don't save dimensions in maximized or minimized state

                    dimensions = new[] { form.Width, form.Height };
                    size.Set(dimensions)
                        .Save();
                });
            }
        }

        #endregion
        #endregion
    }

    public class CustomerForm : ApplicationForm
    {
    }
    public class DebugForm : ApplicationForm
    {
        public void RunWithDocumentation(IFormConstructor constructor)
        {
            // Replaces the creation delegate so documentation is written when the form is created.
            internalDelegate = createDocumentation;

            Run(constructor, new());
        }

        private void createDocumentation(FormHandle handle, IFormConstructor definition)
        {
            // Documentation is written only when the definition is a FormBase whose binding has a
            // dependency with a value.
            if (definition is FormBase fpb)
                if (fpb.Binding is { } binding)
                    if (binding.Dependency is { } dependency)
                        if (dependency.HasValue)
                        {
                            new DevUI.DebugTools.AppAnalyzers.ComponentDocumentation().WriteDocumentation(fpb, fpb.Binding.Dependency.Value);
                        }
        }
    }
    public class ReleaseForm : ApplicationForm
    {
        private readonly IObservable<Serilog.Events.LogEvent> logs;

        public ReleaseForm(IObservable<Serilog.Events.LogEvent> logs)
        {
            this.logs = logs;
        }

        public override void Run(IFormConstructor constructor, FormLaunchOptions options = null)
        {
            // Read once per Run; the log window is attached only when the launch settings request
            // it.
            bool ShowLog = App.AppSettings.GetLaunchSettings().ShowLogWindow;

            if (ShowLog)
                internalDelegate = startLogWindow;

            base.Run(constructor, options);
        }

        private void startLogWindow(FormHandle handle, IFormConstructor _definition)
        {
            // Runs off the calling thread and waits 500 ms before opening the log window.
            Task.Run(async () =>
            {
                await Task.Delay(500);

                LogPanel panel = new();
                // The log window and its subscription are disposed with the main form handle, so
                // both close with it.
                var p = new WindowForm("Debug Log", panel)
                    .DisposeWith(handle);
                logs
                .Subscribe(l => panel.WriteLine(l.RenderMessage()))
                .DisposeWith(handle);
                p.Run();
            });
        }
    }
}
