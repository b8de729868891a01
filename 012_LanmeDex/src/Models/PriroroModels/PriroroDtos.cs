/*
 * Builds a ParameterDto array by deserializing the PARAMETER_DTO JSON text with the Flattened
 * serializer.
 */
namespace LanmeDex.Models.PriroroModels
{
    public partial class PriroroDtos
    {
        #region ParameterDto Setting

        public static ParameterDto[] LoadParameterDtos()
        {
            return NorleRo.JSON.JSONSerializer.Flattened.Deserialize<ParameterDto[]>(PARAMETER_DTO, null);
        }
        #endregion
    }
}
