/*
 * Records nested timed activities per traceable object and reports each finished tree through
 * configurable callbacks. The first StartActivity for an object creates a root that lives until
 * the object is disposed; later calls nest new activities under whichever activity is current. The
 * root table is static, so all Tracer instances share it, while each instance's Config decides
 * whether anything is recorded.
 */
using System.Diagnostics;
using NorleRo.CleanUp;
using NorleRo.Extensions;
using NorleRo.Formating;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.SourceGenerators;
using NorleRo.Tracing;

namespace NorleRo.Logging.Tracing;

public sealed class Tracer
{
    public class LogHandle
    {
        /// <summary>
        /// The defaults keep tracing off and make every callback a no-op.
        /// </summary>
        public Predicate IsEnabled { set; get; } = () => false;
        public Action<ITraceNode> ResolveTrace { set; get; } = _ => { };
        public Action<ITraceable, string> TraceLog { set; get; } = (_, _) => { };
    }
    public LogHandle Config { get; set; } = new();
    public static Tracer Disabled => new();

    static Dictionary<int, Root> traces = [];
    public IDisposable StartActivity(ITraceable root, string name)
    {
        if (!Config.IsEnabled())
            return Disposables.DoNothing;

        Config.TraceLog(root, name);
        if (traces.TryGetValue(root.ID, out var t))
            return t.StartActivity(name);

        var trace = new Root() { Source = root, Name = name };
        traces.AddOrUpdate(root.ID, trace);
        trace.DisposeWith(root).OnDisposal(() =>
        {
            Config.ResolveTrace(trace);
            // Removing the entry lets the next activity for the same ID start a fresh root.
            traces.TryRemove(root.ID);
        });

        return trace;
    }
    protected class Root : Node
    {
        public required ITraceable Source { get; init; }
        private Node current;
        public Root()
        {
            current = this;
        }

        public IDisposable StartActivity(string name)
        {
            var activity = new Node() { Name = name };
            activity.OnDisposal(() =>
            {
                // Only moves back up when the finished activity is still current; an activity
                // started without a parent stays current after it ends.
                if (current == activity && activity.Parent.HasValue)
                    current = activity.Parent;
            });
            // A finished current node cannot adopt children, so the new activity starts unparented
            // and only a warning is logged.
            if (current.IsRunning)
            {
                current.ChildTraces.Add(activity);
                activity.Parent = current;
            }
            else
                Log.Warning("UNRESOLVED TRACE");
            current = activity;
            return activity;
        }
    }
    [DebuggerDisplay("{print()}")]
    protected class Node : Scope, ITraceNode, IIndentationPrinter
    {
        public required string Name { set; get; }
        public bool IsRunning => !Duration.HasValue;
        public Optional<Node> Parent { set; get; } = new();
        public DateTime TimeStamp { get; } = DateTime.Now;
        public IOptional<TimeSpan> Duration { set; get; } = IOptional.Empty<TimeSpan>();
        public List<Node> ChildTraces { set; get; } = [];
        public IEnumerable<ITraceNode> ChildNodes => ChildTraces;
        public override void Dispose()
        {
            // Duration is set before base.Dispose, so IsRunning is already false while that runs;
            // any children still running are then closed along with the parent.
            Duration = IOptional.Set(this.TimePassed());
            base.Dispose();
            foreach (var item in ChildTraces)
            {
                if (item.IsRunning)
                    item.Dispose();
            }
        }
        string print() => Name + (IsRunning ? " (running)" : "(finished in " + Duration.Value.TimerString() + ")");

        public virtual string ToString(int level)
        {
            // Indents by level and recurses with level + 1, printing one line per node.
            string output = this.TabCount(level) + print();
            foreach (Node item in ChildTraces)
            {
                output += "\n" + item.ToString(level + 1);
            }
            return output;
        }
    }
}
