/*
 * Builds a display tree of parameters. Create makes one node per category, with a child for each
 * subcategory plus a trailing "No Category" node. Insert hangs parameter nodes under these through
 * a string lookup, and Compile sorts every level by Order. Create must run before Insert, and
 * Compile after all inserts.
 */
using static LanmeDex.Models.PriroroModels.PriroroDtos;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.Interfaces;

namespace LanmeDex.Models.PriroroModels;

internal class ParameterTreeCompiler
{
    private const string EMPTY_KEY = "empty";
    private ParameterNode Root { get; set; }

    /// <summary>
    /// Keys join the category id and subcategory name without a separator, so id "4" and "Limits"
    /// give "4Limits"; Insert builds the same format inline.
    /// </summary>
    private static string key(string id, string key)
    {
        return $"{id}{key}";
    }

    private Dictionary<string, ParameterNode> lookup = new();

    private ParameterTreeCompiler()
    {
    }

    public static ParameterTreeCompiler Create(PriroroDtos dtos)
    {
        Dictionary<string, ParameterNode> lookup = new();

        ParameterNode root = new ParameterNode().Named("Parameter Tree");

        foreach (var cat in dtos.parameterCategoryDtos)
        {
            var id = cat.id;

            Func<string, string> key = k => ParameterTreeCompiler.key(id, k);

            ParameterNode node = new()
            {
                Name = cat.name,
                Order = cat.order,
            };

            root.Childs.Add(node);

            lookup.Add(id, node);

            // Subcategories are ordered by their position in the DTO list, starting at 0.
            var order = 0;
            foreach (var sub in cat.subcategories)
            {
                ParameterNode subNode = new()
                {
                    Name = sub,
                    Order = order++,
                };

                node.Childs.Add(subNode);

                // Dictionary.Add throws if a category repeats a subcategory name.
                lookup.Add(key(sub), subNode);
            }

            // int.MaxValue puts this node after all subcategories once the tree is sorted.
            ParameterNode emptyNode = new()
            {
                Name = "No Category",
                Order = int.MaxValue
            };

            node.Childs.Add(emptyNode);

            lookup.Add(key(EMPTY_KEY), emptyNode);
        }

        return new ParameterTreeCompiler()
        {
            lookup = lookup,
            Root = root,
        };
    }


    public void Insert(ParameterDto parameter, Parameter value)
    {
        // A missing subcategory routes the parameter to its category's "No Category" node.
        var subKey = parameter.subcategory != null ? parameter.subcategory : EMPTY_KEY;
        subKey = $"{parameter.categoryId}{subKey}";

        if (lookup.TryGetValue(subKey, out var parent))
        {
            parent.Childs.Add(new ParameterNode
            {
                Name = value.Name,
                Order = parameter.orderInSubcategory,
                Value = value
            });
        }
        else
        {
            throw new System.Exception($"Subcategory {parameter.subcategory} of parameter {parameter.name} not found");
        }
    }

    public ParameterNode Compile()
    {
        sort(Root);

        return Root;
    }

    private void sort(ParameterNode node)
    {
        // List.Sort is not stable, so siblings with equal Order may come out in any order.
        node.Childs.Sort((a, b) => a.Order.CompareTo(b.Order));
        foreach (var n in node.Childs)
        {
            sort(n);
        }
    }
}
