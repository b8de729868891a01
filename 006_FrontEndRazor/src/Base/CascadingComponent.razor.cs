/*
 * Copies the loosely typed parameters T1 to T3 into this component's cascading-parameter
 * properties before base parameter handling runs. For each such property, the first non-null
 * argument whose type matches the property type is assigned.
 */
using System.Reflection;
using Microsoft.AspNetCore.Components;
using NorleRo.Reflexion;

namespace FrontEnd.Razor.Base;
/// <summary>
/// this is meant to be an invisible wrapper for elements 
/// </summary>
public class CascadingComponent : ComponentView {

    [Parameter] public object? T1 { get; set; }
    [Parameter] public object? T2 { get; set; }
    [Parameter] public object? T3 { get; set; }

    protected override void OnParametersSet () {

        foreach (var prop in this.GetType().GetProperties(BindingFlagsSlim.Instance)
            .Where(p => p.TryGetAttribute<CascadingParameterAttribute>(out _))) {

            // Short-circuiting stops at the first match, so T1 wins over T2 and T3 when several
            // fit the same property.
            if (!trymap(prop, T1)
                && !trymap(prop, T2)
                && !trymap(prop, T3))
                continue;
        }

        base.OnParametersSet();
    }


    private bool trymap (PropertyInfo prop, object? T) {
        if (T is null) return false;
        var t = T.GetType();
        if (t == prop.PropertyType || t.Implements(prop.PropertyType)) {
            prop.SetValue(this, T);
            return true;
        }
        return false;
    }
}
