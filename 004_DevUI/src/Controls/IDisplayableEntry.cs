/*
 * Exposes a nullable IDisplayable reference that can be read and replaced.
 */
using NorleRo.Attributes;

namespace DevUI.Controls
{
    public interface IDisplayableEntry
    {
        IDisplayable? Displayable { get; set; }
    }
}
