/*
 * Defines a tree column that gets each row's text from a content provider backed by a cache keyed
 * by row ID. Write puts a result straight into the cache and asks for the row to update.
 * Invalidate drops the cached text only when the update comes from somewhere else, so the provider
 * computes it again. The generic TreeColumnBase has no members.
 */
using DevUI.Formating;
using DevUI.GUI_Elements;
using System.Collections.Concurrent;
using System.Reactive.Subjects;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.Bindings
{
    public class TreeColumnBase<T>
    {
    }

    #region TreeColumnHandle -> history but essentially the same as TreeColumnNew

    public class TreeColumnHandle : TreeColumnNew
    {
        public override string Name => ColumnName.Value;
        public Changeable<string> ColumnName { get; } = new("");

        public Subject<IHasID> IsClicked { get; set; } = new();

        public TreePanelDisplay DisplayPanel { get; set; }


        public TextProvider<IHasID> contentProvider { get; private set; } = new(_ => "");
        public void SetContentProvider(TextProvider<IHasID> cp)
        {
            // The wrapped provider asks the cache for the row's ID and passes cp as the way to
            // produce the text; any exception gives an empty string.
            contentProvider = new TextProvider<IHasID>(id =>
            {
                try
                {
                    return _cache.Return(id.ID, () => cp(id));
                }
                catch (Exception)
                {
                    return "";
                }
            });
        }

        public void Write(IHasID id, FormatedString value)
        {
            _cache.AddOrUpdate(id.ID, value); // hier sind ERGEBNISSE, die eigentlich am pannel ausgegeben werden

            // The flag stays raised during requestupdate, so an Invalidate reached from that
            // update keeps the value just written.
            myUpdate = true;
            requestupdate(id);
            myUpdate = false; // weil es nicht von außen kommt
        }
        private IDictionary<int, FormatedString> _cache = new ConcurrentDictionary<int, FormatedString>();
        bool myUpdate = false;
        public void ClearCache()
        {
            _cache = new ConcurrentDictionary<int, FormatedString>();
        }
        /// <summary>
        /// purges the column cache entry unless the update was triggered by <see cref="Write"/>
        /// </summary>
        public void Invalidate(IHasID id)
        {
            if (!myUpdate)
                _ = _cache.Remove(id.ID);
        }
    }

    #endregion TreeColumnHandle -> history but essentially the same as TreeColumnNew
}
