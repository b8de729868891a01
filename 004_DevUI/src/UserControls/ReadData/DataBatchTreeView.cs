/*
 * Shows the pages of displayed data content as a tree and turns clicks into page requests,
 * published through Requests. DisplayContent stores the cache predicate and replaces the current
 * tracker with a subscription to the pivot text box. Each text value is batched by
 * PageTreeAlgorithm against that content into a page tree. The tree refreshes the id-to-page
 * lookup used for node text and clicks, picks the expansion rule, and is pushed to the bound view.
 */
using System.Drawing;
using Aga.Controls.Tree;
using DevUI.Bindings;
using DevUI.Classes;
using DevUI.Formating;
using DevUI.GUI_ControlTypes;
using DevUI.GUI_Elements;
using DevUI.WinForms;

using DallaDex.Data;
using LanmeDex.Data;

using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Threading;

namespace DevUI.UserControls.ReadData;

public class DataBatchTreeView : BaseView, IBatchTreeView {
	private readonly LockingLookup<Page> pagesLookup = new();

	protected Changeable<IPage> request = new(null);
	private UniqueDisposable currentTracker = new();
	private delegate IDisposable trackerUpdate(IDataContent info);
	private trackerUpdate updateTracker = _ => Disposables.DoNothing;
	private BatchPivotSuggestion pivots;
	public bool DisplayContextMenu { get; set; }
	public bool BufferedRequests { get; set; }
	public ICanChange<IPage> Requests => request;


	protected bool IsSelected(IPage page)=> request.Value.Contains(page);
	protected CacheHitPredicate<IPage> IsCached { get; set; } = _ => false;
	public bool SuggestPivot { get; init; }

	/// <summary>
	/// The batch text builds the page tree of the displayed content; each new tree fills the page
	/// lookup, sets which nodes start expanded and is pushed to the tree view.
	/// </summary>
	public DataBatchTreeView(IBatchTreePanel panel) {
		Fonts = new();
		pivots = new();
		// Only builds the tracker factory; no text subscription exists until DisplayContent calls
		// it with content.
		updateTracker = trackPivotInput(panel.BatchInput, out var pageContent);
		createTreeBinding(panel.BatchTree, out var push).DisposeWith(this);
		_refreshTree = panel.BatchTree.RefreshTree;
		pageContent.Subscribe(tree => {
			pagesLookup.UpdateSource(tree.Select(node => (node.ID, node.Value)));
			// Must run before push, since the expand step inside push reads the expandedPredicate
			// chosen here.
			setExpandCollapse(tree);
			push(tree);
		}, false).DisposeWith(this);
		currentTracker.DisposeWith(this);
	}

	private trackerUpdate trackPivotInput(ITextBox batchInput, out ICanChange<Tree<Page>> pageContent) {
		PageTreeAlgorithm algorithm = new();
		Changeable<Tree<Page>> _Tree = new(new Tree<Page>());
		pageContent = _Tree;

		return info => {
			Action<string> pushBatch = pivot => {
				var batch = algorithm.BatchNodes(info, pivot);
				_Tree.Value = batch.AsTree();
			};

			var throttledPush = Timers.ThrottledCall(TimeSpan.FromMilliseconds(150), pushBatch);

			if (SuggestPivot) {
				// Runs on every DisplayContent call, overwriting the typed pivot with a suggestion
				// computed from the new content.
				batchInput.SetCaption_NoEvent(pivots.SuggestPivot((string)batchInput.Caption, info));
			}
			return batchInput.Subscribe(pushBatch);
		};
	}

	protected virtual FormatedString formatText(Page page) {
		FormatedString info = new(page.ToString(), Fonts.DefaultFont);
		// Selected styling wins over cached styling when a page is both.
		if (IsSelected(page)) { info = new((string)info, Fonts.SelectedFont); }
		else if (IsCached(page)) { info = new((string)info, Fonts.CachedFont); }
		return info;
	}

