/*
 * Manages a flow of download task panels that each pick an entry from a shared data list through a
 * MultiListBinding. An add-more control stays pinned in the flow. Its buttons add one panel, or
 * keep adding panels while the binding still reports entries. Deleting a panel releases its
 * participant and removes it from the flow. Tasks and CurrentlySelected only look at panels still
 * in the Setup state.
 */
using DevUI.GUI_ControlTypes;
using DevUI.WinForms;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Linq;

namespace DevUI.UserControls.DataDownload
{
    /// <summary>
    /// Exposes the task panels that are ready to run and the one chosen as current.
    /// </summary>
    public interface IDownloadTaskSelectView
    {
        ILoopEnumerable<IDownloadTaskPanel> Tasks { get; }
        (IEntry Binding, IDownloadTaskPanel panel) CurrentlySelected { get; }

    }

    public class DownloadTaskSelectView : BaseView, IDownloadTaskSelectView
    {
        public ILoopEnumerable<IDownloadTaskPanel> Tasks { get; }
        public (IEntry Binding, IDownloadTaskPanel panel) CurrentlySelected => selectCurrent();

        private (IEntry Binding, IDownloadTaskPanel panel) selectCurrent()
        {
            // The entry is always DeviceConfigEntry.Empty. The panel is the first one in Setup, or
            // null when there is none.
            return (NorleRo.Interfaces.DeviceConfigEntry.Empty, validPanels.FirstOrDefault());
        }


        /// <summary>
        /// This is queried again on each access, so it reflects panels added or deleted since the
        /// last read.
        /// </summary>
        private IEnumerable<IDownloadTaskPanel> validPanels => flowPanel.Controls.SelectInterface<IDownloadTaskPanel>().Where(p => p.CurrentState == DownloadTaskState.Setup);

        private Action evaluateAddMorePanel;
        private MultiListBinding listBindingController = new MultiListBinding();


        private IFlowControl flowPanel;
        public DownloadTaskSelectView(IDataDownloadPanel dataDownloadPanel, List<IEntry> AvailableDataBinding)
        {
            // This replaces the empty binding from the field initializer with one built over the
            // available entries.
            listBindingController = new MultiListBinding(AvailableDataBinding);

            // Each delegate reads validPanels again, so Tasks follows the flow's current contents
            // and not a snapshot.
            Tasks = new LoopEnumerator<IDownloadTaskPanel>(()=>validPanels.Count()>0,()=>validPanels.First(),()=>validPanels.Count());

            DownloadTaskAddMorePanel addMorePanel = new DownloadTaskAddMorePanel();
            flowPanel = dataDownloadPanel.DownloadTasks;
            // The add-more panel is kept in the flow together with a condition that depends on the
            // binding's remaining Count.
            flowPanel.AddStickyControl(addMorePanel, ()=>listBindingController.Count>0);
            addMorePanel.AddOneButton.OnClickHandler = () => { addNewPanel(); NotifyUpdate(); };
            addMorePanel.AddAllButton.OnClickHandler = () => 
            {
                while (listBindingController.Count > 0) addNewPanel();
                NotifyUpdate();
            };
            // With one entry left only Add one shows, and with two or more both buttons show.
            evaluateAddMorePanel = () => 
            { 
                addMorePanel.AddOneButton.IsVisible = listBindingController.Count>0; 
                addMorePanel.AddAllButton.IsVisible = listBindingController.Count>1; 
            };
            // The view starts with one task panel.
            addNewPanel();
        }

        private void addNewPanel()
        {
            DataDownloadTaskPanel panel = new DataDownloadTaskPanel();
            // The participant is registered before the panel joins the flow, and the delete
            // handler keeps both handles so it can undo each one.
            IDisposable participant = listBindingController.AddParticipant(panel.DataListBinding);

            IDisposable taskControl = flowPanel.AddPanel(panel);
            panel.DeleteButton.OnClickHandler = () =>
            {
                // Releasing the participant first lets the binding count grow again before the
                // add-more buttons are re-evaluated.
                participant.Dispose();
                taskControl.Dispose();
                evaluateAddMorePanel();
                NotifyUpdate();
            };
        }
    }
}
