/*
 * Shows device data in a grid with one row per entry, with optional page and entry-number columns
 * before the columns the analyzer finds for the model type. A handle holds the grid binding for
 * the model type on display, and data of a different model type disposes it and builds a new
 * column layout. Each push turns entries into string rows stored in a shared lookup by ID, and the
 * column text providers read from that lookup by position.
 */
using DevUI.Classes;
using DevUI.Formating;
using DevUI.GUI_Elements;
using DevUI.InvocationService;
using DevUI.InvocationService.DisplayInterfaces;
using DevUI.UserControls;
using LanmeDex.Data;
using LanmeDex.Serializers;
using NorleRo.CleanUp;
using NorleRo.Extensions;
using NorleRo.Interfaces;

namespace DevUI.DataDisplay;

public class DataDisplayView : BaseView, IDataDisplay
{
  public bool DisplayPageNumber { get; init; } = true;
  public bool DisplayEntryNumber { get; init; } = true;
  
  record _handle(Type DisplayType, DataGridBinding? Binding) : IDisposable
  {
    public void Dispose()
    {
      Binding?.Dispose();
    }

    public Action<VASDeviceData> PushData { get; init; } = data => {};
  }

  /// <summary>
  /// Starts with a placeholder type and no binding, so the first data of any other model type
  /// builds a real handle.
  /// </summary>
  _handle displaying = new _handle(typeof(int), null);

  readonly IGridView grid;
  VASDataContentAnalyzer anaylzer = new VASDataContentAnalyzer();
  LockingLookup<List<string>> map = new LockingLookup<List<string>>();
  Action clear = () => { };
  
  public DataDisplayView(IGridView grid, VASDataContentAnalyzer Analyzer) : this(grid)
  {
    anaylzer = Analyzer;
  }
  
  public DataDisplayView(IGridView grid, VASDeviceData data) : this(grid)
  {
    DisplayData(data);
  }

  public DataDisplayView(IGridView grid)
  {
    this.grid = grid;
  }

  /// <summary>
  /// A raw page is shown as one page of entries, read with the serializer it came with; data
  /// without one (such as Empty) clears the grid.
  /// </summary>
  public void DisplayDeviceData(DRANOVEXDeviceData data)
  {
    if(data.Deserializer is not DRANOVEXDataSerializer info)
    {
      Clear();
      return;
    }
    var entries = info.Deserialize(data.Data, info.DataBatcher!).ToList();
    var deviceData = new VASDeviceData(data.Owner, data.DataType, info);
    deviceData.Add(new VASDataPage(data.PageNumber, data.DataType, info.ModelType, entries));
    DisplayData(deviceData);
  }

  public void DisplayData(VASDeviceData data)
  {
    if(data.Info.ModelType != displaying.DisplayType)
    {
      displaying.Dispose();
      displaying = createHandle(grid, data.Info);
    }

    displaying.PushData(data);
  }
  
  /// <summary>
  /// A cell's text is the row's string at this position; while the lookup is being refreshed, or
  /// for a missing or short row, the cell is empty.
  /// </summary>
  TextProvider<int> getValue(int index)
  {
    return id =>
    {
      if(map.IsUpdating)
        return "";

      if(map.Value.TryGetValue(id, out var values) && values.Count > index)
        return values[index];

      return "";
    };
  }

  _handle createHandle(IGridView gridView, DRANOVEXDataSerializer info)
  {
    var type = info.ModelType;
    var analyzedContent = anaylzer.Analyze(info.ModelType);
    
    var definition = new DataGridDefinition();

    var num = 0;

    if(DisplayPageNumber)
      definition.AddColumn("Page",getValue(num++));

    if(DisplayEntryNumber)
      definition.AddColumn(" # ", getValue(num++));

    foreach(var property in analyzedContent.Properties)
    {
      definition.AddColumn(property.Name, getValue(num++));
    }

    var binding = new DataGridBinding(gridView,definition);
    
    binding.NonMutable = true;

    // Clear always empties the most recently built binding.
    clear = () => binding.Push(new List<IHasID>());

    var DataPush = (VASDeviceData data) =>
    {
      if(data.Info.ModelType == type)
        PushData(data, analyzedContent, binding);
    };

    return new _handle(type, binding) { PushData = DataPush };
  }

  public void Clear() => clear.Invoke();

  void PushData(VASDeviceData data, VASDataContentSerializer serializer,
                DataGridBinding binding)
  
  {
    
    Func<DRANOVEXData, List<string>> serialize = n =>
      serializer.SerializeRow(n).Select(d => d.ToString()).ToList();

    var idMap = new List<IDValue<List<string>>>();
    
    // Entry numbers run on across pages instead of restarting on each page.
    var entry = 1;
    foreach(var page in data)
    {
      var current = page.PageNo;
      foreach(var sequence in page.Data)
      {
        var serialization = serialize(sequence);

        if(DisplayEntryNumber)
          serialization.Insert(0,$"{entry}");

        // This is inserted after the entry number, so the page lands at index 0 and the entry at
        // index 1, which matches the order the columns were added in createHandle.
        if(DisplayPageNumber)
          serialization.Insert(0, $"{current}");
        
        // The page goes in the upper bits and the entry in the low 16. For example, page 3, entry
        // 5 gives 3*65536+5 = 196613.
        var id = current << 16 | entry;
        idMap.Add(new IDValue<List<string>>(id, serialization));

        entry++;
      }
      
    }

    // The lookup is refreshed before the binding is pushed, so cell text looked up for the new
    // rows comes from these strings.
    map.UpdateSource(idMap);
    
    binding.Push(idMap);
  }
}
