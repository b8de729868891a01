/*
 * Builds a ready form from an IFormConstructor. Its panel is wrapped in a SingleControlForm,
 * titled, configured by FormOptionsBuilder and wrapped in a FormHandle. Constructors that are a
 * FormBase also get their binding wired to the form, and every constructor is handed to the handle
 * for disposal.
 */
using DevUI.Controls;
using DevUI.Controls.Forms;
using DevUI.UserControls;
using System.Reactive;
using System.Reactive.Subjects;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Reactive;

namespace DevUI.WinForms.Forms
{
    public sealed partial class FormBuilder
    {
        /// <summary>
        /// Static, so one version suffix is shared by every builder.
        /// </summary>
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

            // For the title "Editor" and Version "1.2", the title becomes "Editor V1.2" while no
            // main form runs, and stays "Editor" once one does.
            System.Windows.Forms.Form form = new SingleControlForm(constructedPanel.Panel)
            {
                Text = Version.HasValue && !DevUI.FormBuilders.ApplicationForm.MainIsRunning ? formConstructor.FormTitle + " V" + Version.Value : formConstructor.FormTitle
            };

            // ApplyOptions returns the same form it was given, so this keeps that instance.
            form = new FormOptionsBuilder(form, constructedPanel, mainForm).ApplyOptions(options);

            var handle = new FormHandle(form);

            if (formConstructor is FormBase smartForm)
            {
                setUpMiddleWare(handle, smartForm.Binding);
            }



            handle.AddDisposable(formConstructor);


            return handle;
        }

        /// <summary>
        /// Hands the form to the constructor's binding: the form's ParentInfo, close requests, dropped
        /// files, and the created signal once the form is shown.
        /// </summary>
        private void setUpMiddleWare(FormHandle handle, FormBindingHandle binding)
        {
            var form = handle.FormControl;
            binding.FormInfo = new ParentInfo(form);
            // Registered with the handle through DisposeWith, so the close subscription's lifetime
            // follows the handle.
            binding.CloseRequest.Subscribe(() => handle.Close()).DisposeWith(handle);

            if (binding.DragAndDrop.HasValue)
            {
                var onDrop = binding.DragAndDrop.Value;
                form.AllowDrop = true;
                // Only file drops get the Copy effect; for other data the effect is None, so
                // Windows refuses the drop and DragDrop does not fire.
                form.DragEnter += (ss, ee) => ee.Effect = ee.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop)
                    ? System.Windows.Forms.DragDropEffects.Copy
                    : System.Windows.Forms.DragDropEffects.None;
                form.DragDrop += (ss, ee) =>
                {
                    // The data is checked again as a string array before onDrop sees the paths.
                    if (ee.Data.GetData(System.Windows.Forms.DataFormats.FileDrop) is string[] paths)
                        onDrop(paths);
                };
            }

            form.Shown += (ss, ee) => binding.FormCreated.Notify();
        }
    }
}
