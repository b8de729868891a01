/*
 * Exposes the designer's controls through interfaces and publishes a requested size on
 * SizeHasChanged. A size is sent when the data-output section's hider reports a size change, when
 * task controls are added to or removed from the flow panel, and once the window handle exists.
 * Each size uses the first nonzero width seen and the summed heights of the four stacked sections
 * plus 50 pixels.
 */
using System;
using System.Windows.Forms;

using NorleRo;
using NorleRo.Reactive;
using DevUI.WinForms;

using Serilog;
using System.Drawing;
using DevUI.Extensions;
using DevUI.GUI_ControlTypes;

using System.Reactive.Subjects;
using System.Reactive.Linq;

namespace DevUI.UserControls.DataDownload
{
    public partial class DataDownloadPanel : UserControl, IDataDownloadPanel, IDataSinkPanel
    {
        private int firstWidht = 0;

        public IFlowControl DownloadTasks { get; }

        private readonly Subject<Size> sizeChanged = new();
        public IObservable<Size> SizeHasChanged => sizeChanged;



        public DataDownloadPanel()
        {
            
            // The interface properties wrap fields that InitializeComponent creates, so they must
            // be assigned after it.
            InitializeComponent();
            this.CreateSubfolder = cb_Subfolder.AsInterface();
            this.Directory = link_Folder.AsInterface();
            this.Filename = tb_eval.AsInterface();
            this.DownloadButton = btn_Download.AsInterface();
            this.DownloadButtonMessage = lab_DownloadMssg.AsInterface();
            this.AutoRetry = cb_AutoRetry.AsInterface();
            this.DataSinkHider = new ControlHider(this.dataSinkGroupBox);
            this.DownloadTasks = new FlowControl(flp, FlowDirection.TopDown);


            // forward DataSink SizeChangedNotifications -> SizeChangedNotifications
            this.DataSinkHider.SizeChanged.Subscribe(NotifySizeChanged).DisposeWithControl(this);

            flp.ControlAdded += (ss, ee) => NotifySizeChanged();

            flp.ControlRemoved += (ss, ee) => NotifySizeChanged();


            HandleCreated += (ss, ee) => NotifySizeChanged();
        }

        private void NotifySizeChanged()
        {
            sizeChanged.OnNext(currentSize());
        }

        private Size currentSize()
        {
            // Zero means not yet captured; if the width is still zero, capture is retried next
            // call, and once set, later resizes never change it.
            if (firstWidht == 0)
            {   // capture the first width,  because I give 50 pixels extra
                firstWidht = this.Size.Width;
            }
            return new Size(firstWidht, ControlSizeCalculator.MessureHeight(pan_Top, dataSinkGroupBox, flp, pan_Download) + 50);
        }
    }
}
