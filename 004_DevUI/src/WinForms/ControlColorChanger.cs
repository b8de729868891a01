/*
 * Switches a control's background colour, and back to the colour it had when the changer was
 * built. Writes go through InvokeOrCallOrWhatever, while reads go straight to the control.
 */
using DevUI.Controls;
using System.Drawing;
using System.Windows.Forms;
using NorleRo.Generics;

namespace DevUI.WinForms
{
    public class ControlColorChanger
    {
        Control control;

        private Color controlColor
        {
            set { control.InvokeOrCallOrWhatever(() => control.BackColor = value); }
            get { return control.BackColor; }
        }

        public Color DefaultColor { get; }

        public ControlColorChanger(
            Control control)
        {
            this.control = control;
            // Captured once, so resetColor returns to the construction-time colour even if
            // something else changed it in the meantime.
            this.DefaultColor = controlColor;
        }

        public void setColor(Color color)
        {
            controlColor = color;
        }
        public void resetColor()
        {
            controlColor = DefaultColor;
        }
    }
}
