/*
 * Result carrying the Success flag from IHasResult plus a text Message.
 */
namespace NorleRo.Classes;
public interface IValidation : IHasResult
{
    string Message { get; }

}
