/*
 * Caches tables built from read results and keeps results that are no longer current off the
 * screen. ResultBuffer pairs a value with the ID it was built for. Before binding anything,
 * RawDataView compares the buffer IDs with CurrentDataID. After each new result or checkbox
 * change, it builds the table for the chosen alignment at most once per ID and binds it through
 * PushAction.
 */
using DevUI.Interfaces;
using System;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using LanmeDex.Data;
using DallaDex.Communication;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Types;
using DevUI.Formating;
using DevUI.WinForms;

namespace DevUI.UserControls.ReadData
{
    public class ResultBuffer<TType> : IHasID
    {
        public int ID { get; private set; } = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        TType currentValue = default;
        public TType Value
        {
            get => currentValue;
            private set => currentValue = value;
        }
        /// <summary>
        /// A null value never counts as present, so a processor that returns null runs again on the
        /// next request for the same ID.
        /// </summary>
        public bool HasValue(int id) => Value != null && id == ID;

        public void SetValue(int id, TType value)
        {
            this.ID = id;
            this.Value = value;
        }

        /// <summary>
        /// The ID is set in the continuation, after the value is assigned, so HasValue cannot match
        /// the new ID while the old value is still in place.
        /// </summary>
        public Task ProcessValue(int id, Func<TType> ValueProcessor) =>
            Task.Run(() => Value = ValueProcessor())
            .ContinueWith((handler) => this.ID = id);
    }
    public class RawDataResultBuffer : IHasID
    {
        /// <summary>
        /// Starts at -1 while CurrentDataID starts at 0, so checkbox changes before the first
        /// result is processed fail the ID check in PushData and draw nothing.
        /// </summary>
        public int ID { get; private set; } = -1;
        public ResultBuffer<TableDataBinding> SectorAlignedTable { get;  } = new ResultBuffer<TableDataBinding>();
        public ResultBuffer<TableDataBinding> EntryAlignedTable { get;  } = new ResultBuffer<TableDataBinding>();
        
        public Task ProcessValue(int currentDataID, ReadDataResult_Old request, DRANOVEXDataSerializer definition) =>
            Task.Run(() => 
            {

            })
            .ContinueWith((handler) => this.ID = currentDataID);
    }

    public class RawDataView : DataViewBase
    {
        readonly IRawDataPanel panel;
        readonly IPageAlignment info;
        bool usePlainText = false;
        bool alignEntries = false;

        RawDataResultBuffer buffer = new RawDataResultBuffer();

        public RawDataView(IRawDataPanel panel, IPageAlignment info, DRANOVEXDeviceData dataType) : base(dataType)
        {
            this.panel = panel;
            this.info = info;
            panel.PlainText.CheckedChanged.Do(c => usePlainText = c).Subscribe(check => PushData(CurrentDataID)).DisposeWith(this);
            panel.SectorAllign.CheckedChanged.Subscribe(c =>
            {
                alignEntries = false;
                PushData(CurrentDataID);
            }).DisposeWith(this);
            panel.EntryAllign.CheckedChanged.Subscribe(c =>
            {
                alignEntries = true;
                PushData(CurrentDataID);
            }).DisposeWith(this);
        }
        protected override async void OnNewRequest(ReadDataResult_Old request)
        {
            // CurrentDataID is read again after the await. For example, if work for ID 3 finishes
            // after ID 4 has arrived, buffer.ID is 3 while the argument is 4, so PushData draws
            // nothing.
            await buffer.ProcessValue(CurrentDataID, request, null);
            PushData(CurrentDataID);
        }

        async void PushData(int currentID)
        {
            if (buffer.ID != currentID) return;



            if (usePlainText)
            {
                PushAction = () => panel.SetBinding("");
            }
            else
            {
                if (alignEntries)
                {
                    // Each alignment's table is built once per ID and reused when the user toggles
                    // back to it.
                    if (!buffer.EntryAlignedTable.HasValue(currentID))
                        await buffer.EntryAlignedTable.ProcessValue(currentID, () => processEntryTable());
                }
                else
                {
                    if (!buffer.SectorAlignedTable.HasValue(currentID))
                        await buffer.SectorAlignedTable.ProcessValue(currentID, () => processSectorTable());
                }

                // The binding is stored, not just applied, so IsVisible can redraw it. The
                // alignment is read when the action runs, not when it is stored.
                PushAction = () => panel.SetBinding(alignEntries ? buffer.EntryAlignedTable.Value : buffer.SectorAlignedTable.Value);
            }
            PushAction.Invoke();
        }

        private TableDataBinding processSectorTable()
        {
            return null;
        }
        private TableDataBinding processEntryTable()
        {
            return null;
        }

        string format(ByteArray result) => string.Join(',', result.Select(b => b.ToString("X2")));
    }
}
