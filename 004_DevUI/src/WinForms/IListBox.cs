/*
 * List box that is filled with IEntry items, reports clicked entries and has a SelectionVisible
 * flag.
 */
using System;
using System.Collections.Generic;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.WinForms
{
    public interface IListBox : IControl
    {
        bool SelectionVisible { get; set; }
        void Set(IEnumerable<IEntry> items);
        IObservable<IEntry> Clicked {  get; }
    }
}
