/*
 * Scaffolds that read AppQueries and pick which render fragment parameter to show. Pages picks one
 * page by priority; TaskHandler follows activity status.
 */
using HandheldUpdateApp.Domain;
using HandheldUpdateApp.UI.Structure;
using Microsoft.AspNetCore.Components;
using NorleRo.Reactive;

namespace HandheldUpdateApp.UI.Components
{
    public class Pages : AppScaffold
    {
        [Parameter]
        public RenderFragment Welcome { get; set; }
        [Parameter]
        public RenderFragment Summary { get; set; }
        [Parameter]
        public RenderFragment DeviceOffline { get; set; }
        [Parameter]
        public RenderFragment UpdateCompleted { get; set; }
        [Parameter]
        public RenderFragment Activity { get; set; }
   

        /// <summary>
        /// First match wins. Offline while idle beats every page, provided a DeviceOffline fragment
        /// was given. Then come Welcome, UpdateCompleted and Summary, with Activity last. For
        /// example, an offline device with Welcome set shows DeviceOffline, but while activity is
        /// active it falls through to Welcome. If nothing matches, nothing is displayed.
        /// </summary>
        protected override void DisplayHandler(AppQueries query)
        {
            if (query.Main.DeviceOffline && !query.DeviceActivity.IsActive && DeviceOffline != null)
            { DisplayFragment(DeviceOffline, nameof(DeviceOffline)); return; }

            if (query.Pages.Welcome)
            { DisplayFragment(Welcome, nameof(Welcome)); return; }

            if (query.Pages.UpdateCompleted)
            { DisplayFragment(UpdateCompleted, nameof(UpdateCompleted)); return; }

            if (query.Pages.Summary)
            { DisplayFragment(Summary, nameof(Summary)); return; }
            
            if (query.DeviceActivity.IsActive)
            { 
                DisplayFragment(Activity, nameof(Activity)); 
                return;
            }
        }


    }
    public class TaskHandler : AppScaffold 
    {
        [Parameter]
        public RenderFragment OnSuccess { get; set; }
        [Parameter]
        public RenderFragment OnRunning { get; set; }
        [Parameter]
        public RenderFragment OnError { get; set; }

        /// <summary>
        /// There are no early returns. Each true flag triggers its own DisplayFragment call, in the
        /// order running, success, error.
        /// </summary>
        protected override void DisplayHandler(AppQueries query)
        {
            if (query.DeviceActivity.IsRunning )
            { DisplayFragment(OnRunning, nameof(OnRunning)); }
            if (query.DeviceActivity.IsSuccess)
            { DisplayFragment(OnSuccess, nameof(OnSuccess)); }
            if (query.DeviceActivity.HasFailed)
            { DisplayFragment(OnError, nameof(OnError)); }
        }

    }
}
