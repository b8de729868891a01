/*
 * Disposable handle over tree nodes that rebinds an id to a TreeNodeAdv, marks itself valid or
 * invalid and restores state.
 */
using System;
using Aga.Controls.Tree;

namespace DevUI.GUI_Elements
{
    public interface ITreeNodeAdvHandle : IDisposable
    {
        void UpdateReference(int id, TreeNodeAdv node);
        void Validate();
        void Invalidate();
        void RestoreState();
    }


}
