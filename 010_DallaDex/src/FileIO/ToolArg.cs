namespace DallaDex.FileIO
{
    /// <summary>
    /// An argument handed to the tool that opens files of an extension (<see cref="FileExtAttribute.ExtArgs"/>).
    /// </summary>
    public class ToolArg
    {
    }
}
