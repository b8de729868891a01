/*
 * Turns text typed into a search box into a parameter selection and pushes it to every registered
 * filter. Typing is throttled to 150 ms and then handled by _search: an empty input resets the
 * shared selection to All, and any other input becomes the ParameterNameSearch result. Each filter
 * passed to SetFilters subscribes its FilterParameter to that shared Changeable. All subscriptions
 * are disposed with the view, and aborting the search blanks the box's caption.
 */
using DevUI.Bindings.TreeBindings;
using DevUI.Interfaces;
using DevUI.UserControls.Parameters;
using DevUI.WinForms;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using static NorleRo.Threading.Timers;

namespace DevUI.UserControls
{
	class ParameterFilterHelper:BaseView
	{
		public ParameterFilterHelper(ITextBox Search) 
		{
			// An empty search means show everything, not nothing.
			void clearFilter() => _filter.Set(ParameterLookup.Selections.All);
			searchFilter(Search, _filter.Set, clearFilter).DisposeWith(this);
		}
        public ParameterFilterHelper(ITextBox Search, params IParameterFilter[] filters) : this(Search) => SetFilters(filters);

		public void SetFilters(params IParameterFilter[] filters)
		{
            // Calling SetFilters again adds more subscribers; earlier filters stay subscribed
            // until the view is disposed.
            void TrackFilter(IParameterFilter filter) => _filter.Subscribe(filter.FilterParameter).DisposeWith(this);
            filters.ForEach(TrackFilter);
        }
        IDisposable searchFilter(ITextBox search, Action<Selection> applyFilter, Action clearFilter)
        {

            var _searchAlgo = new ParameterNameSearch();

            Selection  searchFunc(string input) => _searchAlgo.Search(input).AsSelection();

            void _search(string input)
            {
                if (input == "") clearFilter();
                else
                {
                    applyFilter(searchFunc(input));
                }
           }

            const int typingSpeed = 150;
            var throttled = ThrottledCall<string>(TimeSpan.FromMilliseconds(typingSpeed), _search);
            return Disposables.Collect(search.Subscribe(throttled), search.SubscribeAbort(() => search.SetCaption("")));
        }
        /// <summary>
        /// Holds the one selection shared by all filters; it starts as Empty.
        /// </summary>
        Changeable<Selection> _filter = new(Selection.Empty);

    }
}
