/*
 * Hosts the converter as a constructed form panel: BuildPanel wires a new control, panel and view,
 * and drops go to ParseFiles with .html.
 */
using System.Drawing;
using System.Windows.Forms;
using DevUI.Controls;
using DevUI.WinForms;
using NorleRo.Classes;

using NorleRo.Linq;

namespace DevUI.HTML_Converter {
	public class HTMLConverterForm : IFormConstructor, System.IDisposable, IPanelConstructor {
		private DynamicProperty<string>_title;
		public string FormTitle => "HTML Pdf Converter";

		public virtual Size? FormSize => null;

		public HTMLConverterForm() {
			this._title = new DynamicProperty<string>(this.FormTitle);
		}
		public void BeginLifetime() { }
		/// <summary>
		/// The control never receives setPanelAndView, so its panel and view stay null.
		/// </summary>
		public Control BuildPanel() {
			var control = new HTMLConverterControl();
			var panel   = new HTML_ConvertPanel();
			var view    = new HTMLConvertView(panel,control);

			// With the control's panel left null, ParseFiles reads AutoConvert as unchecked and
			// takes its folder branch on each drop.
			panel.AllowDragAndDrop(f => control.ParseFiles(f,".html"));

			return panel;
		}
		/// <summary>
		/// Forwards to the public BuildPanel; the Control result converts implicitly to
		/// ConstructedPanel.
		/// </summary>
		ConstructedPanel IFormConstructor.BuildPanel() => BuildPanel();
		public void OnFormCreated() { }
		public void Dispose() {}
	}
}
