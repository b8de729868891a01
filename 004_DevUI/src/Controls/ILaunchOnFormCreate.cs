/*
 * Declares an onFormDisplayed callback for work that runs once a form is shown.
 */
namespace DevUI.Controls
{
    public interface ILaunchOnFormCreate
    {
        void onFormDisplayed();
    }
}
