/*
 * Declares a single onFormClosing callback for types tied to a closing form.
 */
namespace DevUI.Controls
{
    public interface IDisposalRequired
    {
        void onFormClosing();

    }

}
