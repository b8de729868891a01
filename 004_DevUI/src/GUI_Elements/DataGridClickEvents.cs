/*
 * Turns raw grid click positions into ClickEvent notifications that carry a row id rather than a
 * row index. DataGridClickEvents chooses one route when it is constructed. In row mode clicks go
 * to RowClicked, and in cell mode they go to per-column subjects exposed through Columns. In both
 * modes a click on row -1 goes to EmptyClick. The extension methods filter these streams by right
 * click and double click. TooltipProvider wraps an optional function from id to text.
 */
using System.Reactive.Linq;
using System.Reactive.Subjects;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.GUI_Elements;

/// <summary>
/// Row is -1 when the click hit no row.
/// </summary>
public class ClickEventArgs
{
    public required int Row { get; init; }
    public required int Column { get; init; }
    public required Point Location { get; init; }
    public required bool IsRightClick { get; init; }
    public required bool IsDoubleClick { get; init; }
}

public record ClickEvent(int ID, Point Location) : IHasID
{
    public bool IsRightClick { get; init; }
    public bool IsDoubleClick { get; init; }
}

public class TooltipProvider : IOptional
{
    private readonly Func<int, string> tooltipProvider;

    public static implicit operator TooltipProvider(TextProvider<int> tooltipProvider)
        => new(tooltipProvider);

    /// <summary>
    /// True only after the constructor that takes a function. The parameterless constructor leaves
    /// the function unset, so callers check HasValue before calling HasTooltip.
    /// </summary>
    public bool HasValue { get; }

    public TooltipProvider()
    {
    }

    /// <summary>
    /// Adapts a TextProvider by keeping only its Text.
    /// </summary>
    public TooltipProvider(TextProvider<int> tooltipProvider)
        : this(id => tooltipProvider(id).Text) { }

    public TooltipProvider(Func<int, string> tooltipProvider)
    {
        this.tooltipProvider = tooltipProvider;
        HasValue = true;
    }


    public bool HasTooltip(int id, out string msg)
    {
        msg = tooltipProvider(id);
        // An empty string means the id has no tooltip.
        return msg != "";
    }

}

public class DataGridClickEvents : IClickHandler
{
    /// <summary>
    /// Holds one handler per column definition, so the index of each handler equals the index of
    /// its column.
    /// </summary>
    private List<columnHandler> handlerColumns = [];
    private Subject<ClickEvent> rowClicked = new();
    private Subject<ClickEvent> emptyClick = new();

    private readonly Func<int, int> idProvider;

    public IReadOnlyList<IClickHandler> Columns => handlerColumns;
    public IObservable<ClickEvent> RowClicked => rowClicked;
    public IObservable<ClickEvent> EmptyClick => emptyClick;

    private ClickHandler clickHandler = _ => { };

    public DataGridClickEvents(IEnumerable<GridColumnDefinition> columns, Func<int, int> idProvider, GridBehaviourOptions options)
    {
        this.idProvider = idProvider;
        handlerColumns = columns
            .Select(_ => new columnHandler())
            .ToList();

        // Only one route is active. In cell mode the grid-level rowClicked subject never fires, so
        // subscribers must use Columns.
        clickHandler = options.AllowCellClicks
            ? createCellHandler(handlerColumns)
            : createRowHandler();
    }

    private ClickHandler createRowHandler() => args =>
    {
        if (args.Row == -1)
            emptyClick.OnNext(createEvent(args));
        else
            rowClicked.OnNext(createEvent(args));
    };

    /// <summary>
    /// With three columns, a click on Column 3 or -1 in a real row is dropped silently, while a
    /// click on Row -1 is still reported as empty.
    /// </summary>
    private ClickHandler createCellHandler(List<columnHandler> handlerColumns)
    {
        Predicate<ClickEventArgs> validColumn =
            args => args.Column >= 0 && args.Column < handlerColumns.Count;

        return args =>
        {
            if (args.Row == -1)
                emptyClick.OnNext(createEvent(args));
            else if (validColumn(args))
                handlerColumns[args.Column].OnNext(createEvent(args));
        };
    }



    /// <summary>
    /// The row handler also builds events for Row -1, so idProvider has to accept -1.
    /// </summary>
    private ClickEvent createEvent(ClickEventArgs args)
    => new(idProvider(args.Row), args.Location)
    {
        IsDoubleClick = args.IsDoubleClick,
        IsRightClick = args.IsRightClick
    };

    public void OnCellClicked(ClickEventArgs args) => clickHandler(args);

    private delegate void ClickHandler(ClickEventArgs args);

    /// <summary>
    /// Being an IClickHandler lets each column stream use the same click extension methods as the
    /// whole grid.
    /// </summary>
    private class columnHandler : SubjectDecorator<ClickEvent>, IClickHandler
    {
        public IObservable<ClickEvent> RowClicked => this;
    }
}


public static class DataGridClickEventsExtensions
{
    /// <summary>
    /// Anything that is not a right click passes, including left double clicks.
    /// </summary>
    public static IDisposable OnLeftClick(this IClickHandler self, Action<ClickEvent> subscribe)
        => self.RowClicked
        .Where(ev => !ev.IsRightClick)
        .Subscribe(subscribe);

    public static IDisposable OnRightClick(this IClickHandler self, Action<ClickEvent> subscribe)
        => self.RowClicked
        .Where(ev => ev.IsRightClick)
        .Subscribe(subscribe);

    public static IDisposable OnDoubleClick(this IClickHandler self, Action<ClickEvent> subscribe)
        => DataGridClickEventsExtensions.DoubleClick(self.RowClicked).Subscribe(subscribe);

    /// <summary>
    /// Filters on the double-click flag only, so a right double click also passes.
    /// </summary>
    public static IObservable<ClickEvent> DoubleClick(this IObservable<ClickEvent> self)
        => self
        .Where(ev => ev.IsDoubleClick);

    public static IDisposable RightClick(this IObservable<ClickEvent> self, Action<ClickEvent> subscribe)
        => self
        .Where(ev => ev.IsRightClick)
        .Subscribe(subscribe);

    public static IDisposable OnRightClick(this IGridBinding self, Action<ClickEvent> subscribe)
        => self.ClickEvents.OnRightClick(subscribe);

    public static IDisposable OnDoubleClick(this IGridBinding self, Action<ClickEvent> subscribe)
        => self.ClickEvents.OnDoubleClick(subscribe);

    public static IObservable<ClickEvent> DoubleClick(this IGridBinding self)
        => DataGridClickEventsExtensions.DoubleClick(self.ClickEvents.RowClicked);
}
