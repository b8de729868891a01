/*
 * Wraps the designer-built controls as interface objects for drop-off fire settings. The
 * constructor builds them in order: the mode states switch tab pages through one shared
 * virtualizer, and the absolute and relative contexts wrap the date/time and weeks/days/hours text
 * boxes.
 */
using DevUI.GUI_ControlTypes;
using DevUI.WinForms;
using System.Windows.Forms;

namespace RTA.Panels
{
    public partial class RTA_FireDropOffSettings : UserControl, IDropOffFireConfiguration
    {
        public IComboBox FireMode { get; }
        public IDropOffFireConfiguration._states DisplayState { get; } = null!;
        public IDropOffFireConfiguration._contextAbsolute OnAbsolute { get; } = null!;
        public IDropOffFireConfiguration._contextRelative OnRelative { get; } = null!;
        public ITextField OnOff { get; }

        public ILabel InfoLabel { get;  }
        public IButton ClearChanges { get; }

        public RTA_FireDropOffSettings()
        {

            // Must run first, because every wrapper below reads a control field that is null until
            // this creates it.
            InitializeComponent();
            {
                FireMode = cb_Mode.AsInterfaceOld();
                var virualizer = new TabControlVirtualizer(tab_Modes, pan_ModeSettings);
                // The callbacks go in absolute, relative, off order, and each lambda captures the
                // same virtualizer.
                DisplayState = new IDropOffFireConfiguration._states(
                    () => virualizer.SelectTab(tabAbsolute),
                    () => virualizer.SelectTab(tabReleative),
                    () => virualizer.SelectTab(tabOff)
                );
            }

            OnAbsolute = new IDropOffFireConfiguration._contextAbsolute(
                tb_absDate.AsInterface(),
                tb_absoluteTime.AsInterface()
            );
            OnRelative = new(
                tb_Weeks.AsInterface(),
                tb_Days.AsInterface(),
                tb_hours.AsInterface()
            );
            ClearChanges = ll_ClearChanges.AsInterface();
            // Set after InitializeComponent, so this colour replaces the one assigned there.
            ll_ClearChanges.LinkColor = AppColors.SynenexBlueDark; 

            OnOff = rtb_Off.AsInterface();
        }
        
    }
}
