/*
 * Subscribes a bool callback to a check box's CheckedChanged stream and returns the subscription
 * so the caller can stop listening.
 */
using System;
using NorleRo.CleanUp;
using NorleRo.Reactive;
using NorleRo.Classes;

namespace DevUI.WinForms
{
    public static class ControlReadabilityExtensions
    {
        public static IDisposable Subscribe(this ICheckBox self, System.Action<bool> onCheckedChanged)
        {
            return self.CheckedChanged.Subscribe(val => onCheckedChanged(val));
        }
    }
}
