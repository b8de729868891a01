/*
 * Turns a schedule object into a text tree by reflection. Each public property that is not a
 * generic list of DRANOVEXData becomes a "Name : value" child, and a list property of that kind
 * becomes a subtree with one child per item. GetScheduleTree and generateRuleTree call each other,
 * so nested rule lists print at any depth.
 */
using System.Reflection;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Schedules;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Formatters;
using NorleRo.Linq;
using NorleRo.Reflexion;
using NorleRo.Types;
namespace LanmeDex.Schedules;

public sealed class SchedulePrinter {

	public TextNode GetScheduleTree(DRANOVEXData schedule, string rootName = "") {
		if (rootName == "")
			rootName = schedule.GetType().Name;
		
		TextNode root = new(rootName);

		// Properties that are lists of DRANOVEXData become a subtree; all others are printed as
		// "Name : value" lines.
		Predicate<PropertyInfo> propertyHasData = p => p.PropertyType.IsGenericList(out var c) && c.Is<DRANOVEXData>();
		var listProperties = schedule.GetType().GetProperties()
			.SplitOnPredicate(propertyHasData,
				out var valueProperties
			);

		root.AddChilds(
			valueProperties.Select(p => convertToValueText(p, p.GetValue(schedule))).ToArray()
		);

		// With zero list properties, or more than one, no rule subtree is added.
		if (listProperties.Count() == 1) {
			var item = listProperties.First();
			root.Childs.Add(generateRuleTree(item.Name, item.GetValue(schedule)));
		}

		return root;
	}
	
	TextNode generateRuleTree(string name, object value) {
		TextNode node = new(name) {};

		// TrimEnd strips every trailing 's', so items of "Rules" are labelled "Rule 1", "Rule 2"
		// and so on.
		name = name.TrimEnd('s');
		var counter = 1;

		// If the value cannot be enumerated, the node keeps no children.
		if (value.GetType().TryGetEnumerator(value, out var items))
			foreach (DRANOVEXData current in items)
				node.Childs.Add(GetScheduleTree(current, $"{name} {counter++}"));

		return node;
	}

	string convertToValueText(PropertyInfo p, object value) => $"{p.Name} : {value}";
}
