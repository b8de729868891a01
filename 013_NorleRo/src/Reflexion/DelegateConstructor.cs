/*
 * Bundles a property accessor factory and a field accessor factory; the generic subclass swaps in
 * versions typed to TTarget.
 */
namespace NorleRo.Reflexion;
public class DelegateConstructor
{
    public virtual PropertyDelegate Properties { get; } = new();
    public virtual FieldDelegate Fields { get; } = new();
}
public class DelegateConstructor<TTarget> : DelegateConstructor
{
    public override PropertyDelegate Properties { get; } = new PropertyDelegate<TTarget>();
    public override FieldDelegate Fields { get; } = new FieldDelegate<TTarget>();
}
