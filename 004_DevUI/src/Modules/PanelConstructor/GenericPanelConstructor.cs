/*
 * Adapts a Control factory delegate to IFormConstructor. Every BuildPanel call runs the delegate
 * again and returns a new result. FormSize is null unless a subclass overrides it, and the
 * creation and Dispose hooks do nothing.
 */
using DevUI.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevUI.Modules.PanelConstructor
{
    public class GenericPanelConstructor : IFormConstructor
    {
        private Func<Control> onBuildFunction = null;

        public virtual Size? FormSize => default;

        public GenericPanelConstructor(Func<Control> buildPanel) {
            onBuildFunction = buildPanel;
        }

        public string FormTitle { get; set; }

        public Control BuildPanel() {
            // Constructing with a null delegate makes this call throw NullReferenceException.
            return onBuildFunction();
        }

        public void Dispose() {}

        public void onCreate() {
          
        }

        ConstructedPanel IFormConstructor.BuildPanel() => BuildPanel();
        public void OnFormCreated() => onCreate();
    }
}
