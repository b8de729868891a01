using System;
using System.Collections.Generic;
using System.Linq;

namespace NorleRo.Classes;

/// <summary>
/// Allows usage of pre-order traversal of a tree-like graph, to locate an item matching conditions specified
/// </summary>
public class CompositePathFinder<TValue>
{
	private record result(List<TValue> Path, bool Success) : IHasResult;
	/// <summary>
	/// Finds the first walk across a tree to a leaf (non-composite object) that satisfies <paramref name="finder"/>
	/// </summary>
	public List<TValue> FindPath( TValue StartComposite, Predicate<TValue> finder, bool evaluateComposites = true )
	{
		result result = findPath( StartComposite, finder, Array.Empty<TValue>( ), evaluateComposites );
		if( !result.Success )
		{
			return new List<TValue>( );
		}
		return result.Path;
	}

	private result findPath( TValue value, Predicate<TValue> finder, IEnumerable<TValue> parents,
		bool evaluateComposites = true
	 )
	{
		// Each level copies the parent path, so sibling branches never share or corrupt one
		// another's path.
		List<TValue> Path = parents.ToList( );
		Path.Add( value );

		// A composite is tested before its children, which gives pre-order traversal, and it can
		// match only when evaluateComposites is set.
		if( value is CompositeObject<TValue> Composite )
		{
			if( evaluateComposites && finder( value ) )
			{
				return new result( Path, true );
			}

			// Children are searched in order and the first successful branch wins.
			foreach( TValue item in Composite )
			{
				result result = findPath( item, finder, Path, evaluateComposites );
				if( result.Success )
				{
					return result;
				}
			}
		}
		else if( finder( value ) )
		{
			return new result( Path, true );
		}

		return new result( Path, false );
	}
}
