/*
 * A Scope tied to one ComponentView; the debugger display shows that view's type name.
 */
using System.Diagnostics;
using FrontEnd.Razor.Components;
using NorleRo.CleanUp;

namespace FrontEnd.Razor.Base;



[DebuggerDisplay("{debug}")]
public class ComponentScope : Scope {

    public ComponentView Instance { get; init; }


    string debug => Instance.GetType().Name ?? "";
}
