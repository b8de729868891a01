/*
 * Builds a window around a panel supplied by an IFormConstructor. Init clears the designer
 * controls and sizes the form from the constructor or the panel. It then docks the panel and
 * chooses the layout mode. Last, it wires optional interfaces found on the panel and the
 * constructor, such as close requests, resize handles and a start hook. The layout depends on
 * FormBorderStyle at the time Init runs. The IFormConstructor overload calls Init inside
 * construction, so it sees the default Sizable style.
 */
using DevUI.Controls;
using DevUI.Controls.Forms;
using DevUI.GUI_Elements;
using DevUI.Extensions;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using NorleRo.Reactive;
using System.Reactive.Linq;
using NorleRo.CleanUp;
using System.Reactive.Subjects;

namespace DevUI.WinForms
{
    public class DynamicForm : Form, IForm
    {
        private DisposableObject disp = new DisposableObject();
        public string Title { get => Text; set => Text = value; }
        public ISignal Disposing => disp.Disposing;

        public void AddDisposable(IDisposable disposable) => disp.AddDisposable(disposable);

        public DynamicForm()
        {
            InitializeComponent();
            AutoSize = true;
        }
        public DynamicForm(FormBorderStyle borderStyle) : this()
        {
            FormBorderStyle = borderStyle;
        }
        public DynamicForm(IFormConstructor constructor) : this()
        {
            Init(constructor);
        }
        public void CloseForm() => Close();

        public void GetFocus()
        {
            this.InvokeOrCallOrWhatever(() => {
                BringToFront();
                Activate();
                });
        }

        /// <summary>
        /// initializes from the constructor
        /// </summary>
        /// <param name="constructor">see: <seealso cref="DevUI.Controls.IFormConstructor"/></param>
        public void Init(IFormConstructor constructor)
        {
            // Removes whatever InitializeComponent added, so the built panel is the only child.
            Controls.Clear(); // remove all default generated objects

            Control panel = constructor.BuildPanel().Panel;
            // Sizing runs before the panel is docked, so panel.Size is still the size the
            // constructor built.
            setSize(panel, constructor);
            panel.Dock = DockStyle.Fill;
            Controls.Add(panel);
            setLayout(panel);
            setupPanelInterfaces(panel);
            setupConstructorInterfaces(constructor);
        }

        private void setupConstructorInterfaces(IFormConstructor constructor)
        {
            // The form owns the constructor from here on and disposes it once the window has
            // closed.
            FormClosed += (sender, eventargs) => constructor.Dispose();
            setInterfaces(constructor);
        }
        private void setupPanelInterfaces(Control panel) => setInterfaces(panel);

        private void setInterfaces(object obj)
        {
            if (obj is ICloseForm iclose) iclose.CloseForm += (ss, ee) => CloseForm();
            if (obj is IChangeFormSize ichange) ichange.setChangeSizeHandle(new ChangeSizeHandle(this));
            // The start hook runs on a thread-pool task after the first Shown event, so it does
            // not block the UI thread.
            if (obj is ILaunchOnFormCreate launch) Shown += (ss, ee) => Task.Run(()=>launch.onFormDisplayed());
        }

        /// <summary>
        /// sets the layout
        /// </summary>
        private void setLayout(Control panel)
        {
            panel.Dock = DockStyle.Fill;
            if (panel is IChangeSize changeSize)
            {
                // Keeps the current chrome and margin difference between form and panel. For
                // example, a 500x400 form with a 480x360 panel gives 20x40 plus 10x20, which is
                // 30x60. A later panel size of 600x400 then resizes the form to 630x460.
                Size offSet = this.Size - panel.Size + new Size(10, 20);
                changeSize.SizeHasChanged.Subscribe((size) => {
                    this.Invoke(() => Size = size + offSet);
                });
                // A panel that reports its own size drives the form size, so automatic sizing is
                // turned off.
                AutoSize = false;
            }
            else
            {
                switch (FormBorderStyle)
                {
                    case FormBorderStyle.Sizable:
                    case FormBorderStyle.SizableToolWindow: 
                        AutoSize = false;
                        panel.Dock = DockStyle.Fill;
                        break;
                    default:
                        // Fixed-border forms shrink-wrap the panel instead of filling it.
                        AutoSize = true;
                        AutoSizeMode = AutoSizeMode.GrowAndShrink;
                        panel.Dock = DockStyle.None;
                        break;
                }
            }
        }

        private void setSize(Control panel, IFormConstructor constructor)
        {
            switch (FormBorderStyle)
            {
                case FormBorderStyle.Sizable:
                case FormBorderStyle.SizableToolWindow:
                    // Only resizable styles get a floor here. For the other styles MinimumSize
                    // keeps the form's empty default.
                    MinimumSize = new Size(50, 100);
                    break;
                default:
                    break;
            }

            // An explicit FormSize from the constructor wins over the panel's built size.
            Size size = constructor.FormSize.HasValue ? constructor.FormSize.Value : panel.Size;
            Size = MinimumSize.AddSizeExt(size);
            MinimumSize = MinimumSize.AddSizeExt(panel.MinimumSize);

            if (panel is IHasMiniumSize minSized)
            {
                // Each resize replaces the minimum with the panel's current value, which
                // overwrites the value set just above.
                SizeChanged += (ss, ee) => MinimumSize = minSized.GetMinimumSize();
            }
        }
        /// <summary>
        /// Routes actions through InvokeOrCallOrWhatever. The layout subscription and SetTitle use
        /// it.
        /// </summary>
        private void Invoke(Action action) => this.InvokeOrCallOrWhatever(action);
        

        public void SetTitle(string title) => Invoke(()=> Text = title);
        #region Designer
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynamicForm));
            this.SuspendLayout();
            // 
            // DynamicForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(472, 310);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DynamicForm";
            this.Text = "DynamicForm";
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
