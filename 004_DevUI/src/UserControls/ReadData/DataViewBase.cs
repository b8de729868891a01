/*
 * Feeds successful read results for one device data type to a subclass. Each constructor drops
 * results that failed or carry another data type, increments CurrentDataID, then calls
 * OnNewRequest. Subclasses tag their buffered work with that counter and store their last screen
 * update in PushAction. IsVisible replays PushAction when the view is shown again.
 */
using System;
using LanmeDex.Data;
using System.Linq;
using DallaDex.Communication;
using NorleRo.Interfaces;
using NorleRo.CleanUp;
using NorleRo.Processing;
using NorleRo.Extensions;
using NorleRo.Types;
using System.Reactive.Linq;
using NorleRo.Reactive;
using System.IO;
using NorleRo;

namespace DevUI.UserControls.ReadData
{
    public abstract class DataViewBase : BaseView
    {
        protected readonly DRANOVEXDeviceData dataType;
        bool isVisible = false;
        /// <summary>
        /// Starts as a no-op, so showing a view before any data has arrived changes nothing.
        /// </summary>
        protected Action PushAction = () => { };
        /// <summary>
        /// Incremented before OnNewRequest, so the first accepted result is handled with ID 1.
        /// </summary>
        protected int CurrentDataID = 0;

        public bool IsVisible
        {
            get => isVisible;
            set
            {
                isVisible = value;
                if (isVisible)
                    PushAction();
            }
        }
        public DataViewBase(DRANOVEXDeviceData dataType)
            // No request source: the view takes no reads until a subclass pushes itself.
            : this(dataType, new TypeEmitter<ReadDataResult_Old>(Observable.Empty<ReadDataResult_Old>(), null))
        { }
        public DataViewBase(DRANOVEXDeviceData dataType, NorleRo.Reactive.ICanChange<ReadDataResult_Old> request)
        {
            this.dataType = dataType;
            request.Subscribe((req) =>
            {
                if (!req.Success || req.Token.DataType != dataType.DataType)
                    return;
                CurrentDataID++;
                OnNewRequest(req);
            }, true)
                .DisposeWith(this);
        }
        public DataViewBase(DRANOVEXDeviceData dataType, IEmitter<ReadDataResult_Old> request)
        {
            this.dataType = dataType;
            request.Stream.Where(a => a.Success && a.Token.DataType == dataType.DataType).Do(b => CurrentDataID++).Do(c => OnNewRequest(c))
                .Subscribe()
                .DisposeWith(this);
        }


        protected abstract void OnNewRequest(ReadDataResult_Old request);

    }

}
