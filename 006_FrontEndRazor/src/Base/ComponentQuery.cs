namespace FrontEnd.Razor.Base;

public abstract class ComponentQuery {

    /// <summary>
    /// this function is going to be a bit weird where the function itself needs to be prepared
    /// for the generic constructor 
    /// </summary>
    public abstract void SetState (ComponentBinding binding);
}

/// <summary>
/// Keeps a default TBinding until SetState passes one of the matching type.
/// </summary>
public class Query<TBinding> : ComponentQuery where TBinding : ComponentBinding, new() {



    protected TBinding State { get; private set; } = new();
    public override void SetState (ComponentBinding binding) {
        // A binding of any other type is silently ignored, and the previous State stays.
        if (binding is TBinding state) State = state;
    }
}