	private record fonts {
		public FontFormat DefaultFont { get; } = FontCreator.Create(FontFamilies.Arial, 8);
		public FontFormat SelectedFont { get; }
		public FontFormat CachedFont { get; }
		public fonts () {
			CachedFont = FontCreator.Create(FontFamilies.Arial, FontStyle.Bold, 8);
			SelectedFont = CachedFont.Colored(Color.DarkGreen);
		}
	}

	/// <summary>
	/// Nodes whose ID is missing from the lookup show an empty caption.
	/// </summary>
	private TextProvider<IHasID> getPageText() => 
		id => pagesLookup.TryGet(id.ID, out var info) ? formatText(info) : "";


	private fonts Fonts;
	private Predicate<NodeStruct<Page>> expandedPredicate;
	private Predicate<NodeStruct<Page>> lowest = node => node.Value.PageNumber == 0;

	/// <summary>
	/// Example: with a maximum PageNumber of 40, a node at PageNumber 30 with AmountPages 10 gives
	/// 40 &gt;= 40 and is expanded.
	/// </summary>
	private Predicate<NodeStruct<Page>> highest(int number) => node => node.Value.PageNumber + node.Value.AmountPages >= number;

	private void setExpandCollapse(Tree<Page> tree) {
		// Any negative node index switches expansion to nodes reaching the highest page start;
		// otherwise nodes starting at page 0 expand.
		var hasNegativeNumbers = tree.Any(node => node.Index < 0);
		if (hasNegativeNumbers) {
			var maxNumber = tree.Max(n => n.Value.PageNumber);
			expandedPredicate = highest(maxNumber);
		} else
			expandedPredicate = lowest;
	}

	private IDisposable createTreeBinding(ITreeView tree, out Action<Tree<Page>> push) {
		TreeViewDefinition readTreeDefinition = new();
		var pageHandle = readTreeDefinition.AddColumn("Pages", getPageText());

		var binding = tree.Bind(readTreeDefinition);

		Action<Tree<Page>>  expandCollapse = a => {
			// Collapses every node first, then un-collapses those matching the expansion rule plus
			// those containing the currently requested page.
			readTreeDefinition.CollapsedSelection.Add(a.AsSelection());
			var expanded = a.WherePredicate(expandedPredicate).AsSelection();
			var requested = a.Where(node => node.Value.Contains(request.Value)).AsSelection();
			expanded.Add(requested); readTreeDefinition.CollapsedSelection.Remove(expanded);

		};

		// Pushes the tree to the binding, waits 100 ms, then applies the collapse state to the new
		// nodes.
		push = g => {
			binding.Push(new Tree(g));
			Timers.Wait(100);
			expandCollapse(g);
		};

		Action<Page, Point> rightClickHandler = (value, point) => {
			GUI_ControlTypes.ContextMenu menu = new($"{value}");
			menu.Add("Read Data", () => request.Set(value));
			menu.Show(point);
		};


		// The menu opens only when DisplayContextMenu is set and the node ID resolves to a page.
		var rightClick = pageHandle.RightClicked((id, point) => { 
			if (DisplayContextMenu && pagesLookup.TryGet(id, out Page value)) rightClickHandler(value, point);
		});

		var leftClick = pageHandle.LeftClicked((id, point) => {
			if (pagesLookup.TryGet(id, out Page value)) 
				leftClickHandler(value, readTreeDefinition.CollapsedSelection, ()=> rightClickHandler(value, point));
		});

		return Disposables.Collect(rightClick, leftClick);
	}

	protected virtual void leftClickHandler(Page page, SelectionEditor collapsedSet, Action showContextMenu) {
		// Uncached pages are never requested here; overrides receive the collapse set and a
		// callback that reopens the context menu at the click point.
		if (!IsCached(page)) return;
		request.Set(page);
	}

	public void Refresh() => _refreshTree();
	private Action _refreshTree = () => { };




	public virtual void RequestFailed(IPage errorRequest) { }

	public virtual void DisplayContent(IDataContent content, CacheHitPredicate<IPage>? isCached = null) {
		// A null predicate treats every page as uncached, so default left clicks request nothing.
		IsCached = isCached ?? (_ => false);
		// Each call rebuilds the text subscription against the new content, replacing the previous
		// tracker.
		currentTracker.Value = updateTracker(content);
	}
}
