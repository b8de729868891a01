/*
 * Shares one pool of entries among several list controls, so an entry picked in one participant
 * leaves the pool and the entry it replaces goes back. MultiListBinding owns the SourceList, and
 * each PopListParticipant keeps its own Selected entry and swaps it through Lock. Disposing the
 * handle returned by AddParticipant puts that participant's selection back at the front of the
 * pool.
 */
using System.Collections.Generic;
using DevUI.WinForms;
using DynamicData;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Linq;
using System;

namespace DevUI.GUI_ControlTypes
{
    public class MultiListBinding {
        public IObservableList<IEntry> List => source;
        public int Count => source.Count;

        private SourceList<IEntry> source = new();

        public MultiListBinding(List<IEntry> sourceList) { 
            source.AddRange(sourceList);
        }

        public MultiListBinding() : this(new List<IEntry>()) { }

        /// <summary>
        /// The new item is passed to onNewItem before the pool changes, and the removal and the
        /// return of previous happen in one Edit. For example, with pool [A, B], previous C and id
        /// of B, the pool becomes [A, C] and Selected becomes B.
        /// </summary>
        public void Lock(int id, IEntry previous, Action<IEntry> onNewItem) {
            var newItem = source.Items.Get(i => i.ID == id);
            onNewItem(newItem);

            source.Edit(_list => {
                _list.Remove(newItem);
                
                if (previous != null)
                    _list.Add(previous);
            });
        }

        public void Unlock(IEntry item) {  source.Add(item); }

        public IDisposable AddParticipant(IListBinding listBinding) {
            var participant = new PopListParticipant(this, listBinding);

            // Selected is read before the participant is disposed, and only a non-null selection
            // is inserted at index 0.
            return Disposables.Do(() => {
                var _selected = participant.Selected;
                participant.Dispose();

                if (_selected != null)
                    source.Insert(0, _selected);
            });
        }
    }


    partial class PopListParticipant : IDisposable {
        private readonly MultiListBinding master;
        public IEntry Selected { get; private set; }
        private IListBinding listBinding;
        protected DisposableComposite _cleanUp;


        public void Lock(int id) {
            master.Lock(id, Selected, (newItem) => Selected = newItem);
        }

        private void rebind(Action<IHasID> onSelected) {
            // The current selection is placed first, and the pool entries that other participants
            // can still pick follow it.
            var binding = new List<IEntry> { Selected };
            binding.AddRange(master.List.Items);

            listBinding.SetBinding(binding, onSelected);
        }

        public void Dispose() => _cleanUp.Dispose();
    }
}
