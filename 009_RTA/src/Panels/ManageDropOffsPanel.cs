/*
 * Builds the drop-off management control: after the designer creates the controls, the constructor
 * groups them into the interface parts this panel exposes through IDropOffManagmentPanel (search
 * box with key file grid, combo box with content grid, the three buttons, and the info text), then
 * applies title layout, colors and tooltips. FilterFlag switches a highlight on the search box and
 * filter area.
 */
namespace RTA.Panels;
using DevUI.Controls;
using DevUI.WinForms;

public partial class ManageDropOffsPanel : UserControl, IDropOffManagmentPanel
{
    public IDropOffManagmentPanel.leftSide Keyfiles { get; }
    public IDropOffManagmentPanel.rightSide Transmitter { get; }
    public IDropOffManagmentPanel.manipulate Buttons { get; }
    public ITextField UpdateInfo { get; }
    public ManageDropOffsPanel()
    {
        InitializeComponent();

        // Replaces the designer's arrow text with single characters drawn in the buttons'
        // Wingdings font.
        btn_right.Text = (char)220 + "";
        btn_left.Text = (char)219 + "";

        Keyfiles = new(tb_SearchKeyfiles.AsInterface(), grid_keyfiels);
        Transmitter = new(cb_Transmitter.AsInterface(), grid_content);

        UpdateInfo= rtb_UpdateInfo.AsInterface();
        Buttons = new(btn_right.AsInterface(),
                        btn_left.AsInterface(),
                        btn_Update.AsInterface());


        AppLayout.ApplyTitleLayout((lab_Available, lab_Registred));

        btn_right.BackColor = AppColors.SynenexText;
        btn_right.ForeColor = AppColors.SynenexBlue;
        btn_right.FlatAppearance.BorderColor = AppColors.SynenexBlue;
        btn_left.BackColor = AppColors.SynenexText;
        btn_left.ForeColor = AppColors.SynenexBlue;
        btn_left.FlatAppearance.BorderColor = AppColors.SynenexBlue;

        pan_filter.BackColor = AppColors.SynenexBrightBlue;

        setToolTip();
    }

    void setToolTip()
    {
        ToolTips.TransferContext.SetTooltips(this);
        lab_Available.AsInterface().SetTooltip(ToolTips.TransferContext.AvailableDiscription);
        lab_Registred.AsInterface().SetTooltip(ToolTips.TransferContext.RegisteredDescription);
    }

    /// <summary>
    /// Holds the last applied state, so repeated calls with the same value skip the UI update.
    /// </summary>
    private bool currentlyFlagged = false;
    public void FilterFlag(bool enabled)
    {
        if (currentlyFlagged == enabled) return;
        currentlyFlagged = enabled;

        InvokeExtensions.InvokeOrCallOrWhatever(this, () =>
        {
            if (enabled)
            {
                tb_SearchKeyfiles.BackColor = AppColors.SynenexBrightBlue;
                // The grid fills pan_filter, so 5 pixels of padding expose the panel's bright blue
                // background as a frame around the grid; padding 0 hides it again.
                pan_filter.Padding = new(5);
            }
            else
            {
                tb_SearchKeyfiles.BackColor = SystemColors.Window;
                pan_filter.Padding = new(0);
            }
        });
    }
}
