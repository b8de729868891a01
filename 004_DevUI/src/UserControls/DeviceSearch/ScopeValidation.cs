using NorleRo.Classes;
using NorleRo.Types;

namespace DevUI.UserControls.DeviceSearch;

/// <summary>
/// A device scope and the rule it is checked by: Success tells whether the scope passes the
/// validation its subclass sets (none set: it fails).
/// </summary>
public abstract class ScopeValidation : IHasResult
{
    protected Validator<IDeviceIdentifier> Validation { get; set; } = _ => false;

    public abstract IDeviceIdentifier Scope { get; }

    public bool Success => Validation(Scope);
}
