/*
 * Routes device-related values to display components found by walking a component tree.
 * ComponentDisplay collects rules: each AddRule snapshots the matching displays under the root.
 * PushDisplay runs every rule in the order added, and each rule acts only on keys of its own
 * subtype. MessageDisplay is one such setup for event messages. ComponentDeviceDisplay sorts
 * components into per-config updaters at construction and forwards an update object to every
 * updater whose config type matches it.
 */
using DallaDex.Configuration;
using DallaDex.Invocations;
using LanmeDex;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Types;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Reflexion;

namespace DevUI.Interfaces;

using Dependencies;
using InvocationService;
using InvocationService.DisplayInterfaces;

public static class ComponentDisplayExtensions
{
    public static ComponentDisplay<TConfig> ConfigureMiddleWare<TConfig>(this IComponent self)
    {
        return new ComponentDisplay<TConfig>(self);
    } 

    /// <summary>
    /// Values whose owner is not a DRANOVEXDevice are dropped without any handler running.
    /// </summary>
    public static void PushDisplay<TKey>(this ComponentDisplay<TKey> self, TKey value) where TKey: IHasOwner
    {
        if (value.Owner is not DRANOVEXDevice device) return;
        self.PushDisplay(device, value);
    }
}

public class ComponentDeviceDisplay : DisposableObject
{
    /// <summary>
    /// Both updaters are property initializers, so they already exist when the constructor body
    /// reads them through reflection.
    /// </summary>
    updater telemetry { get; } = new updater.specific<ITelemetryConfig>();
    updater dataContent { get; } = new updater.specific<ITelemetryConfig>();
    List<updater> Updaters = new();
    public ComponentDeviceDisplay(IComponent rootComponent)
    {
        // Gathers this instance's private updater-typed properties, so Update reaches every such
        // property without naming it.
        Updaters = GetType().GetProperties<updater>(BindingFlagsSlim.Private).GetValues<updater>(this).ToList();
        analyze(rootComponent);
    }

    private void analyze(IComponent component)
    {
        // A component can be offered to both updaters; each one keeps it only if it also
        // implements IDeviceDisplay of that updater's config type.
        if (component is IConfigDisplay) telemetry.Add(component);
        if (component is IDataAmountDisplay) dataContent.Add(component);

        foreach (var subcomponent in component.SubComponents)
        {
            analyze(subcomponent);
        }
    }

    public void Update(object updateEvent)
    {        
        foreach(var updater in Updaters.Where(u => u.CanUpdate(updateEvent)))
        {
            updater.Update(updateEvent);
        }
    }

    abstract class updater
    {
        public abstract bool CanUpdate(object update);
        public abstract void Update(object update);
        public abstract void Add(IComponent compontent);

        public class specific<TConfig> : updater
        {
            public override void Add(IComponent compontent)
            {
                if(compontent is IDeviceDisplay<TConfig> casted) 
                    components.Add((compontent, casted));
            }

            public override void Update(object update)
            {
                
            }

            public override bool CanUpdate(object update)
            {
                // Matching is by runtime type, so an update object that implements several config
                // interfaces reaches several updaters.
                return update is TConfig;
            }
            List<(IComponent originalComponent, IDeviceDisplay<TConfig> casted)> components = new();
        }
    }
}


public class ComponentDisplay<TKey>
{
    readonly IComponent rootComponent;
    List<displayHandler> handlers = new();
    public ComponentDisplay(IComponent rootComponent)
    {
        this.rootComponent = rootComponent;
    }

    public void PushDisplay(DRANOVEXDevice device, TKey value)
    {
        foreach(var handler in handlers)
        {
            handler(device, value);
        }
    }

    public ComponentDisplay<TKey> AddRule<TDeviceDisplay, TSearchKey>(Action<DRANOVEXDevice, TDeviceDisplay, TSearchKey> handler) where TDeviceDisplay : IDeviceDisplay where TSearchKey:TKey
    {
        // Displays are searched once here, so components added to the tree after AddRule are not
        // reached by this rule.
        List<TDeviceDisplay> displays = findDisplays<TDeviceDisplay>(rootComponent);
        displayHandler innerhandler = (id, key) => 
        {
            // Keys of other TKey subtypes pass this rule untouched; with TSearchKey
            // EventMessage.Empty, for example, a non-empty EventMessage skips it.
            if (key is TSearchKey searchkey) 
            {
                foreach(var display in displays)
                {
                    handler(id, display, searchkey);
                }
            }  
        };
        handlers.Add(innerhandler);
        // Returns the same instance so that rules can be chained.
        return this;
    }

    List<TDeviceDisplay> findDisplays<TDeviceDisplay>(IComponent component) where TDeviceDisplay : IDeviceDisplay
    {
        List<TDeviceDisplay> results = new ();
        // The search is pre-order: a matching component comes before its descendants, and a
        // display nested inside another display is returned too.
        if(component is TDeviceDisplay cast) results.Add(cast);
                

        foreach (var subcomponent in component.SubComponents)
        {
            results.AddRange(findDisplays<TDeviceDisplay>(subcomponent));
        }
        return results;
    }
    delegate void displayHandler(DRANOVEXDevice id, TKey key);
}

public class MessageDisplay : ComponentDisplay<EventMessage>
{
    public MessageDisplay(IComponent rootComponent) : base(rootComponent)
    {
        // Every IDeviceDisplay under the root is cleared whenever an EventMessage.Empty is pushed;
        // the device argument is ignored.
        this.AddRule((DRANOVEXDevice dev, IDeviceDisplay display, EventMessage.Empty _) => 
        {
            display.ClearData();
        });
    }
}
