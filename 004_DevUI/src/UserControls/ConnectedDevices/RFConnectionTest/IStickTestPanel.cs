/*
 * Exposes the controls of a stick test view: a type bus combo box, an ID text box, a loop-connect
 * button, and labels for the connected stick and the result.
 */
using DevUI.WinForms;

namespace DevUI.UserControls.ConnectedDevices.RFConnectionTest
{
    public interface IStickTestPanel
    {
        public IBusComboBox Type { get; }
        public ITextBox ID { get; }
        public IButton LoopConnect { get; }
        public ILabel ConnectedRFStick { get; }
        public ILabel Result { get; }

    }
}
