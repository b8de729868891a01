/*
 * Turns a device's raw data into a string-only DataTable with one column per public property of
 * the deserializer's model type. Optional "Page" and "#" columns come first. The raw bytes are cut
 * into 512-byte batches, each counted as one page, and every item deserialized from a batch
 * becomes one row.
 */
using System.Data;
using LanmeDex.Data;
using LanmeDex.DataSerializers;
using NorleRo.Classes;
using NorleRo.Linq;
using NorleRo.Reflexion;

namespace DallaDex.DataInterpreters;

public sealed class DRANOVEXDataTableWriter
{
    public bool IndexPages { get; init; } = true;
    public DataTable GetTable(DRANOVEXDeviceData data)
    {
        var table = new DataTable();

        // The two index columns are added only when IndexPages is set; otherwise the page and
        // entry values are dropped from each row.
        if (IndexPages)
        {
            table.Columns.Add("Page");
            table.Columns.Add("#");
        }

        var deserializer = data.Deserializer;

        foreach (var prop in deserializer.ModelType.GetProperties())
        {
            table.Columns.Add(prop.Name, typeof(string));
        }

        int page = data.PageNumber;      // 0,1,2,...
        int localIndex = 0;    // resets per page

        // The row delegate always puts the page and entry strings first, so when IndexPages is
        // false the [2..] slice drops them to match the columns. For example, with PageNumber 3
        // and two items in the first batch, rows start "3","0" and "3","1", and the next batch
        // starts at "4","0".
        var getRowvalues = CompileRowDelegate(deserializer.ModelType);

        foreach (var sector in data.Data.Batch(512, true, false))
        {
            foreach (var item in deserializer.Deserialize(sector))
            {
                table.Rows.Add
                    (
                        getRowvalues(item, page, localIndex++)[(IndexPages ? 0 : 2)..]
                    );
            }
            page++;
            localIndex = 0; // reset for next page
        }
        return table;
    }

    /// <summary>
    /// The property list is read once, here, and then reused by every call. Each result is the
    /// page, then the entry, then each property value as a string, in the order the properties were
    /// read.
    /// </summary>
    public Func<DRANOVEXData, int, int, string[]> CompileRowDelegate(Type type)
    {
        var props = type.GetProperties();

        return (DRANOVEXData data, int page, int entry) =>
        {
            List<String> items = [$"{page}", $"{entry}"];

            items.AddRange(props.GetValues(data).Select(e => e.Item2.ToString()));

            return items.ToArray();
        };
    }
}
