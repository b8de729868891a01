/*
 * Shows the progress of device access tasks as text in a string property. Every task started by
 * the given control goes into a short timed buffer, and each change to that buffer rewrites the
 * text as a chain of task names and states. A failure takes over the text in orange-red for
 * ErrorDuration, and task updates are ignored during that time. Afterwards the running chain is
 * shown again, or the text is cleared. The subscriptions last until the printer is disposed.
 */
using System.Drawing;
using System.Reactive.Subjects;
using DevUI.Formating;
using DevUI.WinForms;
using DallaDex.Communication;
using DallaDex.Processing;
using IDeviceAccessTask = DallaDex.Communication.IDeviceAccessTask;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Threading;

namespace DevUI.UserControls;

public class AccessTaskPrinter : DisposableObject
{
    public TimeSpan ErrorDuration { get; set; } = TimeSpan.FromSeconds(5);
    public bool NoAutoClearLastEvent { get; set; } = false;

    /// <summary>
    /// Wraps the label's Caption in a property so both constructors share one output path.
    /// </summary>
    public AccessTaskPrinter(ILabel label, IDeviceAccessControl taskSpawn) :
        this(new Property<string>(() => label.Caption, val => label.Caption = val), taskSpawn)
    {
    }

    public AccessTaskPrinter(IProperty<string> output, IDeviceAccessControl taskSpawn)
    {
        TaskControl control = new();
        // True while any buffered task has not completed; it drives both the polling loop and the
        // choice made after an error.
        Func<bool> stillRunning = () => control.Tasks.Value.Any(t => !t.HasCompleted);
        var id = 0;
        var error = false;
        Action printTask = async () =>
        {
            if (error)
                return;
            var tasks = control.Tasks.Value;
            // Each call takes a new id, so an older call sees the id move on and stops polling;
            // only the latest update may clear the text.
            var myID = ++id;
            printTasks(tasks, output);
            // Polls every 500 ms until all buffered tasks complete, then clears unless a newer
            // update, an error or NoAutoClearLastEvent intervenes.
            while (id == myID && stillRunning())
                await Timers.WaitAsync(500);

            if (id == myID && !error && !NoAutoClearLastEvent)
                output.Value = "";
        };
        var taskUpdates = control.Tasks.Subscribe(_ => printTask());

        var errorUpdates = control.Errors.Subscribe(async err =>
        {
            error = true;
            printError(err, output);
            // While error is set, printTask returns early, so the error text stays for
            // ErrorDuration; afterwards the chain is reprinted if tasks still run.
            await Timers.WaitAsync(ErrorDuration);
            error = false;
            if (!stillRunning())
            {
                if (!NoAutoClearLastEvent)
                    output.Value = "";
            }
            else
                printTask();
        });


        Disposables.Collect(
            errorUpdates, taskUpdates,
            taskSpawn.StartedTasks.Subscribe(control.AddTask)
        ).DisposeWith(this);
    }

    private void printError((IDeviceAccessTask, Exception) error, IProperty<string> label)
    {
        label.Value = (string)new FormatedString($"Error : {error.Item1.Name} -> {error.Item2.Message}").Colored(Color.OrangeRed);
    }

    private string taskName(IDeviceAccessTask task)
    {
        Func<IDeviceAccessTask, string> status = b => !b.HasCompleted ? "Running" : b.Success ? "Done" : "Failed";
        return $"{task.Name} : {status(task)}";
    }

    private void printTasks(IEnumerable<IDeviceAccessTask> tasks, IProperty<string> label)
    {
        var text = string.Join(" > ", tasks.Select(taskName));
        // Above 200 characters only the last task is shown, so a long chain collapses to something
        // like "Name : Running".
        if (text.Length > 200)
            text = taskName(tasks.Last());
        label.Value = text;
    }


    private class TaskControl
    {
        public Subject<(IDeviceAccessTask, Exception)> Errors = new();
        public Changeable<IEnumerable<IDeviceAccessTask>> Tasks = new(Enumerable.Empty<IDeviceAccessTask>());
        /// <summary>
        /// Buffer settings are a 2-second window and size 3, with KeepAlive true for any task that
        /// has not completed yet.
        /// </summary>
        private TimedValueBuffer<IDeviceAccessTask> messages = new()
        {
            Window = TimeSpan.FromSeconds(2),
            Size = 3,
            KeepAlive = timed => !timed.Value.HasCompleted
        };

        public void AddTask(IDeviceAccessTask task)
        {
            messages.Add(task);

            // A task that has already failed when added only raises an error; it is buffered, but
            // no task update is published for it.
            if (task.HasCompleted && task.Failure.HasValue)
            {
                Errors.OnNext((task, task.Failure.Value));
                return;
            }

            NotifyChanged();
            // For a still-running task, publish now and again on completion; a later failure also
            // goes to Errors.
            task
                .OnFailure(ex => Errors.OnNext((task, ex)))
                .OnCompleted(NotifyChanged);
        }

        private void NotifyChanged()
        {
            Tasks.Value = messages;
        }
    }
}
