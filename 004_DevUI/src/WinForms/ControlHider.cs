/*
 * Hides a control by shrinking its size and minimum size to zero instead of changing Visible, and
 * restores the sizes recorded at construction when shown. Every Hide or Show raises SizeChanged so
 * that layouts can react. Visible and Value share the same flag, which starts from the control's
 * Visible.
 */
using DevUI.Extensions;
using System.Drawing;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Reactive;
using Control = System.Windows.Forms.Control;

namespace DevUI.WinForms
{
    public class ControlHider : IProperty<bool>
    {
        readonly Signal signal = new Signal();
        public ISignal SizeChanged => signal;
        protected Control control;
        private Size size;
        private Size zero = new Size(0, 0);
        private Size minimumSize;
        private bool visible = true;
        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                if (visible) Show();
                else Hide();
            }
        }
        public ControlHider(Control control)
        {
            this.visible = control.Visible;
            this.control = control;
            // Sizes are captured once, so Show restores these construction-time sizes even if the
            // control was resized while shown.
            this.size = control.Size;
            this.minimumSize = control.MinimumSize;
        }
        public void Hide()
        {
            visible = false;
            // MinimumSize is cleared before Size, because otherwise the minimum would keep the
            // control from shrinking to zero; Show restores them in the same order.
            control.SetPropertyThreadSafe(() => control.MinimumSize, zero);
            control.SetPropertyThreadSafe(() => control.Size, zero);
            signal.Notify();
        }

        public void Show()
        {
            visible = true;
            control.SetPropertyThreadSafe(() => control.MinimumSize, minimumSize);
            control.SetPropertyThreadSafe(() => control.Size, size);
            signal.Notify();
        }

        public bool Value
        {
            get => Visible;
            set => Visible = value;
        }
    }
}
