/*
 * Applies a Selection as a parameter filter.
 */
using NorleRo.Interfaces;

namespace DevUI.UserControls.Parameters
{
    public interface IParameterFilter
    {
        void FilterParameter(Selection filterSelection);
    }
}
