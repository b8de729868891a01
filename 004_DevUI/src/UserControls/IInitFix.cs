/*
 * Contract with a single initFix method that takes no arguments and returns nothing.
 */
namespace DevUI.UserControls
{
    public interface IInitFix
    {
        void initFix();
    }
}
