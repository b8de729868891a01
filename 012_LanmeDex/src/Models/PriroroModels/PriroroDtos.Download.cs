/*
 * Loads parameterDownload.txt from the folder holding this source file into a PriroroDtos and maps
 * its parameters, together with LoadParameterDtos(), into parsed parameters. It then compiles them
 * into source text and writes that text to Definitions.cs in the folder returned by
 * TryGetParentDirectory("Parameters"). Nothing is written if any step fails.
 */
using LanmeDex.Parameters.PriroroModels;
using NorleRo.FileSystem;
using NorleRo.JSON;

namespace LanmeDex.Models.PriroroModels
{
    public partial class PriroroDtos
    {
        public static void ParseAPIResult() => generate();
        /// <summary>
        /// The path defaults to this source file's compile-time location, so the input is found
        /// relative to the source tree rather than the working directory.
        /// </summary>
        private static void generate([System.Runtime.CompilerServices.CallerFilePath] string path = "")
        {
            FilePath source =  ((FilePath)path).GetParentDirectory().CreatePath("parameterDownload.txt");
            if (JSONSerializer.Fields.TryDeserializeFile<PriroroDtos>(source, out PriroroDtos flatStore))
            {
                _ = JSONSerializer.Flattened.Serialize(flatStore, flatStore.GetType());
                string definitionDocument = ParameterLookupFileGenerator.Compile(new ParameterDTOMapper().MapPriroroParameter(flatStore, LoadParameterDtos()).ParsedParameters);
                if (source.TryGetParentDirectory("Parameters", out Folder exportDirectory))
                {
                    FilePath definitionsFile = exportDirectory.CreatePath("Definitions.cs");

                    // Definitions.cs is written only if it already exists; it is never created
                    // here.
                    if (definitionsFile.Exists())
                    {
                        using FileTextWriter definitionsWriter = new FileTextWriter(definitionsFile);
                        definitionsWriter.WriteLine(definitionDocument);
                    }
                }
            }
        }
        /// <summary>
        /// Each array starts empty rather than null.
        /// </summary>
        public DeviceClassDto[] deviceClassDtos = [];
        public DeviceTypeDto[] deviceTypeDtos = [];
        public SubsystemDto[] subsystemDtos = [];
        public ParameterDto[] parameterDtos = [];
        public ParameterCategoryDto[] parameterCategoryDtos = [];
    }
}
