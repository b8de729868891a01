namespace LanmeDex.Models.PriroroModels
{
    /// <summary>
    /// The generated part of PriroroDtos (the parameter definitions downloaded from Priroro and
    /// compiled into the source by ParseAPIResult) is not in the first commit. This is its empty
    /// form: no subsystems, device types or parameters, so ParameterLookup holds no parameters
    /// until the generated part is put back.
    /// </summary>
    public partial class PriroroDtos
    {
        private const string PARAMETER_DTO = "[]";

        public static PriroroDtos Generated { get; } = new();

        public static PriroroDtos LoadCachedDTOs() => Generated;
    }
}
