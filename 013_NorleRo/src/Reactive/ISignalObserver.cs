/*
 * Named content observer that is notified through a parameterless OnSignal call.
 */
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Reactive;
using NorleRo.Interfaces;
using System.Reactive.Linq;
using NorleRo.CleanUp;

namespace NorleRo.Reactive;

public interface ISignalObserver:Future.IContentObserver, IHasName
{
    void OnSignal();
}
