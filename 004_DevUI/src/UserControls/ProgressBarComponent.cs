/*
 * Shows a Progress value on a progress-bar panel as a bar position, a percent caption and, when a
 * title is set, a "title [current/end]" line. SetCompleted forces the bar to full and the caption
 * to 100 %.
 */
using NorleRo;
using NorleRo.Classes;
using NorleRo.Generics;

namespace DevUI.UserControls
{
  public class ProgressBarComponent : Component
  {
    private readonly IProgressBarPanel panel;

    public Optional<string> Title { get; } = new();
    
    public ProgressBarComponent(IProgressBarPanel panel, string name = "")
    {
      this.panel = panel;
      if (name != "") Title.Value = name;
    }

    public void SetCompleted()
    {
      panel.SetProgress(1, 1);
      panel.ProgressInfo .Caption = "";
      panel.ProgressValue.Caption = "100 %";    
    }

    public void SetProgress(Progress progress)
    {
      // Progress is measured from Start. An empty or reversed range becomes 1 so the bar always
      // has a positive maximum.
      var range = progress.End - progress.Start;
      var pos   = progress.Current - progress.Start;

      if (range <= 0)
        range = 1;

      // Example: Start 10, End 20, Current 19 gives range 10 and pos 9; 9 >= 9, so pos becomes 10
      // and the bar is full.
      if (pos >= range - 1)
        pos = range; // make sure 100% doesn't wait for the completion of next end-start item.

      panel.ProgressValue.Caption = progress.AsFriendlyPercent(0);  
      panel.SetProgress(pos, range);

      if (Title.HasValue)
        panel.ProgressInfo.Caption = $"{Title.Value} [{progress.Current}/{progress.End}]";
    }
  }
}
