/*
 * Button that flips a checked state on each click. When checked it shows CheckedText in
 * CheckedColor; when unchecked it shows UncheckedText with the colour reset. The appearance is
 * reapplied whenever Checked is set, but CheckedChanged fires only on clicks, not when Checked is
 * assigned in code.
 */
using DevUI.WinForms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorleRo.Attributes;

namespace DevUI.Controls
{
    public class ToogleButton : Button
    {
        private ControlColorChanger color;
        private bool _checked;
        private IContainer components;

        public ToogleButton()
        {
            InitializeComponent();

            color = new ControlColorChanger(this);

            // The Checked setter already refreshes the appearance. CheckedChanged is then raised,
            // with the button as sender, after the new state is on screen.
            Click += (ss, ee) => {
                Checked = !Checked;
                setAppearance();
                CheckedChanged?.Invoke(ss, new EventArgs());
            };

            // This runs before any text is assigned, so Text starts empty; a later Checked
            // assignment or click picks up the configured texts.
            setAppearance();
            Padding = new Padding(0);
        }

        public ToogleButton(IContainer container) : this() { container.Add(this); }
        

        [Description("Initial State")]
        [Category("Toogle Options")]
        public bool Checked
        {
            get
            {
                return _checked;
            }

            set 
            {
                this._checked = value;
                setAppearance();
            }
        }

        public event EventHandler CheckedChanged;

        /// <summary>
        /// Assigning this, UncheckedText or CheckedColor does not refresh the button; the new
        /// values show only on the next Checked assignment or click.
        /// </summary>
        [Description("Text displayed when Checked")]
        [Category("Toogle Options")]
        public string CheckedText { get; set; }

        [Description("Text displayed when Unchecked")]
        [Category("Toogle Options")]
        public string UncheckedText { get; set; }

        [Description("Color Shown when Checked")]
        [Category("Toogle Options")]
        public Color CheckedColor { get; set; } = SystemColors.Info; 

        /// <summary>
        /// Both states use the flat style. Colour is applied through the ControlColorChanger
        /// created in the constructor.
        /// </summary>
        private void setAppearance()
        {
            if (Checked)
            {
                FlatStyle = FlatStyle.Flat;
                Text = CheckedText;
                color.setColor(CheckedColor);
            }
            else
            {
                FlatStyle = FlatStyle.Flat;
                Text = UncheckedText;
                color.resetColor();
            }

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
