/*
 * Starts tracing activities for GUI forms and invocations through NorleRo's Trace, using two fixed
 * activity names. Form ties its activity's lifetime to the form, whereas the invocation helpers
 * return the activity for the caller to dispose. AutoInvocation also tags the activity as
 * automatic and records its causes.
 */
using DevUI.UserControls;
using NorleRo.Tracing;
using NorleRo.CleanUp;
using NorleRo.Formatters;

namespace DevUI.Tracing
{
    public static class TraceGUI
    {
        private const string FORM = "GUI.Form";
        private const string INVOKE = "GUI.Invoke";
        #region Start Activity
        public static void Form(FormBase form, ComponentMarkers.IDependency dependency)
        {
            // The activity ends when the form is disposed, because it is registered with the form
            // through DisposeWith.
            Trace.StartActivity(form, FORM).DisposeWith(form);
            enrich(form, dependency);
        }
        private static void enrich(FormBase form, ComponentMarkers.IDependency dependency)
        {
        }
        public static IDisposable AutoInvocation<TSource>(params object[] causes)
        {
            var result = Trace.StartActivity(typeof(TSource), INVOKE);
            Trace.Tag("IsAutoinvocation", true);
            // All causes go to Friendly.Type as one array, and its single result is wrapped in
            // square brackets.
            Trace.Tag("Invoked From", "[ " + string.Join(", ", new[] { Friendly.Type(causes) }) + " ]");
            return result;
        }
        public static IDisposable Invocation<TSourceComponent>(ComponentMarkers.IComponent view, object args) where TSourceComponent : ComponentMarkers.IComponent
        {
            return Trace.StartActivity(view, INVOKE);
        }
        public static IDisposable Invocation(ComponentMarkers.IComponent view, object args)
        {
            return Trace.StartActivity(view, INVOKE);
        }
        #endregion Start Activity
    }
}
