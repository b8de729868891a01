/*
 * When the form starts and LaunchDevWindow is true, as it is by default, opens the developer tools
 * window once the form's DevToolsHook signals completion.
 */
namespace HandheldUpdateApp.Modules
{
    using Fronend.Modules;
    using DallaDex;
    using NorleRo.Frontend;
    using NorleRo.Interfaces;


    class DebugModule : AppModule
    {
        public bool LaunchDevWindow { get; set; } = true;

        public override void OnFormStarted( IWebForm form )
        {
            base.OnFormStarted( form );

            if( LaunchDevWindow )
            {
                form.DevToolsHook
                    .OnCompleted( () =>
                    {
                        form.DevToolsHook.OpenDevToolWindow( );
                    } );
            }
        }
    }
}
