using FrontEnd.Razor.Base;
using System.Diagnostics;
using NorleRo.CleanUp;

namespace FrontEnd.Razor.Base;

// this is a dev tool. not intended to be part of the release
public class ComponentTree {
    bool started;
    public bool Enabled { get; set; }
    /// <summary>
    /// async void: exceptions are not observed by the caller.
    /// </summary>
    public async void OnInit (ComponentView instance) {

        // ignore startup component buildup 
        if (!started) {
            started = true;
            // Only the first component waits three seconds before it is recorded; later calls add
            // entries immediately, so the list is not in call order.
            await Task.Delay(3000);
        }
        elements.Add(new(instance, LifecycleEvent.init));

    }
    public void OnDispose (ComponentView instance) { elements.Add(new(instance, LifecycleEvent.disposed)); }
    public void OnAfterRender (ComponentView instance) { elements.Add(new(instance, LifecycleEvent.render)); }
    /// <summary>
    /// Holds strong references, so every recorded component stays in memory.
    /// </summary>
    List<comp> elements = [];

    public enum LifecycleEvent {
        init,disposed,
    render
    }


    // we are using this only in debug mode so we don't care if it ates some performance here
    // we are using a 'strong' reference so the dead components are not garbage collected after init fases
    [DebuggerDisplay("{debugger()}")]
    record comp(ComponentView instance, LifecycleEvent mode) {

        string debugger () {
            return instance.GetType().Name + " : " + mode.ToString();
        }
        
    }
}
