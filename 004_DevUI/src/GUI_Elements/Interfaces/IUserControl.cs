/*
 * Exposes the IScope associated with a user control.
 */
using NorleRo.CleanUp;

namespace DevUI.GUI_Elements.Interfaces
{
    public interface IUserControl
    {
        public IScope Scope { get; }
    }
}
