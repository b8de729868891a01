/*
 * Filters a tree query by testing leaf content and returning the matching leaves together with all
 * their ancestors as a Tree. TreeKeyFilter builds the content predicate from a key and hands it to
 * an inner TreeFilter.
 */
namespace NorleRo.Structures
{
    public class TreeKeyFilter<TContent, TKey>
    {
        private TreeFilter<TContent> filter;

        /// <summary>
        /// The default predicate accepts everything, so Filter(key) without a supplied predicate
        /// keeps every leaf.
        /// </summary>
        private Func<TKey,Func<TContent, bool>> _predicate = (TKey key) => (TContent content) => true;

        private TreeKeyFilter(TreeQuery<TContent> query)
        {
            filter = new TreeFilter<TContent>(query);
        }

        public TreeKeyFilter(TreeQuery<TContent> query, Func<TKey, Func<TContent,bool>> predicate) : this(query)
        {
            _predicate = predicate;
        }

        /// <summary>
        /// This uses the predicate passed in and ignores the stored one.
        /// </summary>
        public Tree<TContent> Filter(TKey key, Func<TKey, Func<TContent,bool>> predicate) => filter.Filter(predicate(key));

        public Tree<TContent> Filter(TKey key) => filter.Filter(_predicate(key));
    }

    public class TreeFilter<TContent>
    {

        private TreeQuery<TContent> query;

        private Func<TContent,bool> _predicate = (TContent content) => true;

        public TreeFilter(TreeQuery<TContent> query)
        {
            this.query = query;
        }

        public TreeFilter(TreeQuery<TContent> query, Func<TContent, bool> predicate) : this(query)
        {
            _predicate = predicate;
        }

        public Tree<TContent> Filter() => Filter(_predicate);

        public Tree<TContent> Filter(Func<TContent,bool> predicate)
        {

            // Only leaves are tested; a parent is kept only as an ancestor of a matching leaf,
            // whatever the predicate says about its own content.
            var subsetofleaves = query.Items
                .Where(item => query.IsLeaf(item.ID) && predicate(item.Value));

            // AddMissingParentsToSelection returns a list, so the resulting tree is already
            // materialized.
            return query.AddMissingParentsToSelection(subsetofleaves).AsTree<TContent>();
        }
    }
}
