/*
 * Routes device data and page content from callers to the display views. DisplayData hands the
 * data to a raw and a serialized display view, each on a thread-pool task, then refreshes the
 * current batch tree. Display stores a device and content pair; its subscriber builds a cache
 * predicate, swaps the batch tree when the comm type changes, and shows the content. Page requests
 * from the tree flow through the shared Events into OnPageRequest, which subclasses override
 * together with CacheHit, calling RequestFailed to report back.
 */
using DevUI.DataDisplay;
using DevUI.InvocationService.DisplayInterfaces;
using DevUI.UserControls;
using DevUI.UserControls.ReadData;
using System;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using DallaDex.Data;
using IxdaVel.Types;
using LanmeDex;
using LanmeDex.Data;
using NorleRo;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DevUI.UseCases.DeviceData
{
    public class DeviceDataView : BaseView
    {
        /// <summary>
        /// Holds one batch tree view for a single comm type; disposing it also disposes the view
        /// and its request forwarding.
        /// </summary>
        private class batchTree : Scope
        {
            private readonly IBatchTreeView view;

            private IBatchTreeView createView(IBatchTreePanel tree, NorleRo.Types.CommType CommType)
            {
                // Any comm type other than USB and UHF falls back to the USB tree view.
                return CommType switch
                {
                    NorleRo.Types.CommType.USB => new BatchTreeView_USB(tree),
                    NorleRo.Types.CommType.UHF => new BatchTreeView_RF(tree),
                    _ => new BatchTreeView_USB(tree)
                };
            }

            public NorleRo.Types.CommType CommType { get; init; }

            /// <summary>
            /// Has no view, so Refresh, ReportFailure and DisplayContent do nothing on it; its
            /// CommType is the default value.
            /// </summary>
            public batchTree() { }
            public batchTree(IBatchTreePanel panel, NorleRo.Types.CommType CommType, updateEvents eventHandle)
            {
                this.CommType = CommType;
                view = createView(panel, CommType);

                // Forwards page requests into the shared Events.Requests, so they reach
                // OnPageRequest whichever tree instance is current.
                view.Requests.SubscribeNext(eventHandle.Requests.Set).DisposeWith(this);
                view.DisposeWith(this);
            }
            public void Refresh() => view?.Refresh();
            public void ReportFailure(IPage pageRequest) => view?.RequestFailed(pageRequest);

            public void DisplayContent(IDataContent info, CacheHitPredicate<IPage> cache)
            {
                view?.DisplayContent(info, cache);
            }

        }
        /// <summary>
        /// No-op until the constructor replaces it.
        /// </summary>
        private Action<DRANOVEXDeviceData> pushViews { get; } = (_) => { };
        private batchTree currentBatchTree = new batchTree();
        private updateEvents Events { get; } = new updateEvents();

        public DeviceDataView(IDeviceDataPanel panel)
        {
            var raw = new RawDataDisplayView(panel.DataDisplay.RawDataPanel);
            var serialized = new SerializedDataDisplayView(panel.DataDisplay.SerializedDataPanel);
            // Each display runs on its own task, so DisplayData returns at once and the two
            // displays may finish in either order.
            var asThread = new Action<IDataDisplay, DRANOVEXDeviceData>((display, data) => Task.Run(() => display.DisplayDeviceData(data)));
            pushViews = (data) =>
            {
                asThread(raw, data);
                asThread(serialized, data);
                // Runs right after the tasks start, not after they finish.
                currentBatchTree.Refresh();
            };

            // Events.DataType is read when the request arrives, so it is the type of the content
            // displayed most recently.
            var requestSubscription = Events.Requests.SubscribeNext((r) => OnPageRequest(r, Events.DataType));
            var pageContentSubscription = Events.PageDisplay.Subscribe((content) =>
            {
                var (device, type) = content;
                // By default no page counts as cached; only a specific device with non-empty
                // content asks CacheHit.
                CacheHitPredicate<IPage> predicate = _ => false;
                if (device.IsSpecificDevice() && !type.Equals(IDataContent.Empty))
                {
                    predicate = (page) => CacheHit(device, type.DataType, page);
                }
                // Two USB devices in a row reuse one tree, while switching to UHF disposes it and
                // creates a BatchTreeView_RF.
                if (currentBatchTree.CommType != device.CommType)
                {
                    currentBatchTree.Dispose();
                    currentBatchTree = new batchTree(panel.BatchTreePanel, device.CommType, Events);
                }
                currentBatchTree.DisplayContent(type, predicate);
            });
            this.AddDisposables(requestSubscription, pageContentSubscription, AddComponent(raw), AddComponent(serialized));
        }

        /// <summary>
        /// Base answer is false, so nothing is cached unless a subclass overrides this.
        /// </summary>
        protected virtual bool CacheHit(IDeviceIdentifier device, VASDataType data, IPage page)
            => false;
        protected virtual void OnPageRequest(IPage page, VASDataType type) { }
        protected void RequestFailed(IPage page)
        {
            currentBatchTree.ReportFailure(page);
        }


        public void DisplayData(DRANOVEXDeviceData devicedata) => pushViews(devicedata);
        /// <summary>
        /// Setting PageDisplay feeds the subscription in the constructor, which picks the tree and
        /// shows the content.
        /// </summary>
        public void Display(LanmeDex.DRANOVEXDevice device, IDataContent content) => Events.PageDisplay.Value = (device, content);
        private class updateEvents
        {
            public Changeable<(DRANOVEXDevice, IDataContent)> PageDisplay { get; } = new((DRANOVEXDevice.UNDEFINED, IDataContent.Empty));
            public VASDataType DataType => PageDisplay.Value.Item2.DataType;
            /// <summary>
            /// Starts with page 0 as its value.
            /// </summary>
            public Changeable<IPage> Requests { get; } = new(IPage.Create(0));
        }
    }
}
