/*
 * Saves SerializableContent objects to files and loads them back with one shared binary formatter,
 * returning errors as Failable results rather than throwing. Serialize opens the stream through
 * createFileStream and writes the object. Deserialize reads one object back and casts it. The
 * formatter's binder limits which types a read may create.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using NorleRo.Classes;

namespace DallaDex.FileIO
{
	public class FileSerializer
	{
		BinaryFormatter formatter = new BinaryFormatter() { Binder = new contentBinder() };

		/// <summary>
		/// Only the content types and the plain values, arrays, lists, dictionaries and pairs they
		/// hold may be created from a file; any other type in it fails the read.
		/// </summary>
		private class contentBinder : SerializationBinder
		{
			/// <summary>
			/// The last entry is the open generic type behind the default int comparer, so
			/// dictionaries saved with their default comparer can be read back.
			/// </summary>
			static readonly Type[] containers = { typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>), typeof(ValueTuple<,>), EqualityComparer<int>.Default.GetType().GetGenericTypeDefinition() };

			public override Type BindToType(string assemblyName, string typeName)
			{
				var type = Type.GetType($"{typeName}, {assemblyName}");
				if (isPermitted(type))
					return type;
				throw new SerializationException($"Type {typeName} is not permitted in this file");
			}

			static bool isPermitted(Type type)
			{
				if (type == null)
					return false;
				// Arrays are judged by their element type, so int[][] recurses twice before
				// reaching int.
				if (type.IsArray)
					return isPermitted(type.GetElementType());
				if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
					|| type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid))
					return true;
				// A closed generic passes only if every type argument passes, so
				// Dictionary<string, List<int>> checks string, then List<int>, then int.
				if (type.IsGenericType && Array.IndexOf(containers, type.GetGenericTypeDefinition()) >= 0)
					return Array.TrueForAll(type.GetGenericArguments(), isPermitted);
				// A name that did not resolve arrives as null and fails above.
				return typeof(SerializableContent).IsAssignableFrom(type);
			}
		}

		/// <summary>
		/// Serialize and save to disk
		/// </summary>
		/// <param name="file"></param>
		/// <param name="path"></param>
		/// <param name="fileMode">Create or Update file</param>
		/// <returns>Error if any</returns>
		public Failable Serialize( SerializableContent file, string path, FileMode fileMode = FileMode.CreateNew)
		{
			FileStream fs = null;
			Exception failure = default;
			try
			{
				if (createFileStream(path, fileMode).IsTrue(out fs, out failure))
					formatter.Serialize(fs, file);
				else
					return failure;
			}
			catch (Exception e)
			{
				// Only CreateNew guarantees the file is new, so only then is a partly written file
				// deleted. Under other modes the file is left as the failed write left it.
				if(fileMode == FileMode.CreateNew && File.Exists(path))
				{
					// The stream is closed first so the file isn't held open while it is deleted.
					fs?.Close();
					File.Delete( path );
				}
				return e;
			}
			finally
			{
				fs?.Close();
			}

			return Failable.Ok();
		}

		private Failable<FileStream> createFileStream( string path, FileMode fileMode )
		{
			try
			{
				return new FileStream(path, fileMode);
			}
			catch (Exception exception)
			{
				return new FileIOException("File could not be created", exception);
			}
		}

		public Failable<SerializableContent> Deserialize( string FilePath )
		{
			FileStream fs = null;
			try
			{
				fs = new FileStream( FilePath, FileMode.Open );
				// Content of any other type fails this cast and ends in the catch like any read
				// error.
				var file = (SerializableContent) formatter.Deserialize( fs );
				return Failable.Ok( file );

			}
			catch ( Exception serEx)
			{
				return new FileIOException( FilePath + " could not be deserialized", serEx );
			}
			finally
			{
				fs?.Close();
			}
		}
	}
}
