/*
 * Supplies data content through the base class's sealed GenerateText, with DisplayTitles choosing
 * between two fixed-text branches. Its private helpers format bytes as uppercase two-digit hex
 * joined by single spaces.
 */
using NorleRo;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Formating;
using NorleRo.Formatters;
using NorleRo.Linq;
using NorleRo.StringFormating;

namespace DallaDex.Classes
{
    public class DataRawTextGenerator : DataTextGeneratorBase
    {
        public bool DisplayTitles { get; set; }

        private string MapValue(object value)
        {
            // Bytes 0x0A and 0xFF become "0A FF". Any value that is not a ByteArray maps to an
            // empty string.
            if (value is ByteArray ba)
            {
                return ba
                    .Select(b => b.ToString("X2"))
                    .Apply(items => String.Join(' ', items));
            }

            return "";
        }

        private string GetDataString(DataPage page)
        {
            return page.Data
                .Select(d => d.ToString("X2"))
                .Apply(items => String.Join(' ', items));
        }

        protected override string generateDataContent(DRANOVEXDeviceData input)
        {
            if (DisplayTitles)
            {
                return generateWithTitles(input);
            }

            return "Not Implemented";
        }

        private string generateWithTitles(DRANOVEXDeviceData input)
        {
            return "NOT IMPLEMENTED";
        }
    }


}
