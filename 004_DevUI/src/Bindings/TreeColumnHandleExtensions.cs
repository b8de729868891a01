/*
 * Adapts a column's IsClicked stream into click observables and callback subscriptions, split by
 * mouse button.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using DevUI.GUI_Elements;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.Bindings
{
    public static class TreeColumnHandleExtensions
    {
        /// <summary>
        /// Keeps only the emitted items that are ClickEvent instances.
        /// </summary>
        public static IObservable<ClickEvent> AsClickEvent(this TreeColumnHandle self) => self.IsClicked.SelectWhereType<ClickEvent>();

        public static IObservable<IHasID> RightClicked(this TreeColumnHandle self) => self.IsClicked.Where(r => r is ClickEvent e && e.IsRightClick);
        /// <summary>
        /// A left click is any ClickEvent that is not a right click. The callback gets the clicked
        /// ID and its location, and disposing the result stops the callbacks.
        /// </summary>
        public static IDisposable LeftClicked(this TreeColumnHandle self, Action<IHasID, System.Drawing.Point> onClick) => self.IsClicked.Where(r => r is ClickEvent e && !e.IsRightClick)
            .Subscribe(r => {
                onClick(r, (r as ClickEvent).Location);
            });
        public static IDisposable RightClicked(this TreeColumnHandle self, Action<IHasID, System.Drawing.Point> onClick) => self.RightClicked()
            .Subscribe(r => {
                onClick(r, (r as ClickEvent).Location);
            });
        /// <summary>
        /// Same as the overload above, but drops the click location.
        /// </summary>
        public static IDisposable RightClicked(this TreeColumnHandle self, Action<IHasID> onClick) => self.RightClicked((id, p) => onClick(id));
        
    }
}
