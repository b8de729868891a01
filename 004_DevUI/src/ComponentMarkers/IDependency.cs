namespace DevUI.ComponentMarkers
{
    /// <summary>
    /// Marks the record a component receives its dependencies in; the debug analyzers find them by
    /// this interface.
    /// </summary>
    public interface IDependency
    {
    }
}
