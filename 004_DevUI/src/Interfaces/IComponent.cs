/*
 * A scope that also lists its sub-components as a read-only list.
 */
using System.Collections.Generic;
using System.Threading.Tasks.Dataflow;
using System.Windows.Forms;
using NorleRo.CleanUp;

namespace DevUI.Interfaces
{
    public interface IComponent : IScope
    {
        IReadOnlyList<IComponent> SubComponents { get; }
    }
}
