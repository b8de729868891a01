/*
 * Defines grid columns and their click streams, and a binding that connects an IGridView to
 * reactive streams for clicks, selection and row-change requests. DataGridColumnHandle holds one
 * column's settings, and the fluent extensions set them and return the same handle for chaining.
 * DataGridBinding.Bind asks the grid for an IGridBinding and sends every row and column click into
 * one IsClicked stream. It also keeps the grid's selection and SelectionBus in step both ways.
 * Push records the pushed rows so that a later Filter can work out the visible IDs from them.
 */
using Aga.Controls.Tree;
using System;
using System.Linq;
using System.Collections.Generic;
using NorleRo.Linq;
using System.Reactive.Linq;
using MoreLinq.Extensions;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using System.Reactive.Subjects;
using NorleRo.Reactive;
using NorleRo.Classes;
using NorleRo.Generics;
using DynamicData;
using DynamicData.Binding;
using NorleRo;
using NorleRo.Logging;

namespace DevUI.GUI_Elements {
  using static NorleRo.CleanUp.Disposables;

  /// <summary>
  /// A column's settings: a header name, a TextProvider that maps an int to cell text, alignment,
  /// width mode and optional tooltips; the click subject is internal, so only code in this assembly
  /// can raise clicks.
  /// </summary>
  public class DataGridColumnHandle : IHasName, IClickHandler {
    internal Subject<ClickEvent> clicked = new();
    public enum ColumnWidth { Absolute, Auto, Fill }

    public IObservable<ClickEvent> IsClicked => clicked;
    /// <summary>
    /// This is the same stream as IsClicked, so the IClickHandler extensions below receive this
    /// column's clicks.
    /// </summary>
    public IObservable<ClickEvent> RowClicked => IsClicked;
    public string Name { get; } = "";
    public CellAlignment TextAlignment { get; set; } = CellAlignment.Left;
    public Optional<PredicateGetter<int, string>> HasTooltip { get; } = new();
    /// <summary>
    /// The int is set only by SetWidth, for Absolute; Fill stores null, and Auto starts with null.
    /// </summary>
    public (ColumnWidth Type, int? Width) Width { get; set; } = (ColumnWidth.Auto, null);
    public TextProvider<int> ContentProvider { get; private set; } = new(ii => "");

    public DataGridColumnHandle(string name, TextProvider<int> contentProvider) {
      Name = name;
      ContentProvider = contentProvider;
    }
  }

  public static class DataGridColumnHandleExtensions {
    /// <summary>
    /// Any click not flagged as a right click passes, so a double left click also reaches a
    /// LeftClick subscriber.
    /// </summary>
    public static IDisposable LeftClick(this IClickHandler self, Action<ClickEvent> subscribe) => self.RowClicked.Where(ev => !ev.IsRightClick).Subscribe(subscribe);
    public static IDisposable RightClick(this IClickHandler self, Action<ClickEvent> subscribe) => self.RowClicked.Where(ev => ev.IsRightClick).Subscribe(subscribe);
    public static IDisposable DoubleClick(this IClickHandler self, Action<ClickEvent> subscribe) => DataGridColumnHandleExtensions.DoubleClick(self.RowClicked).Subscribe(subscribe);

    public static IObservable<ClickEvent> DoubleClick(this IObservable<ClickEvent> self) => self.Where(ev => ev.IsDoubleClick);
    public static IDisposable RightClick(this IObservable<ClickEvent> self, Action<ClickEvent> subscribe) => self.Where(ev => ev.IsRightClick).Subscribe(subscribe);

    public static IObservable<ClickEvent> DoubleClick(this DataGridColumnHandle self) => DataGridColumnHandleExtensions.DoubleClick(self.IsClicked);

    /// <summary>
    /// Each setter changes the handle and returns it, so new DataGridColumnHandle("A",
    /// p).SetWidth(80).AlignCenter() ends with Width (Absolute, 80) and TextAlignment Middle.
    /// </summary>
    public static DataGridColumnHandle AlignCenter(this DataGridColumnHandle self) => self.Align(CellAlignment.Middle);
    public static DataGridColumnHandle Align(this DataGridColumnHandle self, CellAlignment align) { self.TextAlignment = align; return self; }
    public static DataGridColumnHandle Fill(this DataGridColumnHandle self) { self.Width = (DataGridColumnHandle.ColumnWidth.Fill, default); return self; }
    public static DataGridColumnHandle SetWidth(this DataGridColumnHandle self, int width) { self.Width = (DataGridColumnHandle.ColumnWidth.Absolute, width); return self; }
    public static DataGridColumnHandle SetTooltips(this DataGridColumnHandle self, PredicateGetter<int, string> getter) { self.HasTooltip.Value = getter; return self; }
    /// <summary>
    /// The subscription comes back through out, so the caller can end it later without breaking the
    /// chain.
    /// </summary>
    public static DataGridColumnHandle AddClickHandler(this DataGridColumnHandle self, Action<ClickEvent> handler, out IDisposable dispose) {
      dispose = self.IsClicked.Subscribe(handler);
      return self;
    }
    /// <summary>
    /// Returns a new empty Selection when the bus channel holds no value; the cast throws if
    /// Channel does not implement IOptional&lt;Selection&gt;.
    /// </summary>
    public static Selection Selection(this DataGridBinding self) => ((IOptional<Selection>)self.SelectionBus.Channel).ValueOr(new Selection());
  }

