/*
 * Combo box whose items come from an observable of item lists, with display text from a
 * TextProvider and the selection held on an IBus; items must implement IHasID.
 */
using System;
using System.Collections.Generic;
using DevUI.GUI_Elements;
using NorleRo.Attributes;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DevUI.WinForms
{
    public interface IBusComboBox : IComboBox
    {
        /// <summary>
        /// Returns an IDisposable for the binding it sets up.
        /// </summary>
        public IDisposable Bind<TValue>(IObservable<IEnumerable<TValue>> source, TextProvider<TValue> displayText, IBus<TValue> selection) where TValue : IHasID;

        /// <summary>
        /// Optional predicate getter over entry text; null leaves it unset.
        /// </summary>
        public PredicateGetter<string>? DefaultFirstEntry { set; get; }
    }

}
