/*
 * A parameter read tree whose parent nodes use the app title font at size 9 in dark blue. The
 * display delegate comes from the base constructor through the out parameter.
 */
using DevUI.Bindings;
using DevUI.Formating;
using DevUI.UserControls;
using LanmeDex.Data;

namespace RTA.Behaviour;

internal class StylizedParameterTree : ParameterReadTreeHandle
{
    public StylizedParameterTree(ITreeView treeBinding, out Action<ParameterList> DisplayParameterList, bool showDescription = true) : base(treeBinding, out DisplayParameterList, showDescription)
    {
        NodeFonts = new TreeFontStyling
        {
            ParentNodeFont = FontCreator.Sized(AppLayout.TitleFont, 9).Colored(AppColors.SynenexBlueDark),
        };

    }
}
