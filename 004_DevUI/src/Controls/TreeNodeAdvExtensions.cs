using Aga.Controls.Tree;
using NorleRo.Interfaces;

namespace DevUI.Controls;

public static class TreeNodeAdvExtensions
{
    /// <summary>
    /// The ID of the model entry the row shows; false for rows whose entry carries none.
    /// </summary>
    public static bool TryGetID(this TreeNodeAdv node, out IHasID id)
    {
        id = node?.Tag as IHasID;
        return id is not null;
    }
}
