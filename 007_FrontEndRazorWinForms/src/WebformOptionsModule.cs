/*
 * Applies WebFormOptions when the hosting form first starts. It works only if the form's host
 * control is a WinForms Form. After a short delay it resizes the form, scaling the configured size
 * by the ratio of the measured display scaling to the designed scaling. It then sets the title
 * from AppVersion, and finally runs the base handler.
 */
using System.Drawing;
using Fronend.Modules;
using FrontEnd.Razor.Components;
using NorleRo.Frontend;
using FrontEnd.Razor.WinForms.MessageHandler;

namespace FrontEnd.Razor.WinForms;

public class WebformOptionsModule(WebFormOptions Options) : AppModule
{
    private readonly WebFormOptions options = Options;

    /// <summary>
    /// Because this method is async void, the caller does not wait for it, and the resize and base
    /// call happen after the delay.
    /// </summary>
    public override async void OnFormStarted(IWebForm form)
    {
        if (form.HostControl is not System.Windows.Forms.Form host)
        {
            base.OnFormStarted(form);
            return;
        }
         
        if (options.FormSize is not null)
        {
            var (width, height) = options.FormSize;
            // A zero width or height returns here, which also skips the title update and the base
            // call.
            if (width == 0 || height == 0) return;
            
            //При переключении между окнами, например на MainRing, поле Size может сбрасываться в дефолтное
            await Task.Delay(10);
            
            var scalingFactor = WindowsResolution.GetScalingFactor();
            // The measured percentage is truncated before comparing, so 125.5 counts as 125.
            if ((int)scalingFactor != options.FormSize.ScalingFactor)
            {
                // For example, a size designed at 100 shown at 150 gives 1.5, so 800×600 becomes
                // 1200×900.
                var scaling = scalingFactor / options.FormSize.ScalingFactor;
                width = (int)(width * scaling);
                height = (int)(height * scaling);
            }
            
            host.Size = new Size(width, height);
        }

        if (options.AppVersion is not null)
        {
            host.Text = " SYNENEX " + options.AppVersion.Name + " " + options.AppVersion.CurrentVersion;
        }
         
        base.OnFormStarted(form);
    }
}
