/*
 * Turns a tab control's selection into a stream of values. Each constructor maps the current
 * selection, by index or by tab name, to seed the subject, then pushes a newly mapped value
 * whenever the selected index changes.
 */
using System.Windows.Forms;
using NorleRo.Processing;

namespace DevUI.ControlObservables;

class TabEmitter<TType> : IEmitter<TType>
{
  EmitterSubject<TType> _subject;
  public TType LastElement => _subject.LastElement;

  public IObservable<TType> Stream => _subject.Stream;

  public TabEmitter(TabControl tab, Func<int, TType> selectFunc)
  {
    _subject = new EmitterSubject<TType>(selectFunc(tab.SelectedIndex));
    
    tab.SelectedIndexChanged += (ss, ee) => 
    {
      _subject.OnNext(selectFunc(tab.SelectedIndex)); 
    };
  }

  public TabEmitter(TabControl tab, Func<string, TType> selectFunc)
  {
    _subject = new(selectFunc(tab.SelectedTab!.Name));
    tab.SelectedIndexChanged += (ss, ee) => 
    {
       _subject.OnNext(selectFunc(tab.SelectedTab.Name));
    };
  }
}
