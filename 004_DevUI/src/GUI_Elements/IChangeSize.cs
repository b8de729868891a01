/*
 * Publishes size changes through an IObservable of Size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevUI.GUI_Elements
{
    public interface IChangeSize
    {
        IObservable<Size> SizeHasChanged { get; }
    }
}
