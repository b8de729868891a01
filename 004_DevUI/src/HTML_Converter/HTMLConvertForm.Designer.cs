using System.Windows.Forms;
using DevUI.HTML_Converter;
using DevUI.WinForms;
using NorleRo.Classes;
using NorleRo.Linq;

namespace DevUI.HTML_Converter {
	public class HTMLConvertForm : Form {
		
		public HTMLConvertForm() {
			{
				InitializeComponent();

				var control = new HTMLConverterControl();
				var panel = htmL_ConvertPanel1;
				var view = new HTMLConvertView(panel,control);
				
				control.setPanelAndView(panel,view);

				panel.AllowDragAndDrop(
					(f) => { control.ParseFiles(f); }
				);
			}
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.htmL_ConvertPanel1 = new DevUI.HTML_Converter.HTML_ConvertPanel();
			this.SuspendLayout();
			// 
			// htmL_ConvertPanel1
			// 
			this.htmL_ConvertPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.htmL_ConvertPanel1.Location = new System.Drawing.Point(0, 0);
			this.htmL_ConvertPanel1.Name = "htmL_ConvertPanel1";
			this.htmL_ConvertPanel1.Size = new System.Drawing.Size(1442, 853);
			this.htmL_ConvertPanel1.TabIndex = 0;
			// 
			// HTMLConvertForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1442, 853);
			this.Controls.Add(this.htmL_ConvertPanel1);
			this.Name = "HTMLConvertForm";
			this.Text = "HTML Konvertierer";
			this.ResumeLayout(false);

		}

		#endregion

		private HTML_ConvertPanel htmL_ConvertPanel1;
	}
}
