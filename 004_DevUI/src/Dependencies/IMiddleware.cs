/*
 * Implementers receive a component through ConfigureMiddleware in order to configure it.
 */
using DevUI.Interfaces;

namespace DevUI.Dependencies
{
    public interface IMiddleware
    {
        void ConfigureMiddleware(IComponent component);
    }
}
