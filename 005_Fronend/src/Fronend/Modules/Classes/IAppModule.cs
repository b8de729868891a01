using FrontEnd.Razor.Base;
using NorleRo.Frontend;
using NorleRo.CleanUp;
using NorleRo.Interfaces;

namespace Fronend.Modules.Classes;

/// <summary>
/// A module to extend the Frontend library which can consumes and provides services for other <see cref="IAppModule"/>s
/// inside new or existing <see cref="IWebForm"/>s as <see cref="FrontEnd.Razor.Components.WebForm"/>
/// To reconstruct all <see cref="IAppModule"/>s inside a form, create a new <see cref="IWebForm"/> with <see cref="FrontEnd.Razor.Components.WebForm.Factory"/>.
/// </summary>
public interface IAppModule : IServiceModule, IComponentModule, ICleanUp
{
    /// <summary>
    /// Checked by the composite before every lifecycle call.
    /// </summary>
    bool IsEnabled { get; set; }
    /// <summary>
    /// Called once per form, after it starts.
    /// </summary>
    void OnFormStarted(IWebForm form);
}
