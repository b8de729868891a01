/*
 * Holds a tree of parameter nodes, plus a selection of parameter IDs built from definitions or
 * parameters.
 */
using NorleRo.Generics;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Formatters;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace LanmeDex.Parameters
{
    public class ParameterNode : Named, IOptional<Parameter>
    {
        /// <summary>
        /// HasValue depends on the Value declared below, which hides the inherited one with new.
        /// </summary>
        public bool HasValue => Value != null;
        new public Parameter Value { get; set; }
        public int Order { get; set; }
        public List<ParameterNode> Childs = new List<ParameterNode>();
    }

    public class ParameterSelection : Selection
    {
        public static Selection From(params Parameter[] definitions)
        {
            // The collection initializer calls Add(IEnumerable<Parameter>), which stores each
            // parameter's definition ID.
            return new ParameterSelection { definitions.ToArray() };
        }
        public ParameterSelection() : base() { }
        public ParameterSelection(Selection sel) : base(sel) { }
        public void Add(ParameterDefinition definition) => base.Add(definition.ID);
        public void Add(IEnumerable<ParameterDefinition> many) => many.ForEach(Add);
        public void Add(IEnumerable<Parameter> many) => Add(many.Select(p => p.Definition));

        /// <summary>
        /// Applies this selection to every known parameter and keeps their names.
        /// </summary>
        List<string> parameterNames => ParameterLookup.All.ApplySelection(this).SelectNames().ToList();
    }
}
