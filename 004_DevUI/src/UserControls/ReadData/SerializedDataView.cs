/*
 * Shows each accepted read result as a table in an ISerializedDataPanel. OnNewRequest builds the
 * table on a worker task into a ResultBuffer tagged with CurrentDataID, then binds whatever the
 * buffer holds.
 */
using System;
using LanmeDex.Data;
using DallaDex.Communication;
using NorleRo.Interfaces;
using NorleRo.CleanUp;
using NorleRo.Processing;
using NorleRo.Extensions;
using NorleRo.Types;
using System.Reactive.Linq;
using NorleRo.Reactive;
using NorleRo;
using DevUI.Bindings;

namespace DevUI.UserControls.ReadData
{
    public class SerializedDataView : DataViewBase
    {

        readonly ISerializedDataPanel panel;
        ResultBuffer<TableDataBinding> DataTable = new ResultBuffer<TableDataBinding>();

        public SerializedDataView(ISerializedDataPanel panel, DRANOVEXDeviceData dataType) : base(dataType)
        {
            this.panel = panel;
        }

        public SerializedDataView(ISerializedDataPanel panel, NorleRo.Reactive.ICanChange<ReadDataResult_Old> request, DRANOVEXDeviceData dataType) : base(dataType, request)
        {
            this.panel = panel;
        }

        protected override async void OnNewRequest(ReadDataResult_Old request)
        {
            // If a table is already buffered for this ID, it is bound again without being rebuilt.
            if (!DataTable.HasValue(CurrentDataID))
                await DataTable.ProcessValue(CurrentDataID, () => processDataTable(request, null));
            // Runs after the await, so the panel is bound only once the buffer holds the processed
            // value.
            panel.SetBinding(DataTable.Value);
        }

        private TableDataBinding processDataTable(ReadDataResult_Old request, DRANOVEXDataSerializer definition)
        {
            return new TableDataBinding(null, null);

        }
    }

}
