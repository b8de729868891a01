/*
 * View that can be asked to refresh its content on demand.
 */
using System;

namespace DevUI.UserControls
{

    public interface IUpdateableView : IView, IDisposable
    {
        void UpdateContent();
    }
}
