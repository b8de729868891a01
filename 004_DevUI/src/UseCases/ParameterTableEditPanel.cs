/*
 * Exposes the designer-created WinForms controls of a parameter-list editor through interface
 * wrappers. The constructor wires everything once: a TabControlVirtualizer over the mode tabs
 * backs a Display object whose two callbacks switch to the edit or config tab, and the search
 * boxes, buttons, label, flow panel and grids are wrapped. Edit and Config return this control, so
 * callers reach both views through one instance. The get-only properties are set after
 * InitializeComponent, which must run first.
 */
using DevUI.GUI_ControlTypes;
using DevUI.GUI_Elements;
using DevUI.WinForms;
using static DevUI.UseCases.IParameterEditContentPanel;

namespace DevUI.UseCases
{
/// <summary>
/// Controls to Edit Parameterlists
/// <para>Needs <inheritdoc cref="GridView"/><br/>
/// Needs <inheritdoc cref="Flow_PanelControl"/></para>
/// </summary>
/// <seealso cref="System.Windows.Forms.UserControl" />
/// <seealso cref="DevUI.UseCases.IParameterTableEditPanel" />
public partial class ParameterTableEditPanel : UserControl, IParameterTableEditPanel, IEditParameterPanel, IParameterEditContentPanel
	{
		public IParameterTableEditPanel.display Display
		{
			get;
		}
		public IEditParameterPanel Edit 
		{
			get { return this;}  // Interface Method
		}
		public ITextBox Search
		{
			get;
		}
		public IButton Add
		{
			get;
		}
		public IButton OpenEditor
		{
			get;
		}
		public ILabel InfoMessage
		{
			get;
		}
		public IFlowPanel FlowPanel 
		{
			get;
		}
		#region Content Type
		public IParameterEditContentPanel Config 
		{
			get { return this;} // Interface Method
		}
		public leftSide Available 
		{
			get;
		}
		public rightSide Displayed 
		{
			get;
		}
		public manipulate Buttons 
		{
			get;
		}
		#endregion
		public IButton CloseConfig 
		{
			get;
		}
		public ParameterTableEditPanel()
		{
			InitializeComponent();

			// Automatisches Setzen der anzeigbaren Tabreiter
			TabControlVirtualizer tabVM = new TabControlVirtualizer(tab_Modes, pan_TabControl);
			// The lambdas capture tabVM, keeping the virtualizer alive as long as Display; each
			// callback selects one tab.
			Display = new IParameterTableEditPanel.display(
				() => tabVM.SelectTab(tab_onEdit),
				() => tabVM.SelectTab(tab_onConfig)
			);

			Search = tb_SearchEdit.AsInterface();
			Add = btn_AddEdit.AsInterface();
			OpenEditor = ll_OpenEditor.AsInterface();
			InfoMessage = lab_ErrorMessage.AsInterface();
			FlowPanel = flowPanel.AsInterface();

			Available	= new leftSide(tb_SearchContent.AsInterface(), grid_Available);
			Displayed	= new rightSide(grid_displayed);
			Buttons		= new manipulate(btn_right.AsInterface(), btn_left.AsInterface());

			CloseConfig = btn_Ok.AsInterface();
							
			// Set after InitializeComponent, so these characters replace any designer text.
			btn_right.Text = $"{'\u00DC'}" ;
			btn_left.Text = $"{'\u00DB'}";
		}
	}
}
