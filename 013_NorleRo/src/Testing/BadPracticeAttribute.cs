/*
 * Marker attribute with no data that can be applied repeatedly to any target and is inherited.
 */
using System;

namespace NorleRo.Testing
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple=true, Inherited=true)]
	public class BadPracticeAttribute : System.Attribute
	{
		public BadPracticeAttribute()
		{
		}
    }
}
