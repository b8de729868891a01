/*
 * Declares an internal type with no state and only a parameterless constructor.
 */
using NorleRo.CleanUp;

namespace DevUI.GUI_Elements.TreeView.Types;

internal class TextWriter
{
    public TextWriter()
    {
    }
}
