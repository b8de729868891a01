/*
 * Defines the serializable content base, which carries metadata such as version, creation date,
 * type name and field list, and a generic list wrapper around it. FileSerializerOLd writes and
 * reads these objects with one shared BinaryFormatter. Its binder first maps known short type
 * names to current types. Any other type name is resolved and accepted only if it passes a
 * permitted-type check, and otherwise it is rejected with a SerializationException. Serialize and
 * Deserialize return failures as Failable values instead of throwing. CustomBinder renames a
 * namespace in the type name before it applies the same kind of check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using DallaDex.Exceptions;
using DallaDex.FileSystem;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Formatters;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace DallaDex.FileSystem;
[Serializable]
public abstract class SerializableContent : IHasName, IHasComment
{
	public string Name { set; get; } = "";
	public string AppVersion = "";
	public string CreationDate = "";
	public string StructName = "";
	public string[] FieldInfo = [];

	public string Comment {get;set;} = "";
	public SerializableContent()
    {
	}

	public SerializableContent(string name) : this()
	{
		Name = name;
	}
	public SerializableContent(IHasName something) : this(something.Name)
	{
		if (something is IHasComment hasComment)
			Comment = hasComment.Comment;
	}

   /// <summary>
   /// Fills only the metadata that is still empty: version "1.0", today's short date in the current
   /// culture, the runtime type's friendly name and the field list. Values that are already set,
   /// for example ones loaded from a file, are kept.
   /// </summary>
   internal void SetValues()
    {
        if (AppVersion == "")
        {
            AppVersion = "1.0";
        }

		if (CreationDate == "")
			CreationDate = DateTime.Now.ToShortDateString();

		if (StructName == "")
			StructName = GetType().FriendlyName();

		if (FieldInfo.Empty())
            FieldInfo = fieldInfo();
    }
    /// <summary>
    /// GetMembers() returns public members only. The filter keeps fields declared on a type whose
    /// simple name equals the runtime type's, or on any generic type. Because of this,
    /// SerializableContent's own metadata fields are left out, while the Content field of
    /// SerializableList&lt;T&gt; is listed, and so is the same field on its subclasses.
    /// </summary>
    private string[] fieldInfo()
    {
        return GetType().GetMembers()
			.Where(m => m.MemberType == MemberTypes.Field && (m.DeclaringType.Name == GetType().Name || m.DeclaringType.IsGenericType))
			.Select(m => (FieldInfo)m)
			.Select(m => $"{m.Name} : {m.FieldType.FriendlyName()}")
			.ToArray();
    }
}
[Serializable]
public class SerializableList<TSerializableContent>
	: SerializableContent
	where TSerializableContent : SerializableContent
{
	public bool Empty() => Content.Count == 0;
	public List<TSerializableContent> Content = new();
}

public sealed class FileSerializerOLd
{
	/// <summary>
	/// A single formatter is shared by every serializer instance. Its binder decides which runtime
	/// type is created for each type name stored in the file.
	/// </summary>
	static System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new()
	{
		Binder = new legacyBinder()
	};

	private class legacyBinder : SerializationBinder
	{
		/// <summary>
		/// Keeps the text after the last dot. A nested type's FullName ends in "Outer+Inner", so
		/// the whole "Outer+Inner" segment becomes the key.
		/// </summary>
		private static string getName(string typeName) => typeName.Split('.').LastOrDefault();
		private static string getName<TType>() => getName(typeof(TType).FullName);
		/// <summary>
		/// Keys are short names only, so a stored type with a matching last segment binds to these
		/// current types whatever its namespace or assembly was. These matches skip the permission
		/// check.
		/// </summary>
		private static Dictionary<string, Type> legacyLookup = new()
		{
			{ getName<SerializableParameterPreset>(), typeof(SerializableParameterPreset) },
			{ getName<DallaDex.FileSystem.KeyFiles.SerializableKeyfileFolders>(), typeof(DallaDex.FileSystem.KeyFiles.SerializableKeyfileFolders) },
			{ getName<UserSettingsFile._content>(), typeof(UserSettingsFile._content) },
		};
		public override Type BindToType(string assemblyName, string typeName)
		{
			// A null typeName throws inside Split. The exception is swallowed here, resolution
			// below then yields nothing, and the call ends in the SerializationException.
			try
			{
				if (legacyLookup.TryGetValue(getName(typeName), out var type))
					return type;
			}
			catch { }
			Type resolved = null;
			try
			{
				// Uses assembly-qualified resolution. Load or format errors are swallowed, so an
				// unresolvable name ends in the rejection below instead of a loader exception.
				resolved = Type.GetType($"{typeName}, {assemblyName}");
			}
			catch { }
			if (isPermitted(resolved))
				return resolved;
			throw new System.Runtime.Serialization.SerializationException($"Type {typeName} is not permitted in this file");
		}
		/// <summary>
		/// Recursive check. Arrays are judged by their element type. Generic types need
		/// List&lt;&gt; or an application generic definition, and every type argument must also be
		/// permitted. For example, List&lt;int[]&gt; passes, while Dictionary&lt;string,int&gt;
		/// fails because its definition is neither.
		/// </summary>
		private static bool isPermitted(Type type)
		{
			if (type == null)
				return false;
			if (type.IsArray)
				return isPermitted(type.GetElementType());
			// Only these plain value types, arrays and lists of permitted types, and types from
			// this assembly or DRANOVEX assemblies may be created from a file.
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
				|| type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid))
				return true;
			if (type.IsGenericType)
			{
				var definition = type.GetGenericTypeDefinition();
				if (definition != typeof(List<>) && !isApplicationType(definition))
					return false;
				return type.GetGenericArguments().All(isPermitted);
			}
			return isApplicationType(type);
		}
		/// <summary>
		/// True for types from the assembly that declares SerializableContent, or from any assembly
		/// whose simple name starts with "DRANOVEX", compared ordinally and case-sensitively.
		/// </summary>
		private static bool isApplicationType(Type type)
		{
			var name = type.Assembly.GetName().Name ?? "";
			return type.Assembly == typeof(SerializableContent).Assembly || name.StartsWith("DRANOVEX", StringComparison.Ordinal);
		}
	}
	/// <summary>
	/// Never throws for write errors. A stream-creation failure is passed through from
	/// createFileStream, any formatter error is returned as the failure, and the stream is closed
	/// in finally on every path.
	/// </summary>
	public Failable Serialize(SerializableContent file, string path, FileMode fileMode = FileMode.CreateNew)
	{
		FileStream stream = null;
		try
		{
			var stream_result = createFileStream(path, fileMode);
			if (stream_result.Failed)
				return stream_result.Exception;
			stream = stream_result;
			formatter.Serialize(stream, file);
		}
		catch (Exception ex)
		{
			if(fileMode == FileMode.CreateNew && File.Exists(path))
				File.Delete(path);
			return ex;
		}
		finally
		{
			stream?.Close();
		}
		return Failable.Ok();
	}

	/// <summary>
	/// Wraps FileStream constructor errors, such as an existing file with CreateNew or a missing
	/// file with Truncate, in a DallaDex SerializationException that keeps the original as its
	/// inner exception.
	/// </summary>
	private Failable<FileStream> createFileStream(string path, FileMode fileMode)
	{
		try
		{
			return new FileStream(path, fileMode);
		}
		catch(Exception ex)
		{
			return new DallaDex.Exceptions.SerializationException("File could not be created", ex);
		}
	}

	/// <summary>
	/// A missing file, a type rejected by the binder, or a root object that is not
	/// SerializableContent (an invalid cast) all come back as a failed Failable naming the path.
	/// The stream is closed either way.
	/// </summary>
	public Failable<SerializableContent> Deserialize(string FilePath)
    {
		FileStream stream = null;
		try
		{
			stream = new FileStream(FilePath, System.IO.FileMode.Open);

			var fileContent = formatter.Deserialize(stream);
			return Failable.Ok<SerializableContent>((SerializableContent)fileContent);
		}
		catch (Exception ex)
		{
			return new DallaDex.Exceptions.SerializationException(FilePath + " could not be deserialized", ex);
		}
        finally
		{
			stream?.Close();
		}
    }

}
/// <summary>
/// Replaces every occurrence of the old namespace text, then resolves the name without an assembly.
/// Type.GetType therefore only finds types in the calling assembly or the core library. An empty or
/// null oldNamespace makes Replace throw.
/// </summary>
internal class CustomBinder : SerializationBinder
{
	private string oldNamespace;
	private string newNamespace;
	public CustomBinder(string oldNamespace, string newNamespace)
	{
		this.oldNamespace = oldNamespace;
		this.newNamespace = newNamespace;
	}

	public override Type BindToType(string assemblyName, string typeName)
	{
		typeName = typeName.Replace(oldNamespace, newNamespace);
		var type = Type.GetType(typeName);
		if (isPermitted(type))
			return type;
		throw new System.Runtime.Serialization.SerializationException($"Type {typeName} is not permitted in this file");
	}
	/// <summary>
	/// Follows the same rules as the legacy binder's check, written inline. For a generic type, the
	/// application test looks at the assembly of the type itself.
	/// </summary>
	private static bool isPermitted(Type type)
	{
		if (type == null)
			return false;
		if (type.IsArray)
			return isPermitted(type.GetElementType());
		if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
			|| type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid))
			return true;
		var name = type.Assembly.GetName().Name ?? "";
		bool isApplication = type.Assembly == typeof(SerializableContent).Assembly || name.StartsWith("DRANOVEX", StringComparison.Ordinal);
		if (type.IsGenericType)
			return (type.GetGenericTypeDefinition() == typeof(List<>) || isApplication)
				&& type.GetGenericArguments().All(isPermitted);
		return isApplication;
	}
}
