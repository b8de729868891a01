/*
 * Named, described container of IDisplayable items that is itself an IDisplayable and always
 * reports itself as nested with no unit. The copy constructor rebuilds the item tree, copying each
 * item by its runtime type. ToString puts each item's text on its own line.
 */
using System.Collections.Generic;
using System.Text;
using NorleRo.Attributes;

namespace NorleRo.Types
{
    public class DisplayableContainer : IDisplayable, IEnumerable<IDisplayable>
    {
        protected string name;
        protected string description;
        protected string value;


        public string Name => name;
        public string Description => description;
        public string Value { get => value; set => this.value = value; }
        public bool isNested => true;


        public int Count => Items.Count;
        public List<IDisplayable> Items = new List<IDisplayable>();

        public string Unit => "";
        public void Add(IDisplayable item) => Items.Add(item);
        public bool Visible { get; set; } = true;

        public DisplayableContainer() { }
        /// <summary>
        /// Each type test runs separately, so an item that passes more than one test is added once
        /// per match, and an item passing none is left out. Visible is not copied and starts as
        /// true.
        /// </summary>
        public DisplayableContainer(DisplayableContainer other)
        {
            this.name = other.Name;
            this.description = other.Description;
            this.value = other.Value;

            foreach (var item in other.Items)
            {
                if (item is DisplayableContainer container)
                    Items.Add(new DisplayableContainer(container));
                if (item is DisplayableInstance instance)
                    Items.Add(new DisplayableInstance(instance));
                if (item is DisplayableObject displayObject)
                    Items.Add(new DisplayableObject(displayObject));
            }
        }
        public DisplayableContainer(string Name, string description)
        {
            this.name = Name;
            this.description = description;
        }
        public DisplayableContainer(string Name) : this(Name, "") { }

        /// <summary>
        /// An index at or past Count returns null; a negative index still reaches the List and
        /// throws.
        /// </summary>
        public IDisplayable this[int index] => index < Count ? Items[index] : null;

        public override string ToString()
        {
            var builder = new StringBuilder();
            foreach (var item in Items)
                builder.AppendLine(item.ToString());
            return builder.ToString();
        }

        public IEnumerator<IDisplayable> GetEnumerator() => Items.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
