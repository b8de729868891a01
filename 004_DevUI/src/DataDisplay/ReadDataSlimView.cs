/*
 * Pairs a page-selection tree with a data grid so pages can be picked and read from the last
 * device shown. Selections from the tree flow into pageRequests, which drives the Read button's
 * enabled state and caption. A click turns the selection into request tokens for the last data
 * type and displays any result. DisplayData with a DeviceDataInfo must run before a read can
 * happen, since it supplies the data type and builds the tree.
 */
using DevUI.Formating;
using DevUI.GUI_Elements;
using DevUI.InvocationService;
using DevUI.InvocationService.DisplayInterfaces;
using DevUI.UserControls;
using DevUI.UserControls.ReadData;
using DevUI.WinForms;
using DallaDex.Data;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.VASDeviceData.BaseTypes;
using NorleRo.CleanUp;
using NorleRo.Extensions;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DevUI.DataDisplay;


public class ReadDataSlimView : BaseView, IDataDisplay
{
  public record handle
  {
    /// <summary>
    /// By default the read delegate returns MissionLog.Failed, unless a handle supplies another
    /// delegate.
    /// </summary>
    public DataRequestMission ReadData = (id,pages) => MissionLog.Failed<DRANOVEXDeviceData>(nameof(ReadDataSlimView), "ReadData");
  }
  IDataDisplay dataDisplay;
  private readonly IReadDataSlimPanel panel;

  private requests pageRequests = new requests();

  IDeviceIdentifier? lastDevice = null;
  DeviceDataInfo? lastDataInfo = null;

  IDisposable current = Disposables.DoNothing;

  class requests : Changable<IEnumerable<IPage>>
  {
    public requests() : base(new List<IPage>())
    {
    }
  }
  
  public ReadDataSlimView(IReadDataSlimPanel panel, handle? handle = null)
  {
    handle ??= new();
    this.panel = panel;

    dataDisplay = new DataDisplayView(panel.DataGrid)
    {
        DisplayEntryNumber = true,
        DisplayPageNumber = true
    };

    IDisposable subscribeReads = pageRequests.Subscribe(req =>
    {
        var viewText = "";
        panel.Read.IsEnabled = req.Any();
        if(panel.Read.IsEnabled)
        {
            // A single request is named by itself; several are summarized by their page count.
            viewText = req.Count() == 1 ? $"Read {req.First()}" : $"Read {req.CountPages()}";
        }
        panel.Selection.Caption = viewText;
    });

    IDisposable performReadOnClick = panel.Read.OnClick(() =>
    {
        var hasNothingSelected = !pageRequests.Value.Any();
        var hasDeviceWithoutHistory = lastDataInfo == null || lastDevice == null;

        if (hasNothingSelected || hasDeviceWithoutHistory)
            return;

        var tokens = pageRequests.Value.AsRequestToken(lastDataInfo!.DataType);
        handle.ReadData(lastDevice, tokens).OnResult(v =>
        {
            if(v.HasValue)
                DisplayData(v.Value);
        });
    });

    Disposables.Collect(
        subscribeReads,
        performReadOnClick
    );
  }

  public void DisplayDeviceData(DRANOVEXDeviceData data) => DisplayData(data);

  public void DisplayData(DRANOVEXDeviceData data)
  {
    lastDevice = data.Owner;
    dataDisplay.DisplayDeviceData(data);
  }

  IDisposable createBatchTree(DeviceDataInfo info)
  {
    var tree = new DataBatchTreeView(panel.BatchTree, info.TotalPages);

    return Disposables.Collect(
      tree,
      tree.Requests.Subscribe(pageRequests.Set)
    );

  }

  public void DisplayData(DeviceDataInfo info, DRANOVEXDeviceData data)
  {
    // The tree is rebuilt only on the first info or when the total page count changes, while the
    // info itself is stored every time.
    if(lastDataInfo == null || info.TotalPages != lastDataInfo.TotalPages)
    {
      current.Dispose();
      current = createBatchTree(info);
    }
    lastDataInfo = info;

    DisplayData(data);
  }
}
