/*
 * Ordered list of version/changes entries for an application. CurrentVersion is the version of the
 * first entry added, so the newest release has to be added first. It is an empty string when the
 * log is empty, and that string is what the conversion to VersionNumber parses.
 */
using System;
using System.Linq;
using NorleRo.Formatters;
using NorleRo.Interfaces;

namespace NorleRo.Classes
{
	public class ChangeLog : CompositeObject<ChangeLog.Element>, IHasName
	{
		public static implicit operator VersionNumber( ChangeLog log )
		{
			return VersionNumber.Parse( log.CurrentVersion );
		}

		public record Element
			( string Version, string Changes );

		public string Name { get; }

		public ChangeLog( string AppName ) : base( )
		{
			Name = AppName;
		}

		public ChangeLog( ) : base( )
		{

		}

		public string CurrentVersion => IsEmpty( ) ? "" : this.First( ).Version;

		public void Add( string Version, params string[] Changes )
		{
			// A single change is stored as it is. Any other count, including none, is wrapped in
			// MultiLineText.
			if( Changes.Length == 1 )
			{
				Add( new Element( Version, Changes.First( ) ) );
			}
			else
			{
				Add( new Element( Version, new MultiLineText( Changes ) ) );
			}
		}

	}

}
