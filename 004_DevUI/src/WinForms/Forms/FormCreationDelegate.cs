/*
 * Callback that is given a FormHandle and the IFormConstructor definition.
 */
using DevUI.Controls.Forms;

namespace DevUI.WinForms.Forms
{
    public delegate void FormCreationDelegate(FormHandle handle, DevUI.Controls.IFormConstructor definition);
}
