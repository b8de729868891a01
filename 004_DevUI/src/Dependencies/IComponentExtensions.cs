using DevUI.GUI_Elements;
using DevUI.Interfaces;
using System;
using System.Collections.Generic;
using NorleRo.Linq;
using NorleRo.Reactive;

namespace DevUI.Dependencies
{
    public static class IComponentExtensions
    {
        /// <summary>
        /// Calls a function upon disposal of the upper component and provides a specific subcomponent as parameter.
        /// </summary>
        public static void OnDisposal<TComponent, TTargetComponent>(this TComponent self, Action<TTargetComponent> invocation)
            where TComponent : IComponent, NorleRo.CleanUp.IScope
            where TTargetComponent : IComponent
        {
            // The target is looked up at registration time, so a subcomponent added later is not
            // passed to the callback.
            if (TryGetComponent<TTargetComponent>(self, out TTargetComponent? comp))
            {
                // The invocation is deferred until the Disposing signal fires, and then receives
                // the component found here.
                self.Disposing.WaitOne(() => invocation(comp!));
            }
        }

        /// <summary>
        /// Performs Invocation on the first Subcomponent of type <typeparamref name="TTarget"/>
        /// </summary>
        public static void InvokeComponent<TTarget>(this IComponent self, Action<TTarget> invocation)
        {
            // Nothing is invoked when no matching subcomponent exists.
            if (TryGetComponent(self, out TTarget? target))
            {
                invocation(target!);
            }
        }

        /// <summary>
        /// Returns the first Subcomponent of Type <typeparamref name="TTarget"/>, false if not available.
        /// </summary>
        public static bool TryGetComponent<TTarget>(this IComponent self, out TTarget? component)
        {
            // Searches direct subcomponents only, not nested ones.
            component = self.GetComponents<TTarget>().FirstOrDefault()!;
            // Also returns false when the matching element itself is null.
            return component is not null;
        }

        /// <summary>
        /// Enumerates all found Subcomponents of Type <typeparamref name="TTarget"/> and invokes the passed <paramref name="forEachInvocation"/>.
        /// </summary>
        public static void ForEachComponent<TTarget>(this IComponent self, Action<TTarget> forEachInvocation)
        {
            self.GetComponents<TTarget>().ForEach(forEachInvocation);
        }

        /// <summary>
        /// Finds all Types of specified <typeparamref name="TTarget"/>
        /// </summary>
        public static IEnumerable<TTarget> GetComponents<TTarget>(this IComponent self, bool recursivly = false)
        {
            // The recursive search also includes self if it matches, which the flat search does
            // not.
            if (recursivly)
            {
                return getNestedComponents<TTarget>(self);
            }

            // Only immediate subcomponents are checked in the non-recursive case.
            return self.SubComponents.SelectType<TTarget>();
        }

        // recursive
        private static List<TTarget> getNestedComponents<TTarget>(this IComponent self)
        {
            var targets = new List<TTarget>();
            if (self is TTarget target) targets.Add(target);
            // get subcomponents
            foreach (var component in self.SubComponents)
            {
                targets.AddRange(getNestedComponents<TTarget>(component));
            }

            return targets;
        }
    }
}
