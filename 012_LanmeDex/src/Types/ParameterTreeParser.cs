/*
 * Builds a ParameterTree from the static tree definitions of each device subsystem. Parse walks
 * the subsystem classes and adds one node per subsystem. For each category it adds virtual
 * ancestor nodes and the category itself through manageVirtualCategories, then adds the parameter
 * nodes under that category. One index counter and one category dictionary are shared across all
 * subsystems, so every node gets a unique creation index and each category ID is added only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MoreLinq;
using NorleRo.Classes;
using NorleRo.Attributes;
using NorleRo.Parsers;
using NorleRo.Structures;
using NorleRo.Generics;
using NorleRo.Extensions;
using NorleRo.Reflexion;
using NorleRo.Types;

using LanmeDex.Parameters;
using LanmeDex.Parameters.Parsers;

namespace LanmeDex.Types
{
    internal sealed class ParameterTreeParser
    {
        #region private

        private int subsystemID(DeviceSubsystem subsystem)
        {
            return (int)subsystem;
        }

        public ParameterTree Parse()
        {
            List<NorleRo.Structures.NullableNode<Parameter>> tree = new List<NorleRo.Structures.NullableNode<Parameter>>();
            Dictionary<int, CategoryAttribute> categories = new Dictionary<int, CategoryAttribute>();

            int index = 1;
            var parameters = new ParameterSubsytemParser().ParseWithSubsystem();

            foreach ((Type treeProviderClass, DeviceSubsystem subsystem) in parameters)
            {
                ParameterTreeDefinition treeDefinition = default!;
                if (treeProviderClass.TryGetStaticPropertyValue(out treeDefinition))
                {
                    string subsystemName = (treeDefinition.Name != "") ? treeDefinition.Name : $"{subsystem}";
                    // Subsystem node IDs are offset by 0xAA0000; for example, subsystem value 3
                    // gives 0xAA0003.
                    int subsystemID = 0xAA0000 + (int)subsystem;

                    tree.Add(asNode(subsystemID, subsystemName, 0, index++));
                    treeDefinition.Elements.ForEach(cat =>
                    {
                        (CategoryAttribute category, IEnumerable<Parameter> definitions) = cat;

                        // Parameters with an invalid category attach directly to the subsystem
                        // node; otherwise they go under the category node, which is created the
                        // first time it is seen.
                        int parentID = category.IsValid ? this.manageVirtualCategories(ref tree, ref categories, ref index, category, subsystemID)
                                                        : subsystemID;

                        definitions.Select(def => asNode(def, parentID, index++)).ForEach(tree.Add);
                    });
                }
            }

            // Indexes are unique and handed out in creation order, so sorting by Index fixes that
            // order for ParameterTree.
            tree.Sort(comparison: (node1, node2) => node1.Index.CompareTo(node2.Index));
            return new ParameterTree(tree);
        }


        /// <summary>
        /// index is passed by ref so that every node created here advances the caller's shared
        /// counter.
        /// </summary>
        private int manageVirtualCategories(ref List<NorleRo.Structures.NullableNode<Parameter>> tree,
                                             ref Dictionary<int, CategoryAttribute> categories, ref int index,
                                             CategoryAttribute catAttr,
                                             int subsystemID)
        {
            int parentID = subsystemID;

            // TryAdd is false when this category ID was seen earlier, including under another
            // subsystem; its node is then not added again, but its ID is still returned.
            bool isNewCategory = categories.TryAdd(catAttr.ID, catAttr);
            for (int lvl = 1; lvl <= catAttr.ParentCategories.Count; ++lvl)
            {
                // Each level takes a longer prefix of the parent path: for parents [A, B] it
                // builds categories for [A] and then [A, B], each a child of the one before, with
                // the first placed under the subsystem.
                var virtCat = new CategoryAttribute(catAttr.ParentCategories.Take(lvl).ToArray());
                if (!categories.ContainsKey(virtCat.ID))
                {
                    categories.TryAdd(virtCat.ID, virtCat);
                    // Every virtual node is given the previous level as its parent.
                    tree.Add(this.asNode(virtCat.ID, virtCat.Name, parentID, index++));
                }
                parentID = virtCat.ID;
            }

            // After the loop, the direct parent is the category built from the full parent path;
            // with no parents it stays the subsystem node.
            if (catAttr.ParentCategories.Count() > 0) parentID = new CategoryAttribute(catAttr.ParentCategories.ToArray()).ID;
            if (isNewCategory) tree.Add(asNode(catAttr.ID, catAttr.Name, parentID, index++));
            return catAttr.ID;
        }


        private NorleRo.Structures.NullableNode<Parameter> asNode(Parameter parameter, int parent, int index)
            => NorleRo.Structures.NodeStructExtensions.AsNode(parameter, parent, index).AsNullableNode(parameter);

        private NorleRo.Structures.NullableNode<Parameter> asNode(int id, string name, int parent, int index)
            => new NorleRo.Structures.NodeStruct(id, name, parent) { Index = index }.AsNullableNode<Parameter>();

        #endregion


        #region test

        public Failable TestClass() => Failable.Try(()
                                   => Parse()
        );

        #endregion
    }
}
