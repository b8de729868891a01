/*
 * Exposes a changing scope-validation value as a device scope and success flag, and lets
 * components receive that dynamic scope as a dependency.
 */
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DevUI.UserControls.DeviceSearch;

public class ScopeDependency : ComponentMarkers.IDependency { public DynamicScope Scope { get; set; } }

public class DynamicScope : DynamicValue<ScopeValidation>, IHasResult
{
	/// <summary>
	/// Both properties read the current Value on every access.
	/// </summary>
	public IDeviceIdentifier Scope => Value.Scope;
	public bool Success => Value.Success;

	public DynamicScope(Getter<ScopeValidation> value, out Action notifyChanged) : base(value, out notifyChanged) { }
	public DynamicScope(ICanChange<ScopeValidation> other) : base(other) { }
}
