/*
 * Keeps a dirty flag that stays set until Reset. The Enumerable variant maps each item to an int
 * id and compares the resulting selection with the last one it stored. Assert reads the flag and
 * clears it in one step, so calling Next (or AssertChanged) repeatedly reports each change exactly
 * once.
 */
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace NorleRo.Classes;

public static class ChangeTrackerExtensions
{
	public static bool AssertChanged<TValue>(
			this ChangeTracker.Enumerable<TValue> self,
			IEnumerable<TValue> next
		)
	{
		self.Next( next );
		return self.Assert( );
	}

	public static bool Assert( this ChangeTracker self )
	{
		bool changed = self.HasChanged;
		self.Reset( );
		return changed;
	}
}


public class ChangeTracker
{
	public class Enumerable<TValue> : ChangeTracker
	{
		/// <summary>
		/// The default is replaced by the constructor argument, so it only applies if the
		/// constructor is bypassed.
		/// </summary>
		private Func<TValue, int> idFunction { get; init; } = _ => 0;
		private Selection currentSelection = new Selection { };
		public Enumerable( Func<TValue, int> idFunction )
		{
			this.idFunction = idFunction;
		}
		public void Next( IEnumerable<TValue> value )
		{
			var selection = value.Select( idFunction ).AsSelection( );
			if( selection.IsEqualSelection( currentSelection ) )
			{
				// An unchanged selection keeps whatever flag is already set, so a change stays
				// reported until Reset.
				HasChanged = HasChanged;
			}
			else
			{
				currentSelection = selection;
				HasChanged = true;
			}

		}
	}
	public bool HasChanged { get; protected set; }
	public virtual void Reset( )
	{
		HasChanged = false;
	}

	public static Enumerable<TValue> Create<TValue>( )
		where TValue : IHasID
		=> Create<TValue>( v => v.ID );

	/// <summary>
	/// Ids come from string.GetHashCode, so two distinct strings with the same hash look alike to
	/// the tracker.
	/// </summary>
	public static Enumerable<TValue> Create<TValue>
		( Func<TValue, string> id )
		=> Create<TValue>( v => id( v ).GetHashCode( ) );

	public static Enumerable<TValue> Create<TValue>
		( Func<TValue, int> id )
		=> new Enumerable<TValue>( id )
		{
		};
}
