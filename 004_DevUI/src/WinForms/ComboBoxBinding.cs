using System.Windows.Forms;
using DevUI.GUI_Elements;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Logging;
using DevUI.Bindings;

namespace DevUI.WinForms
{
    /// <summary>
    /// Combo box showing the items of a list stream by their display text; the item the user picks
    /// is set on the selection bus, and the bus's item is picked in the box. Items are matched by ID,
    /// so the selection survives a new list.
    /// </summary>
    public class ComboBoxBinding : ControlBehaviourBase, IBusComboBox
    {
        private readonly ComboBox comboBox;

        /// <summary>
        /// When set and it returns true, the item with the returned display text is picked first
        /// instead of the first item.
        /// </summary>
        public PredicateGetter<string>? DefaultFirstEntry { set; get; }

        public ComboBoxBinding(ComboBox comboBox) : base(comboBox)
        {
            this.comboBox = comboBox;
        }

        public IDisposable Bind<TValue>(IObservable<IEnumerable<TValue>> source, TextProvider<TValue> displayText, IBus<TValue> selection) where TValue : IHasID
        {
            List<TValue> items = new();
            bool updating = false;

            void show(int index)
            {
                updating = true;
                comboBox.SelectedIndex = index;
                updating = false;
            }

            int indexOf(TValue value) => value is null ? -1 : items.FindIndex(i => i.ID == value.ID);

            int firstIndex(List<string> texts)
            {
                if (DefaultFirstEntry is not null && DefaultFirstEntry() is (true, var text) && texts.IndexOf(text) is var index and >= 0)
                    return index;
                return 0;
            }

            void fill(IEnumerable<TValue> values)
            {
                var list = values.ToList();
                var texts = list.Select(i => (string)displayText(i)).ToList();
                Invoke(() =>
                {
                    items = list;
                    updating = true;
                    comboBox.Items.Clear();
                    comboBox.Items.AddRange(texts.Cast<object>().ToArray());
                    updating = false;

                    var index = indexOf(selection.Value);
                    if (index < 0 && items.Count > 0)
                    {
                        index = firstIndex(texts);
                        selection.Set(this, items[index]);
                    }
                    show(index);
                });
            }

            EventHandler picked = (ss, ee) =>
            {
                var index = comboBox.SelectedIndex;
                if (!updating && index >= 0 && index < items.Count)
                    selection.Set(this, items[index]);
            };
            comboBox.SelectedIndexChanged += picked;

            return Disposables.Collect(
                source.Subscribe(fill),
                selection.Subscribe(this, value => Invoke(() => show(indexOf(value)))),
                Disposables.Do(() => comboBox.SelectedIndexChanged -= picked));
        }

        /// <summary>
        /// A channel carries one value at a time: the box shows the current value as its item.
        /// </summary>
        public IDisposable BindCombobox<TValue>(IChannel<TValue> source, TextProvider<TValue> displayText) where TValue : IHasID
        {
            void show(TValue value) => Invoke(() =>
            {
                comboBox.Items.Clear();
                comboBox.Items.Add((string)displayText(value));
                comboBox.SelectedIndex = 0;
            });

            return source.Sign(new LogSigniature(this, nameof(BindCombobox))).Subscribe(show);
        }

        private readonly UniqueDisposable listBinding = new();
        private IBindingProvider? listSource;

        /// <summary>
        /// Shows the provider's entries by name and follows its selection; the entry the user picks
        /// is selected on the provider. The list is read again whenever the provider changes.
        /// </summary>
        public IDisposable SetBinding(IBindingProvider source)
        {
            List<IEntry> items = new();
            bool updating = false;

            void show() => Invoke(() =>
            {
                updating = true;
                items = source.Binding.ToList();
                comboBox.Items.Clear();
                comboBox.Items.AddRange(items.Select(i => (object)i.Name).ToArray());
                comboBox.SelectedIndex = items.FindIndex(i => i.ID == source.Selected.Value?.ID);
                updating = false;
            });

            EventHandler picked = (ss, ee) =>
            {
                var index = comboBox.SelectedIndex;
                if (!updating && index >= 0 && index < items.Count)
                    source.Select(items[index]);
            };
            comboBox.SelectedIndexChanged += picked;
            show();

            return Disposables.Collect(
                source.Changed.Subscribe(show),
                source.Selected.Changed.Subscribe(show),
                Disposables.Do(() => comboBox.SelectedIndexChanged -= picked));
        }

        /// <summary>
        /// Fixed entries: the callback gets each entry the user picks. A later call replaces the
        /// entries.
        /// </summary>
        public void SetBinding(IEnumerable<IEntry> content, Action<IEntry> onSelected)
        {
            var source = new BindingProviderSource();
            source.UpdateSource(content.ToList());
            listSource = source;
            listBinding.Value = Disposables.Collect(
                SetBinding(source),
                source.Selected.Changed.Subscribe(() => onSelected(source.Selected.Value)));
        }

        /// <summary>
        /// Selects the entry among the fixed entries; an entry that is not among them is ignored.
        /// </summary>
        public void Select(IEntry entry) => listSource?.Select(entry);
    }
}
