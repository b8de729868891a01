/*
 * Generic state holder: switch to a state and read the current one.
 */
using DevUI.WinForms;

namespace DevUI.UserControls.DataDownload;

public interface IStateMachine<TStateEnum>
{
    void SwitchState(TStateEnum state);
    TStateEnum CurrentState { get; }
}
