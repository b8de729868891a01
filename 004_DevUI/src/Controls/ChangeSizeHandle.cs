/*
 * Holds two size setters for a control: they do nothing until built with a control, after which
 * they assign its minimum or current size through InvokeOrCallOrWhatever.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevUI.Controls
{
    public class ChangeSizeHandle
    {
        public Action<Size> ChangeMinimumSize = size => { };
        public Action<Size> ChangeCurrentSize = size => { };

        public ChangeSizeHandle(Control c)
        {
            ChangeMinimumSize = size => c.InvokeOrCallOrWhatever(() => c.MinimumSize = size);

            ChangeCurrentSize = size => c.InvokeOrCallOrWhatever(() => c.Size = size);

        }

    }
}
