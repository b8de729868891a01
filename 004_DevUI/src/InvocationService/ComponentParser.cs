/*
 * Flattens a component tree in pre-order: root, then each subtree in SubComponents order, so root
 * with children A (holding B) and C gives root, A, B, C.
 */
using DevUI.ComponentMarkers;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Linq;

namespace DevUI.InvocationService {
    public class ComponentTreeParser {
        public List<IComponent> FindAllComponents(IComponent component) {
            var all = new List<IComponent> { component };
            if (component.SubComponents.Any()) {
                foreach (var subComponent in component.SubComponents) {
                    all.AddRange(FindAllComponents(subComponent));
                }
            }
            return all;
        }
    }
    public static class ComponentExtensions {
        /// <summary>
        /// The parser holds no fields, so one static instance serves every call.
        /// </summary>
        private static ComponentTreeParser parser = new ComponentTreeParser();
        public static List<IComponent> GetAllComponents(this IComponent self) => parser.FindAllComponents(self);
    }
}
