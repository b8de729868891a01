/*
 * Applies a FormLaunchOptions set to an existing form and changes only the settings the options
 * give. Unset nullable options, and a Width or Height of zero or less, leave the form as it was,
 * and the same form instance is returned.
 */
using System.Windows.Forms;
using NorleRo.Generics;

namespace DevUI.Controls.Forms
{
    public partial class FormOptionsBuilder
    {

        private ConstructedPanel ConstructedPanel { get; }
        private Form Form { get; }
        private IOptional<Form> mainForm { get; }
        //High Level
        public FormOptionsBuilder(Form form, ConstructedPanel constructedPanel, IOptional<Form> mainForm)
        {
            ConstructedPanel = constructedPanel;
            Form = form;
            this.mainForm = mainForm;
        }

        public Form ApplyOptions(FormLaunchOptions options)
        {
            // A later StartPosition value overrides this centering, because it is applied
            // afterwards.
            if (options.ShouldFormBeCentered)
                Form.StartPosition = FormStartPosition.CenterScreen;

            if (options.HideRepositionButton)
                hideRepositionButton();

            if (options.HideMinimizeButton)
                hideMinimizeButton();

            if (options.HideMaximizeButton)
                hideMaximizeButton();

            if (options.HideHelpButton)
                hideHelpButton();

            if (options.Width > 0)
                Form.Width = options.Width;

            if (options.Height > 0)
                Form.Height = options.Height;

            // true gives a sizable border and false a fixed single border; with no value the
            // existing border stays.
            if (options.Resizable.HasValue)
                Form.FormBorderStyle = options.Resizable.Value == true ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;

            if (options.MinimumSize.HasValue)
                Form.MinimumSize = options.MinimumSize.Value;

            if (options.StartPosition.HasValue)
                Form.StartPosition = options.StartPosition.Value;

            if (options.Anchor.HasValue)
                Form.Anchor = options.Anchor.Value;

            if (options.Dock.HasValue)
                Form.Dock = options.Dock.Value;

            if (options.BackColor.HasValue)
                Form.BackColor = options.BackColor.Value;

            // Each ApplyOptions call adds another handler, so OnClose runs once per call on every
            // FormClosing.
            Form.FormClosing += new((sender, e) => OnClose());

            return Form;
        }


        private void hideHelpButton()
        {
            Form.HelpButton = false;
        }

        private void hideMaximizeButton()
        {
            Form.MaximizeBox = false;
        }

        private void hideMinimizeButton()
        {
            Form.MinimizeBox = false;
        }

        private void hideRepositionButton()
        {
            // Turning off ControlBox removes the whole set of title-bar buttons, including close,
            // not only one button.
            Form.ControlBox = false;
        }
    }

}
