/*
 * Contract for a disposable scope component that can be switched active and holds a read-only list
 * of nested sub-components.
 */
using System;
using System.Collections.Generic;
using NorleRo.CleanUp;

namespace DevUI.ComponentMarkers
{
    public interface IComponent : IScope, IDisposable
    {
        public bool IsActive { get; set; }
        public IReadOnlyList<IComponent> SubComponents { get; }
        
    }

}
