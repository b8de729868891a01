using DevUI.Controls;
using DevUI.Controls.Forms;
using DevUI.UserControls;
using System.Reactive;
using System.Reactive.Subjects;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Generics;

namespace DevUI.WinForms.Forms
{
    public sealed partial class FormBuilder
    {
        public static Optional<string> Version { get; set; } = new();

        //High Level
        private readonly SyncFlag closeFlag;
        private readonly IOptional<System.Windows.Forms.Form> mainForm;

        public FormBuilder(SyncFlag closeFlag, IOptional<System.Windows.Forms.Form> mainForm)
        {
            this.closeFlag = closeFlag;
            this.mainForm = mainForm;
        }

        public FormHandle Create(IFormConstructor formConstructor, FormLaunchOptions options)
        {
            ConstructedPanel constructedPanel = formConstructor.BuildPanel();

            // The version is added to the title only when a version is set and no main form is
            // running.
            System.Windows.Forms.Form form = new SingleControlForm(constructedPanel.Panel)
            {
                Text = Version.HasValue && !DevUI.FormBuilders.ApplicationForm.MainIsRunning ? formConstructor.FormTitle + " V" + Version.Value : formConstructor.FormTitle
            };

            // Options are applied after the title is set and before the handle wraps the form.
            form = new FormOptionsBuilder(form, constructedPanel, mainForm).ApplyOptions(options);

            var handle = new FormHandle(form);

            // Only constructors deriving from FormBase get their binding wired to the handle.
            if (formConstructor is FormBase smartForm)
            {
                setUpMiddleWare(handle, smartForm.Binding);
            }



            // The constructor is handed to the handle for disposal, so its lifetime ends with the
            // form's.
            handle.AddDisposable(formConstructor);


            return handle;
        }
    }
}
