/*
 * Connects a file-select panel to the SelectedPath value. Clicking the link or the path box opens
 * a file dialog at the last valid path and passes the result to validate. If PathValidation
 * accepts the path, setPath stores it, shows it and writes it to SelectedPath. Otherwise setEmpty
 * shows the rejected path and the failure reason. Values written to SelectedPath from outside go
 * through the same validation. Both that subscription and setPath's write run under
 * syncFlag.Locked.
 */
using DevUI.Forms;
using DevUI.WinForms;
using NorleRo;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.FileSystem;
using NorleRo.Reactive;
using NorleRo.Threading;

namespace DevUI.UserControls;

public class FileSelectBehaviour : Component
{
  private readonly IFileSelectPanel panel;

  /// <summary>
  /// The default accepts every path.
  /// </summary>
  public Validator<FilePath> PathValidation { get; set; } = _ => true;

	public Changeable<FilePath> SelectedPath { get; } = new("");

  public FileSelectBehaviour(IFileSelectPanel panel)
  {
    this.panel = panel;
    panel.Info.Caption = "";

    SelectedPath.Subscribe(path =>
                           {
                             syncFlag.Locked(()=>
                                             {
                                               validate(path);
                                             } );
                           } );

    Disposables.Collect(panel.SelectFile.OnClick(selectHandler),
                        panel.Path.OnClick(selectHandler))
               .DisposeWith(this);
  }

  /// <summary>
  /// The file dialog opens here. It starts at the working directory.
  /// </summary>
  private FilePath lastValidPath = Directory.GetCurrentDirectory();

  private void setPath(FilePath path)
  {
    lastValidPath = path;
    panel.Path.Caption = path.FriendlyString();
    // Clears the info label only when it shows this behaviour's own last error, so other messages
    // stay.
    if (panel.Info.Caption.Text == myError)
      panel.Info.Caption = "";

    syncFlag.Locked(()=>
                    {
                      SelectedPath.Value = path;
                    } );
  }

  private string myError = "";

  private void setEmpty(FilePath path, string errorMessage)
  {
    myError = errorMessage;
    panel.Path.Caption = path.FriendlyString();
    panel.Info.Caption = errorMessage;
  }


  private SyncFlag syncFlag = new();
  private void validate(FilePath path)
  {
    // A path that IsValid is remembered even if PathValidation rejects it, so the next dialog
    // still opens there.
    if (path.IsValid)
      lastValidPath = path;

    if (!PathValidation(path).Failed(out var failReason))
    {
      setPath(path);
      return;
    }

    // On rejection SelectedPath keeps its old value; only the captions change.
    setEmpty(path, failReason);
  }

  private	async void selectHandler()
  {
    validate(await SelectFile(lastValidPath));
  }

  protected virtual async Task<FilePath> SelectFile(FilePath current)
  {
    return await FileDialogs.OpenFileDialogBinFile("Select Bin File", current);
  }
}
