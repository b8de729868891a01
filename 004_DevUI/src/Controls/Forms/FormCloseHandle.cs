/*
 * Raises CloseForm with itself as sender when FormClose is called, and does nothing when no
 * handler is attached.
 */
namespace DevUI.Controls.Forms
{
    public class FormCloseHandle : ICloseForm
    {
        public EventHandler? CloseForm { get; set; }
        public void FormClose() => CloseForm?.Invoke(this, new EventArgs());
    }
}
