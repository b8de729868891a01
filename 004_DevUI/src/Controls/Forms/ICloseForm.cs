/*
 * Holds a settable CloseForm event handler that callers can assign or read.
 */
using System;

namespace DevUI.Controls.Forms
{
    public interface ICloseForm
    {
        EventHandler CloseForm { get; set; }
    }
}
