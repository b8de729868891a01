/*
 * Text input that sends its text to OnChanged. Event chooses when: on each key release, throttled
 * by a 50 ms debouncer, or on the browser's change event. The oninput binder copies every edit
 * into Text, so by the time keyup or change fires, Text already holds the typed value. In both
 * modes Escape clears Text and notifies at once. Notifications go through Task.Run, so OnChanged
 * runs apart from the event handler.
 */
using NorleRo.Threading;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace FrontEnd.Razor.Inputs
{
    public class TextBox : ComponentBase
    {
        private const string Scope = "b-4tjtrmktm0";

        [Parameter]
        public UpdateEvent Event { get; set; } = UpdateEvent.OnKeyPress;
        [Parameter]
        public Action<string> OnChanged { get; set; } = _ => { };

        [Parameter]
        public string CSS { get; set; } = "";

        [Parameter]
        public string Text { get; set; } = "";

        /// <summary>
        /// Per instance, so separate TextBoxes throttle independently; only keyups it lets through
        /// lead to notify.
        /// </summary>
        Debouncer debouncer = new() { Throttle = TimeSpan.FromMilliseconds(50)};

        void notify()
        {
            // Not awaited, so OnChanged may finish after the handler returns, and an exception it
            // throws stays in the discarded task.
            Task.Run(() => OnChanged.Invoke(Text));
        }

        void changedKeypress(KeyboardEventArgs e)
        {
            // Escape is checked before the debouncer, so a clear is never throttled away.
            if (maybeClear(e)) return;

            if (debouncer.CanContinue()) notify();
        }

        void changedEnter(ChangeEventArgs e)
        {
            notify();
        }
        void clearInput(KeyboardEventArgs e)
        {
            maybeClear(e);
        }

        /// <summary>
        /// Returns true when it handled Escape, which lets changedKeypress skip the normal
        /// notification.
        /// </summary>
        bool maybeClear(KeyboardEventArgs e)
        {
            if (e.Key == "Escape")
            {
                // The EventCallback rerenders the component afterwards, so the value attribute
                // becomes empty in the browser too.
                Text = "";
                notify();
                return true;
            }
            return false;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Only OnKeyPress and OnEnter produce an element; any other Event value renders
            // nothing.
            if (Event == UpdateEvent.OnKeyPress)
            {
                builder.OpenElement(0, "input");
                builder.AddAttribute(1, "class", CSS + " TextBox");
                builder.AddAttribute(2, "type", "text");
                builder.AddAttribute(3, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, changedKeypress));
                builder.AddAttribute(4, "value", BindConverter.FormatValue(Text));
                builder.AddAttribute(5, "oninput", EventCallback.Factory.CreateBinder(this, value => Text = value, Text));
                // Marks value as the attribute the oninput binder updates, as Blazor's @bind
                // output does, so the renderer tracks the value held by the browser.
                builder.SetUpdatesAttributeName("value");
                builder.AddAttribute(6, Scope);
                builder.CloseElement();
                return;
            }

            if (Event == UpdateEvent.OnEnter)
            {
                builder.OpenElement(7, "input");
                builder.AddAttribute(8, "class", CSS + " TextBox");
                builder.AddAttribute(9, "type", "text");
                // For a text input, the browser fires change when the edit is committed, on Enter
                // or when focus leaves with changed text.
                builder.AddAttribute(10, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, changedEnter));
                // In this mode keyup only watches for Escape; other keys do not notify.
                builder.AddAttribute(11, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, clearInput));
                builder.AddAttribute(12, "value", BindConverter.FormatValue(Text));
                builder.AddAttribute(13, "oninput", EventCallback.Factory.CreateBinder(this, value => Text = value, Text));
                builder.SetUpdatesAttributeName("value");
                builder.AddAttribute(14, Scope);
                builder.CloseElement();
            }
        }
    }
}
