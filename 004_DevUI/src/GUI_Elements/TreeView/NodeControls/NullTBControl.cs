/*
 * A designer Component that creates its own components container and disposes it when disposed
 * with disposing true. It declares a TextChanged event.
 */
namespace DevUI.GUI_Elements.TreeView.NodeControls
{
    using System;
    using System.ComponentModel;

    public class NullTBControl : Component
    {
        private System.ComponentModel.IContainer components = null;
        public NullTBControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Once it is added to the host container, disposing that container also disposes this
        /// component. Here registration happens before InitializeComponent, the reverse of the
        /// order in the constructor above.
        /// </summary>
        public NullTBControl(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        private void InitializeComponent() => this.components = new System.ComponentModel.Container();

        #endregion
        public event EventHandler TextChanged;
    }

}
