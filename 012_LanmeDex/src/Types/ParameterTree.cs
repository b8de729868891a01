namespace LanmeDex.Types;

using NorleRo.Classes;
using NorleRo.Structures;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Types;
using LanmeDex.Parameters;

// Structured Tree of Parameters
public class ParameterTree : NorleRo.Structures.NullableTree<Parameter>
{
	/// <summary>
	/// Lets a parameter tree be passed anywhere a plain Tree is expected.
	/// </summary>
	public static implicit operator NorleRo.Structures.Tree(ParameterTree pTree) => new(pTree);
	public ParameterTree() : this(new List<NorleRo.Structures.NullableNode<Parameter>>()) { }
	public ParameterTree(IEnumerable<NorleRo.Structures.NullableNode<Parameter>> data) : base(data) { }
}
public class ParameterTree<TValue>
	: NorleRo.Structures.NullableTree<Parameter<TValue>>
{
	public ParameterTree(
		IEnumerable<NorleRo.Structures.NullableNode<Parameter<TValue>>> data)
		: base(data) { }
}

public static class ParameterTreeExtensions
{
	/// <summary>
	/// One query instance is shared by every call to these extensions.
	/// </summary>
	static ParameterTreeQuery query { get; } = new ();
	public static ParameterTree<TValue> AsTree<TValue>
		(this Data.ParameterList<TValue> self)
		=> query.FromParameter(self);
	public static ParameterTree<TTarget> AsTree<TValue, TTarget>
		(this Data.ParameterList<TValue> self, Cast<TValue, TTarget> cast)
		=> query.FromParameter(self, cast);
}

public sealed class ParameterTreeQuery
{
	/// <summary>
	/// The lookup root's nodes, built once and shared by all instances; selections are applied to
	/// it.
	/// </summary>
	static ParameterTree tree { get; } = new(nodesOf(Root, NorleRo.Structures.Tree.RootID, new IDGenerator(0x10000)));
	public static TreeQuery Query { get; } = new(tree);
	private static ParameterNode Root => ParameterLookup.Tree;

	/// <summary>
	/// Lists each child under its parent's ID; a group node, which holds no parameter, takes the
	/// next ID above the two-byte parameter IDs.
	/// </summary>
	static IEnumerable<NorleRo.Structures.NullableNode<Parameter>> nodesOf(ParameterNode node, int parent, IDGenerator groupIDs)
		=> node.Childs.SelectMany((child, index) =>
		{
			int id = child.HasValue ? child.Value.ID : groupIDs.Next;
			return nodesOf(child, id, groupIDs).Prepend(new NorleRo.Structures.NullableNode<Parameter>(new DeviceConfigEntry(id, child.Name), parent, child.Value) { Index = index });
		});

	public ParameterTree FromParameter(IEnumerable<Parameter> parameter)
	{
		// Adds the missing ancestors of the chosen parameters, so related parameters appear under
		// their parents.
		var selected = parameter.AsSelection();
		var additional = Query.GetMissingParentSelection(selected);
		return new ParameterTree(tree.ApplySelection<NorleRo.Structures.NullableNode<Parameter>>(additional));
	}

	public ParameterTree<TNew> FromParameter<TValue, TNew>(
		IEnumerable<Parameter<TValue>> parameter,
		Cast<TValue, TNew> cast)
	{
		// Maps each parameter ID to its converted value; of two with the same ID, AsDictionary
		// keeps the first.
		var dictionary = parameter.AsDictionary(
			p => p.ID,
			p => p.AddValue(cast(p.Value)));
		// Ancestor nodes not in the input become empty nodes, keeping the tree shape without
		// values.
		var tree = Query.GetMissingParentNodes(parameter)
			.Select(node => dictionary.TryGetValue(node, out var p)
			? node.AsNullableNode(p)
			: node.AsNullableNode<Parameter<TNew>>());
		return new ParameterTree<TNew>(tree);
	}

	public ParameterTree<TValue> FromParameter<TValue>(
		IEnumerable<Parameter<TValue>> parameter)
		=> FromParameter(parameter, v => v);
	public ParameterTree BaseTree(Data.ParameterList list)
		=> FromParameter(list.Select(p => (Parameter)p));
	public NorleRo.Structures.Tree FromSelection(Selection parameterSelection)
		=> new (Query.GetMissingParents(parameterSelection));
}
