/*
 * Provides a form built either from a title and a panel or from an existing form constructor, and
 * launches it through ApplicationForm's Run. The extensions can run it as a dialog, returning a
 * task that completes once the form is disposed, or run it with a creation callback that is
 * installed before launch.
 */
using WF = System.Windows.Forms;
using DevUI.Controls;
using DevUI.Controls.Forms;
using DevUI.WinForms.Forms;
using System.Reactive.Linq;
using NorleRo.CleanUp;

namespace DevUI.FormBuilders
{
    public static class WindowFormExtensions
    {
        public static Task RunAsDialog(this WindowForm self, FormLaunchOptions options = null)
        {
            // Sets AsDialog on a copy made with the with expression, so the caller's options
            // object is left unchanged.
            options = options switch
            {
                null => new FormLaunchOptions { AsDialog = true },
                _ => options with { AsDialog = true },
            };

            var sempahore = new ManualResetEventSlim();
            self.OnDisposal(() => sempahore.Set(), "() => sempahore.Set()");
            self.Run(options);
            // The wait runs on a pool thread, so the task finishes once the disposal callback sets
            // the event.
            return Task.Run(sempahore.Wait);
        }
        public static void Run(this WindowForm self, FormLaunchOptions options, FormCreationDelegate onCreation)
        {
            self.Run(onCreation, options);
        }
    }

    // as an alternative to usercontrols
    // use as is for development

    public class WindowForm : ApplicationForm, IFormConstructor
    {
        IFormConstructor constructor;
        class _constructor : IFormConstructor
        {
            public string FormTitle { get; init; }
            public Size? FormSize { get; init; }
            /// <summary>
            /// A plain panel is used when no panel is given.
            /// </summary>
            public WF.Control Panel { get; init; } = new WF.Panel();

            public ConstructedPanel BuildPanel() => Panel;

            public void Dispose()
            {
            }

            public void OnFormCreated() { }
        }

        public WindowForm(string title, WF.Control panel)
        {
            constructor = new _constructor { FormTitle = title, Panel = panel };
        }
        public WindowForm(IFormConstructor consturctor)
        {
            constructor = consturctor;
        }

        public void Run(FormCreationDelegate onCreation, FormLaunchOptions? options = default)
        {
            // The delegate must be in place before Run, because the base Run calls it right after
            // creating the form.
            internalDelegate = onCreation;
            Run(options);
        }
        public void Run(FormLaunchOptions options = null)
        {
            base.Run(constructor, options);
        }
        public string FormTitle => constructor.FormTitle;

        public ConstructedPanel BuildPanel() => constructor.BuildPanel();

        public void OnFormCreated() => constructor.OnFormCreated();
    }
}
