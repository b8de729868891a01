using System;

using DallaDex.Communication;
using NorleRo.Interfaces;
using NorleRo.CleanUp;
using DevUI.UserControls;

using IProcessingPanel = DevUI.GUI_Elements.IProcessingPanel;
using BaseView = DevUI.UserControls.BaseView;

namespace DevUI.GUI_Elements
{
    /// <summary>
    /// Used to track the progress of a DeviceAccessTask and log messages 
    /// that are send by the task.
    /// </summary>
    public class ProgressBarLoggingView : BaseView
    {
        /// <summary>
        /// Connect a processbar and textlog an observe changes of a DeviceAccessTask 
        /// to update the progressbar with the info and log the error or 
        /// info of the task.
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="log"></param>
        /// <param name="clearLog"></param>
        /// <param name="task"></param>
        public ProgressBarLoggingView(IProcessingPanel panel, Action<string> log, Action clearLog, IDeviceAccessTask task, ExceptionDescriptor format = null)
        {

            // Without a formatter, exceptions are passed to the log unchanged.
            format = format ?? new ((ex)=> ex);
            
            // Set after an error so the next non-empty info message clears the old log first; the
            // error stays visible until new progress comes in.
            bool doClear = false;

            var cleanup = Disposables.Collect(
            task.Exceptions.Subscribe(exception =>{
                // prepare next msg
                log("");
                log(format((exception)));
                doClear = true;
            }),
            task.Info.Subscribe(info => {
                // Empty info messages are skipped and do not trigger the pending clear.
                if (info != "")
                {   
                    if(doClear) {
                        clearLog();
                        doClear = false;
                    }
                    log(info);
                }
            }));

            panel.ShowTask(task);

            Disposables.Collect(cleanup).DisposeWith(this);
        }
    }
}
