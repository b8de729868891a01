/*
 * Base class for modules that join a four-step lifecycle: adding services, receiving the built
 * provider, component initialization and form start. OnServiceInitialized runs against the
 * IServiceCollection before the provider exists, and OnServiceInvoked runs against the finished
 * IServiceProvider, so they are called in that order. By default a module registers itself under
 * each of its interfaces that IAppHandle.ImplementsAppHandle accepts, and later fills its own
 * [Inject] properties from the provider. Composite forwards every hook to its children.
 * AppModule<TComponent> also registers itself under interfaces that TComponent's properties are
 * typed with, and only reacts to TComponent instances.
 */
using Fronend.Modules.Classes;
using FrontEnd.Razor.Base;
using FrontEnd.Razor.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Immutable;
using System.Reflection;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Frontend;
using NorleRo.Interfaces;
using NorleRo.Reflexion;

using IComponent = Microsoft.AspNetCore.Components.IComponent;

namespace Fronend.Modules;

/// <summary>
/// A module can consume and provide services inside new or existing forms
/// This object is CleanUpable
/// </summary>
public class AppModule : DisposableObject, IAppModule
{
    /// <summary>
    /// The base class never reads this flag; Composite checks it before forwarding a hook to a
    /// child or disposing it.
    /// </summary>
    public bool IsEnabled { get; set; } = true;

    public virtual void OnComponentInitialized(IRazorComponent component) { }
    
    public virtual void OnFormStarted(IWebForm form) { }
    
    /// <summary>
    /// Registers this same instance as a singleton for each qualifying interface, so every consumer
    /// of those interfaces shares one module object. Nothing is registered when
    /// UseDependencyInjection is false.
    /// </summary>
    public virtual void OnServiceInitialized(IServiceCollection services) 
    { 
        if (!UseDependencyInjection)
            return;
        
        var interfaces = GetType().GetInterfaces().Where(IAppHandle.ImplementsAppHandle);
        foreach (var type in interfaces)
            services.AddSingleton(type, this);
    }

    public virtual void OnServiceInvoked(IServiceProvider services) 
    {
        GetType().GetProperties();
        if (!UseDependencyInjection)
            return;

        // Only properties marked with InjectAttribute are assigned. GetService returns null for a
        // type with no registration, so such a property is set to null rather than left unchanged.
        foreach (var prop in GetType().GetProperties(BindingFlagsSlim.Instance))
        { 
            if (prop.TryGetAttribute<InjectAttribute >(out var injAttr))
                prop.SetValue(this, services.GetService(prop.PropertyType));
        }

    }

    /// <summary>
    /// Subclasses override this to turn off both self-registration and property injection.
    /// </summary>
    protected virtual bool UseDependencyInjection { get; } = true;

    public class Composite : CompositeObject<IAppModule>, IAppModule, IHasName
    {
        public virtual bool IsEnabled { get; set; } = true;
        public string Name { get; set; } = "";


        public Composite() : base([]) { }

        /// <summary>
        /// Holds the disposables passed to AddDisposable; they are disposed before any child.
        /// </summary>
        readonly DisposableObject cleanup = new();

        public void AddDisposable(IDisposable disposable)
        {
            cleanup.AddDisposable(disposable);
        }

        /// <summary>
        /// Disabled children are skipped here, so a child that is disabled at disposal time is not
        /// disposed by the composite.
        /// </summary>
        public void Dispose()
        {
            cleanup.Dispose();

            items.ForEach(i =>
            {
                if (i.IsEnabled)
                    i.Dispose();
            });
        }

        /// <summary>
        /// A hook reaches a child only when both the composite and that child are enabled. For
        /// example, disabling the composite silences all of its children without changing their own
        /// flags.
        /// </summary>
        public virtual void OnComponentInitialized(IRazorComponent component)
        {
            if(IsEnabled)
                items.ForEach(i =>
                {
                    if (i.IsEnabled)
                        i.OnComponentInitialized(component);
                });
        }

        public virtual void OnFormStarted(IWebForm form) 
        {
            if(IsEnabled)
                items.ForEach(i =>
                {
                    if (i.IsEnabled)
                        i.OnFormStarted(form);
                });
        }

        public virtual void OnServiceInitialized(IServiceCollection services)
        {
            if (IsEnabled)
                items.ForEach(i =>
                {
                    if (i.IsEnabled)
                        i.OnServiceInitialized(services);
                });
        }

        public virtual void OnServiceInvoked(IServiceProvider services)
        {
            if (IsEnabled)
                items.ForEach(i =>
                {
                    if (i.IsEnabled)
                        i.OnServiceInvoked(services);
                });
        }
    }
}

public class AppModule<TComponent> : AppModule, IComponentModule<TComponent>
    where TComponent : IComponent
{
    protected override bool UseDependencyInjection => true;

    public override void OnServiceInitialized(IServiceCollection services)
    {
        // The base call and this loop can both register the same interface, which adds two
        // descriptors for the same instance; the provider resolves either one to this module.
        base.OnServiceInitialized(services);
        var vType = typeof(TComponent);
        var myType = GetType();

        // Only interface-typed properties of TComponent count. For example, if a property is typed
        // IFoo and this module implements IFoo, the module is registered as the IFoo singleton.
        var interfaces = vType.GetProperties()
                          .Where(p => p.PropertyType.IsInterface);
        
        foreach (var type in interfaces)
        {
            var ifType = type.PropertyType;
            if (myType.Implements(ifType))
                services.AddSingleton(ifType, this);
        }
    }

    /// <summary>
    /// Sealed so that subclasses react through OnModuleInitialized; components that are not
    /// TComponent are ignored.
    /// </summary>
    public sealed override void OnComponentInitialized(IRazorComponent component)
    {
        if(component is TComponent c)
            OnModuleInitialized(c);

    }

    public virtual void OnModuleInitialized(TComponent component)
    {
    }
}
