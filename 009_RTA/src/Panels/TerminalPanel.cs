/*
 * Exposes a two-tab control's title label, device time display with its set button, configuration
 * tree and info file panel through interface properties. The constructor builds the controls,
 * wraps them, then styles the title labels.
 */
using DevUI.Bindings;
using DevUI.Formating;
using DevUI.WinForms;
using RTA.Behaviour;
using System.Reactive.Linq;
using System.Windows.Forms;

namespace RTA.Panels
{
    public partial class TerminalPanel : UserControl, ITerminalPanel, IConfigPanel
    {
        public ILabel Title { get; }
        public SharedPanels.TimePanel Time { get; }
        public ITreeView ConfigTree { get => treeViewConfig; }
		public IInfoFilePanel Info { get => infoFilePanel; }
		
		public TerminalPanel()
        {
            // Must run first, since every wrapper below reads controls it creates.
            InitializeComponent();

            Title = lab_Title.AsInterface();

            Time = new(
               Time: lab_time.AsInterface(),
               Set: btn_writeTime.AsInterface()
            );

            applyTitleLayout();
        }

        private void applyTitleLayout()
        {
            (lab_title1, lab_tilte2, lab_Title)
                .ForEach(l => AppLayout.LayoutTitleApply(l));

            // Set after the shared title layout, so this size is the one left on the main title.
            lab_Title.Font = lab_Title.Font.Sized(11.5);
        }
    }
}
