/*
 * Optional font styling for nodes: either a per-node Styler given the ID and whether the node is a
 * parent or root, or a fixed default. HasValue is true when either one is present.
 */
using DevUI.Formating;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Linq;

namespace DevUI.GUI_Elements.TreeView.Refactor;

public class TreeNodeStyling : IOptional
{ 
    public record Predicate(bool IsParent, bool IsRoot);
    public delegate FontFormat Styler(int ID, Predicate options);

    public IOptional<Styler> Styling {get;} = IOptional.Empty<Styler>();
    public IOptional<FontFormat> DefaultStyle {get;} = IOptional.Empty<FontFormat>();
    public bool HasValue => Styling.HasValue || DefaultStyle.HasValue;
}
