// Part of the phone stand-in: the app's main thread. One thread runs the work posted to it and
// counts the async void methods still running, so the host knows when the app is done.
namespace Phone;

public class Looper : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    readonly Queue<Action> _queue = new();
    readonly Thread _thread = Thread.CurrentThread;
    int _running;

    public bool IsDispatchRequired => Thread.CurrentThread != _thread;

    public IDispatcher GetForCurrentThread() => this;

    public bool Dispatch(Action action)
    {
        Post(_ => action(), null);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => Dispatch(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => throw new NotSupportedException("The phone stand-in has no timers.");

    public override void Post(SendOrPostCallback callback, object? state)
    {
        lock (_queue)
        {
            _queue.Enqueue(() => callback(state));
            Monitor.Pulse(_queue);
        }
    }

    public override void OperationStarted()
    {
        lock (_queue)
            _running++;
    }

    public override void OperationCompleted()
    {
        lock (_queue)
        {
            _running--;
            Monitor.Pulse(_queue);
        }
    }

    /// <summary>
    /// Runs posted work on this thread until the queue is empty and no async void method runs.
    /// </summary>
    public void RunUntilIdle(TimeSpan timeout)
    {
        SetSynchronizationContext(this);
        var deadline = DateTime.UtcNow + timeout;
        while (true)
        {
            Action work;
            lock (_queue)
            {
                while (_queue.Count == 0)
                {
                    if (_running == 0)
                        return;
                    if (!Monitor.Wait(_queue, deadline - DateTime.UtcNow > TimeSpan.Zero ? deadline - DateTime.UtcNow : TimeSpan.Zero))
                        throw new TimeoutException("The app did not finish in " + timeout);
                }
                work = _queue.Dequeue();
            }
            work();
        }
    }
}
