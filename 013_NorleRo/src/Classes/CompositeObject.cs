/*
 * EnumerableObject is a plain wrapper over a List with a virtual Add. The params constructor and
 * AddRange both go through Add, so an override also sees the initial items. Because that call
 * happens in the base constructor, the override runs before the derived constructor body.
 * CompositeObject adds Clear and Remove and serves as the tree node that CompositePathFinder
 * descends into.
 */
using System.Collections;
using NorleRo.Testing;

namespace NorleRo.Classes;
using NorleRo.Linq;

[System.Diagnostics.DebuggerStepThrough]
[TestNote.UntestedDebuggerSkip]
public class EnumerableObject<TObj> : IEnumerable<TObj> // raw collection w/o indices
{
	protected List<TObj> items { get; set; } = new List<TObj>( );
	public EnumerableObject( ) { }
	public EnumerableObject( params TObj[] args )
	{
		foreach( TObj item in args )
		{
			Add( item );
		}
	}

	public EnumerableObject( IEnumerable<TObj> args ) : this( args.ToArray( ) )
	{
	}

	public virtual void Add( TObj item )
	{
		items.Add( item );
	}

	public void AddRange( IEnumerable<TObj> items )
	{
		items.ForEach( Add );
	}

	public bool IsEmpty( ) => items.Count == 0;

	/// <summary>
	/// Returns the List's own enumerator, so adding or removing items while enumerating throws.
	/// </summary>
	public IEnumerator<TObj> GetEnumerator( )
	{
		return items.GetEnumerator( );
	}

	IEnumerator IEnumerable.GetEnumerator( )
	{
		return GetEnumerator( );
	}
}

/// <summary>
/// It's meant to be tied to other entities based on parent-child relations through this structure,
/// and not for general storage.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[TestNote.UntestedDebuggerSkip]
public class CompositeObject<TObj> : EnumerableObject<TObj>, IListToken<TObj>
{
	public CompositeObject( params TObj[] args ) : base( args )
	{
	}

	public CompositeObject( IEnumerable<TObj> args ) : this( args.ToArray( ) )
	{
	}

	public void Clear( ) => items.Clear( );

	/// <summary>
	/// Removes only the first equal occurrence. An item that is absent is ignored.
	/// </summary>
	public void Remove( TObj item )
	{
		if( items.Contains( item ) )
		{
			items.Remove( item );
		}
	}
}
