/*
 * Shows a software-update dialog inside an Overlay while the bound State reports HasValue. With no
 * Work set, it lists the current and newest versions and offers buttons that call the binding's
 * Dismiss and DoUpdate delegates. Once Work is set, it shows the step text only for a spinner
 * worker. The binding only holds data: its owner fills the fields and delegates and sets HasValue.
 */
using FrontEnd.Razor.Base;
using Microsoft.AspNetCore.Components.Web;
using NorleRo.Extensions;
using NorleRo.Generics;
using NorleRo.Reactive;

namespace FrontEnd.Razor.Components;

public class SoftwareUpdate : ComponentView {


    /// <summary>
    /// Marked EditorRequired but still nullable; hasValue guards every read, so a missing binding
    /// just keeps the overlay hidden.
    /// </summary>
    [Parameter, EditorRequired] public Binding? State { get; set; }

    bool hasValue => State is not null && State.HasValue;


    bool isVisible => hasValue;




    public SoftwareUpdate () : base(){ }


    protected override void BuildRenderTree (RenderTreeBuilder __builder) {
        __builder.OpenComponent<Overlay>(0);
        // Passed as a lambda, so whoever reads it gets visibility at read time rather than as of
        // this render.
        __builder.AddComponentParameter(1, "IsShowing", () => isVisible);
        __builder.AddAttribute(2, "ChildContent", (RenderFragment)((__builder2) => {
            if (hasValue) {
                // This local is captured by the button callbacks below, so clicks act on the
                // binding rendered here even if State is replaced later.
                var state = State!;
                __builder2.OpenElement(3, "div");
                __builder2.AddAttribute(4, "class", "SoftwareUpdate layout");

                __builder2.OpenElement(6, "header");
                __builder2.AddMarkupContent(8, "<span>Software Update</span>\r\n                ");
                __builder2.OpenElement(9, "name");
                __builder2.AddContent(11, state.Name);
                __builder2.CloseElement();
                __builder2.CloseElement();

                // There are three cases. A null Work shows the version choice, a Spinner shows its
                // Step, and any other worker, such as Progress, shows only the header; Current and
                // Total are not rendered here.
                if (state.Work is null) {
                    __builder2.OpenElement(12, "div");
                    __builder2.AddAttribute(13, "class", "init");

                    __builder2.OpenElement(15, "div");
                    __builder2.AddAttribute(16, "class", "versions");
                    __builder2.OpenElement(18, "version");
                    __builder2.AddAttribute(19, "class", "current");
                    __builder2.AddMarkupContent(21, "<span>Current Version</span>\r\n                            ");
                    __builder2.OpenElement(22, "em");
                    __builder2.AddContent(24, state.CurrentVersion);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(25, "\r\n\r\n                        ");
                    __builder2.OpenElement(26, "version");
                    __builder2.AddAttribute(27, "class", "update");
                    __builder2.AddMarkupContent(29, "<span>Newest Version</span>\r\n                            ");
                    __builder2.OpenElement(30, "em");
                    __builder2.AddContent(32, state.NewestVersion);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();

                    __builder2.AddMarkupContent(33, "\r\n\r\n                    ");

                    __builder2.OpenElement(34, "div");
                    __builder2.AddAttribute(35, "class", "buttons");
                    __builder2.OpenElement(37, "button");
                    // What closing means is up to the owner's delegate; this component never
                    // changes HasValue itself.
                    __builder2.AddAttribute(38, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => state.Dismiss()));
                    __builder2.AddContent(40, "Do not update now");
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(41, "\r\n                        ");
                    __builder2.OpenElement(42, "button");
                    __builder2.AddAttribute(43, "class", "update primary");
                    // The lambda returns DoUpdate's Task, so the event callback awaits the whole
                    // update.
                    __builder2.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => state.DoUpdate()));
                    __builder2.AddContent(46, "Update Application");
                    __builder2.CloseElement();
                    __builder2.CloseElement();

                    __builder2.CloseElement();
                } else if (state.Work.ShowSpinner) {
                    __builder2.OpenElement(47, "div");
                    __builder2.AddAttribute(48, "class", "spinnerTask");
                    __builder2.OpenElement(50, "h2");
                    __builder2.AddContent(52, state.Work.Step);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }

                __builder2.CloseElement();
            }
        }));
        __builder.CloseComponent();
    }



    /// <summary>
    /// Holds one update offer. HasValue switches the dialog on, and Work switches it from the
    /// version choice to step display.
    /// </summary>
    public class Binding : ComponentBinding, IOptional {



        #region ..Update
        /// <summary>
        /// Describes the running step; only Spinner overrides ShowSpinner to true.
        /// </summary>
        public class Worker {

            public required string Step;
            public virtual bool ShowSpinner => false;

            public class Spinner : Worker {
                public override bool ShowSpinner => true;
            }

            public class Progress : Worker {
                public int Current;
                public int Total;
            }

        }


        #endregion

        public bool HasValue { get; set; }
        public bool DoNotShowAgain;

        public string Name = "";
        public string CurrentVersion = "";
        public string NewestVersion = "";

        /// <summary>
        /// These defaults make a click before the owner assigns handlers do nothing, and DoUpdate
        /// completes at once.
        /// </summary>
        public Action Dismiss { get; set; } = () => { };
        public Func<Task> DoUpdate { get; set; } = () => Task.CompletedTask;

        public Worker? Work;

    }


}
