/*
 * Exception for failed validations, with a Firmware subtype that only narrows the category.
 */
namespace NorleRo.Classes;
public class ValidationException : Exception
{
    public class Firmware : ValidationException
    {
        public Firmware(string errorMessage) : base(errorMessage) { }
    }
    public ValidationException(string message) : base(message) { }
}
