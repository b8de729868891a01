/*
 * UserControl that frames one parameter editor. After InitializeComponent it exposes the title
 * label, the parameter-name label and the close link as interfaces. AddEditControl replaces
 * whatever the edit area holds with the given control, docked to fill it.
 */
using DevUI.Controls;
using DevUI.UseCases;
using DevUI.WinForms;
using System.Windows.Forms;

namespace DevUI.Panels
{
    public partial class SingleParameterContainerPanel : UserControl, ISingleParameterContainerPanel
    {
        public ILabel Title { get; }
        public ILabel ParameterName { get; }
        public IButton Close { get; }

        public SingleParameterContainerPanel()
        {
            // This must run first, because the labels and the link wrapped below are created here.
            InitializeComponent();
            Title = lab_title.AsInterface();
            ParameterName = lab_Pname.AsInterface();
            Close = ll_close.AsInterface();
        }
        public void AddEditControl(Control control)
        {
            pan_EditControl.InvokeOrCallOrWhatever(()=>
            {
                pan_EditControl.Controls.Clear();
                control.Dock = DockStyle.Fill;
                pan_EditControl.Controls.Add(control);

            });
        }
    }

}
