/*
 * Adapts a collection file into a save controller: saving adds a named entry to the collection,
 * and validation checks names against the collection's contents. Extension helpers create the
 * controller and add items keyed by their own Name.
 */
using DallaDex.Processing;
using NorleRo.Interfaces;

namespace DallaDex.FileIO;

public class CollectionSaveController<TContent> : ISaveController<TContent>
{
	private readonly ICollectionFile<TContent> file;

	/// <summary>
	/// Builds a new validator on every read, so settings changed on one instance don't carry over
	/// to the next.
	/// </summary>
	public IFileNameValidation Validation => file.ValidateFileName();

	public CollectionSaveController(ICollectionFile<TContent> file) 
	{
		this.file = file;
	}

	public virtual IEntry Save(string name, TContent content)
	{
		return file.Add(name, content);
	}
}

public static class CollectionFileExtensions 
{

	public static CollectionSaveController<TType> GetSaveController<TType>(this ICollectionFile<TType> self) => new CollectionSaveController<TType>(self);

	public static void Add<THolder, TType>(this ICollectionFile<TType> self, THolder holder) where THolder : IHasName, IHasValue<TType> 
	{
		self.Add(holder.Name, holder.Value);
	}

	public static void Add<TType>(this ICollectionFile<TType> self, TType value) where TType : IHasName 
	{
		self.Add(value.Name, value);
	}
}
