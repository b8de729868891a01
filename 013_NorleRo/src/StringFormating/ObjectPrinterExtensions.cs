/*
 * Builds an indented text dump of an object's public members as a SourceNode tree.
 * GeneratePropertyTree recurses through the members. Null values, Type instances, value types,
 * strings and dates become single lines. Other objects become blocks with one child per member,
 * and list or array members become "Name[]" blocks with one child per element. A per-thread set of
 * the objects on the current recursion path breaks cycles by printing just the type name on
 * re-entry.
 */
using System;
using System.Collections.Generic;
using NorleRo.Reflexion;
using NorleRo.SourceGenerators;

namespace NorleRo.StringFormating
{
	public static class ObjectPrinterExtensions
	{
		private static Lazy<ObjectPrinter> printer = new Lazy<ObjectPrinter>();
		public static string PrintPropertyTree(this object instance)
		{
			return printer.Value.PrintPropertyTree(instance);
		}
	}

	public sealed class ObjectPrinter
	{
		/// <summary>
		/// ThreadStatic gives each thread its own set. It is created lazily because a static
		/// initializer would run on only one thread.
		/// </summary>
		[ThreadStatic] private static HashSet<object> visiting;
		public string PrintPropertyTree(object instance)
		{
			var tree = GeneratePropertyTree(instance, "");

			return tree.ToString(0);
		}
		private SourceNode.Line line(object value,string propname="") => new SourceNode.Line(propname != "" ? $"{propname} : {value}" : $"{value}");

		public SourceNode GeneratePropertyTree(object instance,string propname ="")
		{
			if (instance == null)
				return line("null",propname);

			var type = instance.GetType();
			if (instance is Type typeInstance)
			{
				return line(typeInstance.Name,propname);
			}

			if (type.IsValueType || type == typeof(string) || type == typeof(DateTime) || type == typeof(DateOnly))
				return line(instance,propname);

			// Compares by reference, so distinct objects that are Equal are still both printed.
			visiting ??= new HashSet<object>(ReferenceEqualityComparer.Instance);
			if (!visiting.Add(instance))
				return line(type.Name,propname);
			try
			{
			var codeblock = new SourceNode.Block(propname != "" ? propname ?? "": type.Name ?? "");

			var fields = type.GetFieldProps(BindingFlagsSlim.Public);
			
			foreach (var prop in fields)
			{
				var ptype =  prop.Type;
				if (ptype == typeof(Type))
				{
					
					codeblock.Add(
						line( instance, prop.Name)
						
						);

					continue;
				}
				var val = prop.GetValue(instance);

				
				if ( ptype.IsGenericList(out var elemType) ||ptype.IsArray )
				{
					if (ptype.IsArray)
					{
						elemType = ptype.GetElementType();
					}
				
				

					// When no enumerator can be obtained for the value, the member is left out of
					// the block entirely.
					if (ptype.TryGetEnumerator(val, out var enumerator))
					{
						var list = new SourceNode.Block(prop.Name+"[]");
						foreach (var obj in enumerator)
						{
							if (obj != null)
							{
								list.Add(GeneratePropertyTree(obj,prop.Name));
							}
							else
							{
								list.Add(line("null", prop.Name));
							}
						}

						codeblock.Add(list);
					}
				}
				else
				{

					codeblock.Add(
						GeneratePropertyTree(val,prop.Name)
						
						);
				}
			}

			return codeblock;
			}
			finally
			{
				// Removing the object on the way out means only true cycles are cut short. An
				// object reached twice through separate branches prints in full both times.
				visiting.Remove(instance);
			}
		}
	}

	
}
