/*
 * A base page whose Name joins its type name with a presentation label. The constructor looks for
 * a public enum property named Presentation, ignoring case, and keeps a getter that reads its
 * current value. Without such a property the label is the type name, so a HomePage gets "HomePage
 * HomePage".
 */
using System.Reflection;
using FrontEnd.Razor.Base;
using NorleRo.CleanUp;

namespace FrontEnd.Razor.Components;



public class PresentationPage : ComponentView {



    private Func<string> presentationName () {
        var presentationProp =
            this.GetType().GetProperties()
            .Where(p => p.PropertyType.IsEnum && p.Name.Equals(
                "Presentation", StringComparison.OrdinalIgnoreCase
            ))
            .FirstOrDefault();
        if (presentationProp is null) return () => this.GetType().Name ?? "";
        return () => presentationProp.GetValue(this)!.ToString()!;
    }

    readonly Func<string> getPresentationName = () => "";

    protected PresentationPage () : base() { 
        getPresentationName = presentationName();
    }

    protected string Name => this.GetType().Name + " " + getPresentationName();
}
