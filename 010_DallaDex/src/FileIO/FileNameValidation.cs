using DallaDex.Processing;
using LanmeDex.DevCommands;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.SystemClasses;
using NorleRo.FileSystem;

namespace DallaDex.FileIO;
/// <summary>
/// Checks, in order, for an empty name, too great a length, then a clash with an existing name; the
/// first failure wins.
/// </summary>
public sealed class FileNameValidation : IFileNameValidation
{
	public bool AllowOverride { get; set; } = true;
	public int MaxNameLength { get; set; } = 30;
	public bool AllowEmpty { get; set; } = false;

	private readonly Predicate<string> contains;

	/// <summary>
	/// The predicate reports whether a name already exists.
	/// </summary>
	public FileNameValidation(Predicate<string> isOverride) 
	{
		contains = isOverride;
	}

	/// <summary>
	/// Individually get Error message
	/// </summary>
	/// <param name="message"></param>
	/// <returns></returns>
	private ValidationFailable<string> fail(string message) => ValidationFailable.Fail<string>().SetMessage(message);

	/// <summary>
	/// Valid result from ValidateWord
	/// </summary>
	/// <param name="word"></param>
	/// <returns></returns>
	private ValidationFailable<string> ok(string word) => ValidationFailable.Ok(word);
  
	/// <summary>
	/// Gives a generic response, whether input resembles a valid file name
	/// </summary>
	/// <param name="word"></param>
	/// <returns></returns>
	public ValidationFailable<string> Validate(string word) 
	{
		ValidationFailable<string> result  = fail("init type");

		// With AllowEmpty set, an empty name falls through to the later checks and can pass.
		if (word == "" && !AllowEmpty) result = fail("Please provide a File Name");
		else if (word.Length > MaxNameLength) result = fail($"File Name must be smaller than {MaxNameLength} characters");
		else if (!AllowOverride && IsOverride(word)) result = fail("File Name already exists");
		else result = ok(word);

		return result;
	}

	public bool IsOverride(string fileName) => contains(fileName);

}


public static class ValidationExtensions 
{
	/// <summary>
	/// Shorthand to retrieve FileNameValidation of a ICollectionFile
	/// </summary>
	/// <typeparam name="TType"></typeparam>
	/// <param name="self"></param>
	/// <returns></returns>
	public static IFileNameValidation ValidateFileName<TType>(this ICollectionFile<TType> self) => new FileNameValidation(self.Contains);

}
