/*
 * Turns a requested data type into a sized, aligned description of device data. CreateResolver
 * returns a closure over the device, the requested page-amount parameters and the device's answer.
 * Calling that closure finds the model's implementation type, picks the matching page-amount
 * parameters and reads the amount from the answer. The extension methods then convert that amount
 * between blocks, pages and fixes, and derive file positions and display strings.
 */
using System.Linq;
using IxdaVel.Types;
using LanmeDex.Data;
using static LanmeDex.DeviceConfiguration.DataMap;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Formatters;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;

namespace LanmeDex.DeviceConfiguration;

public class DataContentMapping
{
    public delegate Failable<MappedDataContent> Resolver(VASDataType Type);

    public static Resolver CreateResolver(HardwareIdentifier device, IEnumerable<PageAmountParameter> request, ParameterList result, DeviceDataMapper.Delegate typeMapping) =>
    (VASDataType type) => 
    {
        //find model mapping
        Failable<Qualified> typeMap = typeMapping(device, type);
        // Errors are returned as DataMapException values converted to Failable, rather than
        // thrown.
        if (typeMap.Failed)
            return new DataMapException($"Could not find model map for {device} {type}", typeMap.Exception);
        
        //gather request for type
        var typeDef = request.Where(r => r.Type == type).ToArray();

        // When one type has several parameters, each is tried in order and the first that maps
        // wins.
        return typeDef.Length switch
        {
            0 => new DataMapException($"No page amount Parameter has been defined for {device} {type}"),
            1 => single(type, typeMap.Value, typeDef[0], result),
            _ => multiple(type, typeMap.Value, typeDef, result),
        };
    };

    static Failable<MappedDataContent> multiple(VASDataType type, Qualified typeMap, PageAmountParameter[] typeDef, ParameterList result)
    {
        foreach (PageAmountParameter pageAmount in typeDef)
        {
            Failable<MappedDataContent> success = single(type, typeMap, pageAmount, result);
            if (success.Success)
                return success;
        }

        // Only the parameter names are reported, and the individual failures from single are
        // dropped.
        return new DataMapException($"Could not map {type} to any of {string.Join(",", typeDef.SelectNames())}");
    }

    /// <summary>
    /// Fails if the parameter is absent from the answer, if its value is not a number, or if the
    /// implementation's page alignment is not recognised.
    /// </summary>
    static Failable<MappedDataContent> single(VASDataType type, Qualified typeMap, PageAmountParameter pageAmountParameter, ParameterList result)
    {
        //get amount value from result
        if (result.TryGetID(pageAmountParameter, out Parameter<ParameterValue>? amountValue) == false)
            return new DataMapException($"Could not retrieve {type} Parameter {pageAmountParameter.Name} value from device response");
        
        //convert to number
        if (!amountValue.TryAsNumber(out int amount))
            return new DataMapException($"Parameter {pageAmountParameter.Name} is not a primitve number");

        //define Alignment From Model Implementation type
        Validation<PageAlignment> mapAlignment = IPageAlignment.GetAlignment(typeMap.Implementation);
        if (mapAlignment.Failed(out string error))
            return new DataMapException($"Implementation page size not recognized : {error}");

        //create content and AmountInUnit
        return (Failable<MappedDataContent>) new MappedDataContent(IDataContent.Create(amount, type, mapAlignment.Value, pageAmountParameter.Unit), typeMap.Implementation);
    }
}

public static class DataContentExtensions
{
    /// <summary>
    /// Counts how many whole blocks a file holds as length / DataSize / MinAmountPages, truncating.
    /// For example, 5120 bytes with DataSize 512 and MinAmountPages 4 gives 10 / 4 = 2. A missing
    /// or empty file gives 0.
    /// </summary>
    public static int CalculateBlockPosition(this IDataContent self, NorleRo.FileSystem.FilePath file)
    {
        if (!file.Exists()) return 0;
        long fileLength = new FileInfo(file.Path).Length;
        if (fileLength == 0) return 0;
        return (int) (fileLength / self.Alignment.DataSize / self.Alignment.MinAmountPages);
    }

    /// <summary>
    /// Byte offset of a sector, for example 64 pages × 512 bytes × sector 3 = 98304.
    /// </summary>
    public static long CalculateOffset(this IDataContent self, int SectorValue) =>
        self.Alignment.MinAmountPages * self.Alignment.PageSize * SectorValue;

    /// <summary>
    /// Blocks are multiplied by the pages per block, and fixes round up through fixToPage. Unknown
    /// units return the value unchanged.
    /// </summary>
    public static int NormalizeToPages(this IDataContent self) =>
        self.Unit switch
        {
            IDataContent.unit.Blocks => self.Value * self.Alignment.MinAmountPages,
            IDataContent.unit.Pages => self.Value,
            IDataContent.unit.Fixes => fixToPage(self),
            _ => self.Value
        };

    /// <summary>
    /// Rounds up so that a partly filled page counts. PageSize 512 and DataSize 10 give 51 fixes
    /// per page, so 100 fixes need 2 pages.
    /// </summary>
    static int fixToPage(IDataContent content)
    {
        int fixesPerpage = content.Alignment.PageSize / content.Alignment.DataSize;
        int page = content.Value / fixesPerpage;
        if (content.Value % fixesPerpage != 0)
            page ++;

        return page;
    }

    /// <summary>
    /// Pages truncate to whole blocks, so 130 pages at 64 pages per block give 2. Fixes are first
    /// rounded up to pages and then truncated.
    /// </summary>
    public static int NormalizeToBlock(this IDataContent self) =>
        self.Unit switch
        {
            IDataContent.unit.Blocks => self.Value,
            IDataContent.unit.Pages => self.Value / self.Alignment.MinAmountPages,
            IDataContent.unit.Fixes => self.NormalizeToPages() / self.Alignment.MinAmountPages,
            _ => self.Value
        };

    /// <summary>
    /// The long cast makes the multiplication 64-bit before the size is formatted.
    /// </summary>
    public static string FriendlyFileSize(this IDataContent self) => Friendly.FileSize(self.NormalizeToPages() * (long) self.Alignment.PageSize);

    /// <summary>
    /// Unknown units fall back to the bare number with no label.
    /// </summary>
    public static string FriendlyValue(this IDataContent self) => self.Unit switch
    {
        IDataContent.unit.Blocks => Friendly.Plural(self.Value, "block", "blocks"),
        IDataContent.unit.Pages => Friendly.Plural(self.Value, "page", "pages"),
        IDataContent.unit.Fixes => Friendly.Plural(self.Value, "fix", "fixes"),
        _ => self.Value.ToString()
    };
}
