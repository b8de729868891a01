/*
 * Pairs a control with a SizeContextMode; Size is read from the control on each access.
 */
using DevUI.Controls;

namespace DevUI.GUI_Elements {
    public class SizeContext {
        private readonly Control c;
        public Size Size => c.Size;
        public SizeContextMode Context { get; }

        public SizeContext(Control c,SizeContextMode context) {
            this.c = c;
            Context = context;
        }
    }
}
