// Part of the phone stand-in: the phone's one UI thread. The app's work, its awaits, its
// dispatches all run here, one item at a time, as on a device.
namespace Phone;

sealed class MainThread : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    readonly System.Collections.Concurrent.BlockingCollection<Action> queue = new();
    readonly Thread thread;

    public MainThread()
    {
        thread = new Thread(Loop) { IsBackground = true, Name = "main" };
        thread.Start();
    }

    void Loop()
    {
        SetSynchronizationContext(this);
        foreach (var work in queue.GetConsumingEnumerable())
        {
            try { work(); }
            catch (Exception e) { Console.WriteLine($"[error] {e.GetType().Name}: {e.Message}"); }
        }
    }

    /// <summary>Runs the function on the main thread and waits for the task it returns.</summary>
    public T Invoke<T>(Func<Task<T>> function)
    {
        var done = new TaskCompletionSource<T>();
        queue.Add(async () =>
        {
            try { done.SetResult(await function()); }
            catch (Exception e) { done.SetException(e); }
        });
        return done.Task.GetAwaiter().GetResult();
    }

    public T Invoke<T>(Func<T> function) => Invoke(() => Task.FromResult(function()));

    public override void Post(SendOrPostCallback d, object? state) => queue.Add(() => d(state));

    public override void Send(SendOrPostCallback d, object? state) => Invoke(() => { d(state); return true; });

    public override SynchronizationContext CreateCopy() => this;

    public bool IsDispatchRequired => Thread.CurrentThread != thread;

    public bool Dispatch(Action action)
    {
        queue.Add(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => Dispatch(action));
        return true;
    }

    /// <summary>Nothing in the app or in MAUI asks the phone for a timer.</summary>
    public IDispatcherTimer CreateTimer() => throw new NotSupportedException();

    public IDispatcher GetForCurrentThread() => this;
}
