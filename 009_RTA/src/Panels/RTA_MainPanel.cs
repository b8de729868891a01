/*
 * Builds the application's main panel and exposes its designer-made controls through the
 * IMainPanel interface. The constructor applies a default size and split first, then wraps the
 * status and menu strip items and the four use-case tabs in interface objects. After that it
 * restores a saved window size and split, but only when they were saved at the current screen
 * resolution. On disposal the current size, splitter distance and resolution are written back
 * through the same settings object.
 */
using System.Reactive.Linq;
using System.Windows.Forms;
using RTA.Behaviour;
using DevUI.Extensions;
using DevUI.Controls;
using DevUI.WinForms;
using System.Reactive.Disposables;
using DevUI;
using RTA.Panels;
using static RTA.Behaviour.AppUserSettingsFile;
using static DevUI.Formating.ScreenResolutionQuery;
using System.Drawing;
using DevUI.Formating;
using DevUI.GUI_ControlTypes;

namespace RTA.Panels;

using IMain = IMainPanel;

public partial class RTA_MainPanel : UserControl, IMain, IHasMiniumSize
{
    public IMain.display Display { get; }
    public IDropOffManagmentPanel TransferPanel => rtA_ManageDropOffsPanel1;
    public IKeyFilesManagementPanel KeyFilesPanel => manageKeyFilesPanel;
    public DevUI.Bindings.ITreeView DeviceTree => treeView_devices;
    public IMain.RTA_StatusBar StatusBar { get; }
    public IMain.RTA_MenuStrip MenuStrip { get; }
    public ITerminalPanel TerminalPanel => rtA_TerminalPanel1;
    public IDropOffPanel DropOffPanel => rtA_DropOffPanel1;

    public RTA_MainPanel()
    {
        InitializeComponent();
        applyDefaultLayout();
        StatusBar = new IMain.RTA_StatusBar(strip_labelInfo.AsInterface(statusStrip), strip_label_process.AsInterface(statusStrip), strip_progressBar.AsInterface(statusStrip));
        MenuStrip = new IMain.RTA_MenuStrip(strip_btnDropOffs.AsInterface(menuStrip), strip_btnKEyfiles.AsInterface(menuStrip), strip_btnAbout.AsInterface(menuStrip), strip_btnManual.AsInterface(menuStrip));
        menuStrip.MouseEnter += (ss, ee) =>
        {
            this.menuStrip.Focus();
        };
        // Tab switching goes through TabControlVirtualizer, given both the tab control and its
        // host panel; Display offers only these four selections.
        var virtualizer = new TabControlVirtualizer(tabControlUseCase, panTabControl);

        Display = new IMain.display(
            onTransmitter: () => virtualizer.SelectTab(tabOnTransmitter),
            onDropOff: () => virtualizer.SelectTab(tabOnDropOff),
            onDropOffManager: () => virtualizer.SelectTab(tabManageDropOffs),
            keyFileManage: () => virtualizer.SelectTab(tabManageKeyFiles)
            );

        this.tableLayoutPanel1.SetDoubleBuffered();
        this.SplitContainer.SetDoubleBuffered();
        Serilog.Log.Information($"PDF App loaded {PDFManualRuntime.PDFReaderPath}");
        Serilog.Log.Information($"Manual loaded {PDFManualRuntime.Manual}");
        Serilog.Log.Information($"Button Visible {PDFManualRuntime.CanRun}");


        // The manual button is shown only when PDFManualRuntime.CanRun is true; the log lines
        // above record the values it depends on.
        this.strip_btnManual.Visible = PDFManualRuntime.CanRun;

        //immediate load of window size

        if (!settings.IsEmpty())
        {
            // Any failure while restoring the saved size or split position is swallowed, so the
            // window keeps the default layout from applyDefaultLayout.
            try
            {
                // A saved size from another resolution is ignored, so the defaults from
                // applyDefaultLayout stay in effect.
                if(settings.WindowSize.Resolution == ScreenResolutionQuery.CurrentResolution)
                {
                    this.Size = settings.WindowSize.WindowSize;
                    this.SplitContainer.SplitterDistance = settings.WindowSize.DevicePanelWidth;
                }
                    
            }
            catch{}
        }

        this.Disposed += (ss, ee) =>
        {
            // Storing the current resolution with the size lets the next start decide whether the
            // saved layout still applies.
            settings.SaveWindowSize(new AppWindowSize(this.Size, this.SplitContainer.SplitterDistance, CurrentResolution));
        };
    }


    /// <summary>
    /// Field initializers run before the constructor body, so this object exists when the
    /// constructor reads it.
    /// </summary>
    private AppUserSettingsFile settings = new AppUserSettingsFile();


    private void applyDefaultLayout()
    {
        strip_btnAbout.ForeColor = AppColors.SynenexBlueDark;
        (strip_btnDropOffs, strip_btnKEyfiles).ForEach(c => c.ForeColor = AppColors.SynenexBlueDark);
        statusStrip.Font = FontCreator.Create(FontFamilies.Arial, 9);
        statusStrip.ForeColor = AppColors.SynenexBlueDark;


        // For any resolution other than ResHD the size is recomputed through Factor at scale 1;
        // ResHD keeps the designer size of 1728x1245.
        Func<double, Size> area = scale => Factor(this.Size, scale);

        // DevUI's resolution classes put 1280x720 and 1920x1080 both in ResHD.
        this.Size = CurrentResolution switch
        {
            Resolution.ResHD => this.Size,
            _ => area(1),
        };


        try
        {
            // With a width of 1728 the splitter starts at 576; if setting it throws, the designer
            // value of 464 remains.
            this.SplitContainer.SplitterDistance = this.Size.Width / 3;
        }
        catch { }



    }


    public Size GetMinimumSize()
    {
        // The minimum is the drop-off panel's minimum plus the device-tree width plus 5; with a
        // 464 tree this gives 1131+464+5 = 1600 by 815+5 = 820.
        var padding = 5;

        var curr = rtA_DropOffPanel1.MinimumSize;

        var tree = this.SplitContainer.Panel1.Width;

        return new Size(curr.Width + tree + padding, curr.Height + padding);
    }
}
