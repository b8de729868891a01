/*
 * Extension methods that wrap values, files and objects with IDs into IEntry items pairing an ID,
 * a display name and a value, and that convert between typed and untyped entry lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DallaDex.FileIO;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;

namespace DevUI.Bindings {
    public static class BindingExtensions {

        public static IEntry<TType> AsBinding<TType>(this TType self, Func<TType, string> stringProvider = null) where TType : IHasID
            => new Entry<TType>(self.ID, stringProvider(self), self);

        /// <summary>
        /// Uses the value's own ToString output as the entry's display name.
        /// </summary>
        public static IEntry<TType> AsBinding<TType>(this TType self) where TType : IHasID
            => self.AsBinding(type => type.ToString());

        /// <summary>
        /// Each file becomes an entry whose ID and name come from the file and whose value is the
        /// file's content.
        /// </summary>
        public static IObservableList<IEntry<TType>> FileToBinding<TType>(this IObservableList<IFile<TType>> self)
            => self.Convert(file => (IEntry<TType>)new Entry<TType>(file.ID, file.Name, file.FileContent));

        public static IEntry<TValue> AsEntry<TValue>(this IFile<TValue> file)
            => new Entry<TValue>(file.ID, file.Name, file.FileContent);

        public static IEnumerable<IEntry<TType>> AsEntry<TType>(this IEnumerable<IFile<TType>> self)
            => self.Select(f => f.AsEntry());

        public static IEntry<TID> AsEntry<TID>(this TID self, string name)
            where TID : IHasID
            => new Entry<TID>(self.ID, name, self);

        /// <summary>
        /// The ID comes from self while the value is passed separately, so the entry's ID and value
        /// need not describe the same object.
        /// </summary>
        public static IEntry<TValue> AsEntry<TID, TValue>(this TID self, string name, TValue value)
            where TID : IHasID
            => new Entry<TValue>(self.ID, name, value);

        public static List<IEntry> CastToAnonymous<TSource>(this List<IEntry<TSource>> self)
            => self.Select(b => b as IEntry).ToList();

        /// <summary>
        /// ToList builds a new list, so changing the result leaves self untouched.
        /// </summary>
        public static List<IEntry<TSource>> CastToValues<TSource>(this List<IEntry> self)
            => self.SelectInterface<IEntry<TSource>>().ToList();

    }
}
