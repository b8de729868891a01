/*
 * Contract for hosting the application: Run takes the root component type, a service collection
 * and a callback that receives Started or Closed values. OnFirstInit is an optional action.
 */
using Fronend.Modules;
using FrontEnd.Modules.Classes;
using Fronend.Modules.Classes;
using FrontEnd.Razor.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using NorleRo.CleanUp;
using NorleRo.Frontend;
using NorleRo.Interfaces;

namespace FrontEnd.App;


public interface IAppHost
{
    Action? OnFirstInit { get; set; }

    void Run<TApplication>(IServiceCollection services, Action<LifeCycle> callbacks)
        where TApplication : IComponent;


    public enum LifeCycle { Started, Closed }
}
