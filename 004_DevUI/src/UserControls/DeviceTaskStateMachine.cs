/*
 * Drives a start button, an abort button and an info label from the lifecycle of a device stream.
 * The constructor saves both buttons' states, wires their clicks and subscribes to the stream at
 * once, so the view starts in Running. Stream items, failures and success move the view between
 * Running, Error and Done, and setState maps each state onto the start caption, start enabling and
 * abort visibility. Abort, or Start while Done, calls SetCompleted; its completion handler
 * restores the saved buttons and returns to Init. The failure and success handlers check
 * HasCompleted and the flag that SetCompleted locks, and ignore events once completion has begun.
 */
using DevUI.WinForms;
using DallaDex.Processing;
using NorleRo;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Threading;

namespace DevUI.UserControls;

/// <summary>
/// Holds the panel and stream it is given and has no behaviour of its own.
/// </summary>
public class DataDownloadStateMachine(ITaskControl panel, IDeviceStream update)
{
  private readonly ITaskControl panel = panel;
  private readonly IDeviceStream update = update;
}

public class DeviceTaskStateMachine : Completable
{

  private readonly ITaskControl Controls;
  private readonly IDeviceStream task;

  public bool AutoComplete { get; init; } = false;
  public Action OnDone { get; set; } = () => { };
  public Action<IOptional<Exception>> OnErrorState { get; init; } = _ => { };
  public bool EnableAutoRetry { get; init; } = true;

  /// <summary>
  /// The start button's caption at construction; setState shows it again for Init and any state
  /// without its own caption.
  /// </summary>
  private	string initButtonCaption = "";

  /// <summary>
  /// Starts as Init, but the constructor's call to startProcess moves it to Running straight away.
  /// </summary>
  private state currentState = state.Init;
  /// <summary>
  /// Locked by SetCompleted and read by the isCompleting check in startProcess.
  /// </summary>
  private SyncFlag completion = new();

  #region static functions

  /// <summary>
  /// Shares one info label through the static Info field. Each Set writes its message and keeps a
  /// Clear that blanks the label only if it still shows that message. Example: Set("Completed") and
  /// then Set("X"); the first Clear now does nothing because the label reads "X".
  /// </summary>
  private class infoCaption
  {
    public static ILabel Info = null!;
    /// <summary>
    /// The initial instance comes from the parameterless constructor, whose Clear does nothing, so
    /// clearing before any Set is harmless.
    /// </summary>
    public static infoCaption Current { get; private set; } = new();

    public static void Set(string msg) => Current = new infoCaption(msg);

    public Action Clear { get; } = () => { };

    private infoCaption(string myCaption)
    {
      Info.Caption  = myCaption;
      Clear = () =>
              {
                if (Info.Caption == myCaption)
                  Info.Caption = "";
              };
    }

    private infoCaption() { }
  }

  #endregion

  public DeviceTaskStateMachine(ITaskControl panel, IDeviceStream update)
  {
    // Static, so each new instance points the shared caption helper at its own panel's label, and
    // the most recent construction wins.
    infoCaption.Info = panel.Info;
    this.Controls = panel;
    task  = update;

    initButtonCaption = (string)Controls.Start.Caption;

    // Both saved states are restored in the completion handler below, before the view returns to
    // Init.
    Controls.Start.SaveControlState(out var restoreRetryButton);
    Controls.Abort.SaveControlState(out var restoreCancelButton);

    Controls. Start.OnClick(()=> buttonClick(button.Start));
    Controls.Abort.OnClick(()=> buttonClick(button.Abort));
    this.OnCompleted(()=>
                     {
                       restoreCancelButton();
                       restoreRetryButton();
                       setState(state.Init);
                     });

    startProcess(update);
  }

  enum button { Abort, Start, Task }
  protected enum state { Running, Done, Error, Init }

  void startProcess(IDeviceStream task)
  {
    setState(state.Running);
    // Lets the handlers below ignore the failure or success that follows a Cancel or a completion.
    Predicate isCompleting = ()=> HasCompleted || completion.IsFlagged;
    task.Subscribe(_=>
                   {
                     infoCaption.Current.Clear();
                     // Any incoming item after an error or success puts the view back into
                     // Running.
                     if (currentState != state.Running) setState(state.Running);
                   }).DisposeOnCompleted(this);


    task.OnFailure(err =>
                   {
                     if (isCompleting())
                       return;

                     // An error that carries a value shows its exception message, or an empty
                     // string if that is null; an error without a value shows a generic text.
                     infoCaption.Set(err.HasValue ? err.Value?.Message ?? "" : "An error occured");
                     setState(state.Error);
                     OnErrorState(err);
                     // With auto retry the task is retried at once; its next item returns the view
                     // to Running.
                     if (EnableAutoRetry) task.Retry();
                   })
        .OnSuccess(()=>
                   {
                     if (isCompleting())
                       return;

                     infoCaption.Set("Completed");
                     setState(state.Done);
                     OnDone();
                     // Because the state is now Done, this behaves like pressing "Ok": the view
                     // goes to Init and completes.
                     if (AutoComplete) buttonClick(button.Start);
                   })
        .OnCompleted(()=>{ });
  }

  void buttonClick(button button)
  {
    if (button == button.Abort)
    {
      // Aborting cancels the stream and completes with the stream's own success flag.
      task.Cancel();
      setState(state.Init);
      SetCompleted(task.Success);
    }
    else if (button == button.Start)
    {
      // Start retries from Error and finishes from Done; in any other state it throws.
      if      (currentState == state.Error) { setState(state.Running);  task.Retry(); }
      else if (currentState == state.Done ) { setState(state.Init  ); SetCompleted(task.Success); }
      else throw new NotImplementedException("Unexpected state");
    }
  }

  /// <summary>
  /// Set (normal) completion state of controls (Done or Failed)
  /// </summary>
  public override void SetCompleted(bool success = true)
  {
    // Clears the info label and completes while holding the completion lock that the stream
    // handlers check.
    completion.Locked(()=>
                      {
                        Controls.Info.Caption = "";

                        base.SetCompleted(success);
                      });
  }

  void setState(state State)
  {
    currentState = State;

    // With auto retry the button shows "Retrying..." and stays disabled; without it the user
    // retries or aborts.
    Controls.Start.Caption = State switch { state.Error   => EnableAutoRetry ? "Retrying..." : "Retry",
                                            state.Done    => "Ok",
                                            state.Running => "Running",
                                            _             => initButtonCaption};

    // Start is disabled while Running, and also in Error when auto retry is on, because the retry
    // happens without the user.
    Controls.Start.IsEnabled = State switch { state.Running => false,
                                              state.Error   => !EnableAutoRetry,
                                              _             => true};

    // Abort is shown only while the task is running or failing, the two states that can still be
    // cancelled.
    Controls.Abort.IsVisible = State switch { state.Running => true,
                                              state.Error   => true,
                                              _             => false};
  }
}
