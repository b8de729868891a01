/*
 * Flow container with background and foreground colors and a list of controls; AddPanel returns an
 * IDisposable, and RemovePanel takes a control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevUI.WinForms
{
    public interface IFlowControl
    {
        IEnumerable<Control> Controls { get; }

        Color BackGround { get; set; }
        Color ForeGround { get; set; }

        void AddStickyControl(Control control);
        /// <summary>
        /// Overload that also takes a Func&lt;bool&gt; named VisibleOn.
        /// </summary>
        void AddStickyControl(Control control, Func<bool> VisibleOn);
        IDisposable AddPanel(Control control);
        void RemovePanel(Control control);

    }
}
