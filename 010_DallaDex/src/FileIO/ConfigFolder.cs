
/*
 * Maps configuration folders to path elements under a Files base, with WriteParameter nested under
 * Parameter. It also names the file extensions used for parameter, config and collection files.
 */
namespace DallaDex.FileIO
{
    [PathElementBase("Files")]
    public enum ConfigFolder
    {
        [PathElement("Parameter")]
        Parameter,
        [PathElement(Parameter, "Write")]
        WriteParameter,
        [PathElement("UserConfig")]
        UserConfig
    }

    public enum FileExtension
    {
        [FileExt("DRANOVEXParams")]
        Parameter,
        [FileExt("DRANOVEXConfig")]
        Config,
        [FileExt("DRANOVEXBin")]
        Collection
    }
}
