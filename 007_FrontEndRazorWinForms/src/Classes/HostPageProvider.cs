/*
 * Finds the HTML page an embedded browser loads, trying a cached result, then index files in the
 * working directory, then index files inside an archive named by CompressedHostName that is
 * extracted to a temporary folder. Errors are returned inside the Failable, not thrown.
 */
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Generics;

namespace FrontEnd.Razor.WinForms.Classes;

/// <summary>
/// Resolves the page the embedded browser loads; a page found by the last two checks is cached for
/// later calls.
/// </summary>
public sealed class HostPageProvider : IHostPageProvider{
  public string CompressedHostName { get; set; } = "appfiles.zip";
  public IScope AppScope { get; init; }

  /// <summary>
  /// Empty until one of the later checks succeeds; afterwards GetHostPage returns it without
  /// touching the disk.
  /// </summary>
  private Optional<FilePath> created = new();

  public Failable<FilePath> GetHostPage(){
    if(created.HasValue){
      return created.Value;
    }
    Folder currentDirectory = Directory.GetCurrentDirectory();
    if(tryFindIndex(currentDirectory, out var index)){
      return index;
    }
    // Only IsValid is tested here; a failed extraction, or one without an index, falls through to
    // the later checks.
    if(currentDirectory.CreatePath(CompressedHostName).IsValid){
      var result = ZIPArchive.ExtractToTemp(currentDirectory.CreatePath(CompressedHostName));
      if(result.Success && tryFindIndex(result, out index)){
        return index;
      }
    }
    var localIndex = currentDirectory.CreatePath("wwwroot/index.html");
    if(localIndex.Exists()){
      created = localIndex;
      return localIndex;
    }
    var compressedHost = currentDirectory.CreatePath(CompressedHostName);
    if(compressedHost.Exists()){
      // A failed extraction here ends the search, returning its exception.
      var extractResult = FileCompression.ExtractTemp(compressedHost, AppScope);
      if(!extractResult.Success){
        return extractResult.Exception;
      }
      // Inside the extracted folder, wwwroot/index.html wins over a root index.html.
      var extractedIndex = extractResult.Value.CreateFile("wwwroot/index.html");
      if(!extractedIndex.Exists()){
        extractedIndex = extractResult.Value.CreateFile("index.html");
      }
      if(extractedIndex.Exists()){
        created = extractedIndex;
        return extractedIndex;
      }
    }
    return new Exception("Hostfile not available");
  }

  /// <summary>
  /// A path is accepted here only when the file exists.
  /// </summary>
  private bool tryFindIndex(Folder folder, out FilePath index){
    index = folder.CreatePath("wwwroot/index.html");
    if(index.Exists()){
      return true;
    }
    index = folder.CreatePath("index.html");
    if(index.Exists()){
      return true;
    }
    return false;
  }
}
