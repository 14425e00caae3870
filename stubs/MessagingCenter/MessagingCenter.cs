// Stand-in for Microsoft.Maui.Controls.MessagingCenter, which Microsoft.Maui.Controls 10.0.100
// keeps internal: the Subscribe/Send/Unsubscribe forms the app calls, delivering each message
// to the live subscribers of its sender type, message name and argument type.
namespace Microsoft.Maui.Controls;

public static class MessagingCenter
{
    record Subscription(WeakReference Subscriber, Type Sender, Type? Args, string Message, Action<object, object?> Callback);

    static readonly List<Subscription> subscriptions = new();

    public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback) where TSender : class
        => Add(subscriber, typeof(TSender), null, message, (s, _) => callback((TSender)s));

    public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback) where TSender : class
        => Add(subscriber, typeof(TSender), typeof(TArgs), message, (s, a) => callback((TSender)s, (TArgs)a!));

    public static void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class
    {
        lock (subscriptions)
            subscriptions.RemoveAll(s => s.Subscriber.Target == subscriber && s.Sender == typeof(TSender) && s.Args == typeof(TArgs) && s.Message == message);
    }

    public static void Send<TSender>(TSender sender, string message) where TSender : class
        => Deliver(sender, null, message, null);

    public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class
        => Deliver(sender, typeof(TArgs), message, args);

    static void Add(object subscriber, Type sender, Type? args, string message, Action<object, object?> callback)
    {
        lock (subscriptions)
            subscriptions.Add(new Subscription(new WeakReference(subscriber), sender, args, message, callback));
    }

    static void Deliver(object sender, Type? args, string message, object? value)
    {
        List<Subscription> targets;
        lock (subscriptions)
        {
            subscriptions.RemoveAll(s => !s.Subscriber.IsAlive);
            // A subscription here also receives messages from senders of derived types, as
            // IsInstanceOfType matches them; MAUI's MessagingCenter matches the sender type given
            // to Send exactly.
            targets = subscriptions.Where(s => s.Message == message && s.Args == args && s.Sender.IsInstanceOfType(sender)).ToList();
        }
        foreach (var target in targets)
            target.Callback(sender, value);
    }
}
