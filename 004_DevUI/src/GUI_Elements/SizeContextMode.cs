/*
 * Selects whether a size acts as a minimum, a maximum or an exact value.
 */
namespace DevUI.GUI_Elements
{
    public enum SizeContextMode
    {
        Minimum, Maximum, Exact
    }
}
