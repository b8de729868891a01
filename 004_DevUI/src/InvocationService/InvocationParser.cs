/*
 * Filters a component's whole tree, root included, by two runtime-type checks for invocation
 * providers and device displays, stores the result in Invocables, and maps each match to an
 * optional invocation context.
 */
using System.Collections.Generic;
using System.Linq;
using NorleRo.Helpers;
using NorleRo.Reflexion;
using NorleRo.Generics;
using NorleRo.Linq;

namespace DevUI.InvocationService {
    using ComponentMarkers;

    public class InvocationParser {
        /// <summary>
        /// Both checks use GetType, so they look at each component's runtime type rather than its
        /// declared one.
        /// </summary>
        private System.Predicate<IComponent> hasInvocations = (comp) => comp.GetType().Is<IInvocationProvider>();
        private System.Predicate<IComponent> isDisplayInvocation = (comp) => comp.GetType().Is<IDeviceDisplay>();
        protected IEnumerable<IComponent> Invocables { get; }

        public InvocationParser(IComponent component) {
            Invocables = component
                .GetAllComponents()
                .WherePredicate(NorleRo.PredicateExtensions.CombinePredicates(new[] { hasInvocations, isDisplayInvocation }));

            DisplayInvocationContext displayContext = null;
            var invContexts = Invocables.Select((comp) =>
            {
                switch(comp)
                {
                    // The provider case is tested first, so a component that is also a display
                    // takes the provider's context.
                    case IInvocationProvider invProv:
                        return new Optional<IInvocationContext>(invProv.InvocationContext);

                    case IDeviceDisplay:
                        return displayContext.Invoke(comp);

                    default:
                        return new Optional<IInvocationContext>();
                }
            });
        }
    }
}