  /// <summary>
  /// Properties are init-only, so a change needs a with-expression, e.g. new GridStyling() with {
  /// ShowHeader = false }.
  /// </summary>
  public record GridStyling() {
    public bool ShowHeader { get; init; } = true;
    public bool ShowRowHeader { get; init; } = false;
    public bool ShowGridlines { get; init; } = true;
    public bool AlternatingRowColors { get; init; } = true;
  }



  public class DataGridBinding : IDisposable, IClickHandler, ITableSelection, ILog, IMayHaveName {
    private readonly IGridView grid;
    private IGridBinding? binding;
    /// <summary>
    /// Holds the IDs from the last Push; Filter uses it when showSelection is false.
    /// </summary>
    private Selection pushed = new();
    internal ISubject<ClickEvent> isClicked = new Subject<ClickEvent>();
    public Changable<bool> Multiselect { get; } = new Changable<bool>(true);
    public string Name { get; set; } = nameof(DataGridBinding);
    public bool NonMutable { get; set; } = false;
    public bool LoggingEnabled { get; set; }

    private Bus<Selection> selectionBus = new(new Selection());
    /// <summary>
    /// Only InsertRow, DeleteRow and UpdateRow feed this subject, and nothing in this class applies
    /// the requests to the grid; ChangeRow subscribers must act on them.
    /// </summary>
    private Subject<(IHasID item, ChangeRequest request)> changes = new();
    public enum ChangeRequest { Update, Delete, Insert }
    
    public IObservable<(IHasID item, ChangeRequest request)> ChangeRow => changes;
    public IObservable<ClickEvent> IsClicked => isClicked;
    public IObservable<ClickEvent> RowClicked => IsClicked;

    ICanChange<bool> ITableSelection.Multiselect => Multiselect;

    public IBus<Selection> SelectionBus => selectionBus;

    public DataGridBinding(IGridView grid, DataGridDefinition definition) {
      // Binding in the constructor sets binding at once, but the methods below still check it for
      // null.
      this.grid = grid; Bind(definition);
    }
    /// <summary>
    /// Does nothing if no binding exists; the log message is passed as a function and is built only
    /// if Logged uses it.
    /// </summary>
    public void RefreshAll() {
      Action logics = () => binding?.Refresh();
      this.Logged(logics, () => $"Refresh Content");
    }
    public void Filter(Selection filter, bool showSelection = false) {
      // The grid shows only the IDs it is given: showSelection keeps the filter's rows, otherwise
      // the filter's rows are hidden from the rows last pushed.
      Action logics = () => binding?.Filter.FilterIDs(showSelection ? filter : pushed.Filter(filter));
      this.Logged(logics, () => $"Filter {filter.Count} Items");
    }
    public void Push(IEnumerable<IHasID> rows) {
      // pushed is set before the async push starts, so a Filter called straight after already sees
      // the new rows. rows may be enumerated by AsSelection, PushAsync and the Count in the
      // message, so a materialized collection keeps these consistent.
      Action logics = () => { pushed = rows.AsSelection(); binding?.PushAsync(rows); };
      this.Logged(logics, () => $"Push {rows.Count()} Items");
    }
    public void InsertRow(IHasID item) => changes.OnNext((item, ChangeRequest.Insert));
    public void DeleteRow(IHasID item) => changes.OnNext((item, ChangeRequest.Delete));
    public void UpdateRow(IHasID item) => changes.OnNext((item, ChangeRequest.Update));
    /// <summary>
    /// DoNothing lets the first Bind call Dispose with no null check.
    /// </summary>
    private IDisposable currentBinding = Disposables.DoNothing; // not thread-safe
    public void Bind(DataGridDefinition definition) {
      // The previous binding and its subscriptions are ended first, so an old grid binding stops
      // feeding isClicked and selectionBus.
      currentBinding.Dispose();
      // The lambdas capture the local, so each subscription acts on the binding it was made for
      // even after a later Bind replaces the field.
      var binding = this.binding = grid.BindGrid(definition, Name);
      var flag = new SyncFlag(Name);
      // Disposing the collection once ends everything together: the grid binding, the click
      // forwarding, both selection directions and the Multiselect hook. The Multiselect change is
      // marshalled with Invoke, and it only takes effect when the grid is a WinForms DataGridView.
      currentBinding = Disposables.Collect(
        binding,
        binding.ClickEvents.RowClicked.Subscribe(isClicked.OnNext),
        (from c in binding.ClickEvents.Columns select c.RowClicked.Subscribe(isClicked.OnNext)).Collect(),
        // The grid's selection and this binding's SelectionBus follow each other; the flag stops the echo.
        binding.Selected.Subscribe((sender, ids) => flag.Locked(() => selectionBus.Set(sender, ids))),
        selectionBus.Subscribe((sender, ids) => flag.Locked(() => binding.Selected.Set(sender, ids))),
        Multiselect.Subscribe(multi => { if (grid is System.Windows.Forms.DataGridView view) view.Invoke(() => view.MultiSelect = multi); })
      );
    }

    /// <summary>
    /// Ends only the current binding; isClicked and changes are not completed, so their subscribers
    /// get no OnCompleted.
    /// </summary>
    public void Dispose() => currentBinding.Dispose();
  }

}
