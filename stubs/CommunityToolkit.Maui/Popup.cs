// Stand-in for CommunityToolkit.Maui's Popup, which is not served here: a view shown over the
// current page until Close() is called. Only what the app calls, plus the list a host reads to
// draw the open popups.
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]

namespace CommunityToolkit.Maui.Views;

public class Popup : ContentView
{
    public static readonly BindableProperty ColorProperty =
        BindableProperty.Create(nameof(Color), typeof(Color), typeof(Popup), Colors.White);

    public static readonly BindableProperty CanBeDismissedByTappingOutsideOfPopupProperty =
        BindableProperty.Create(nameof(CanBeDismissedByTappingOutsideOfPopup), typeof(bool), typeof(Popup), true);

    /// <summary>The popups now open, oldest first; a host draws them over the page.</summary>
    public static List<Popup> Open { get; } = new();

    readonly TaskCompletionSource<object?> closed = new();

    public Color Color
    {
        get => (Color)GetValue(ColorProperty);
        set => SetValue(ColorProperty, value);
    }

    public bool CanBeDismissedByTappingOutsideOfPopup
    {
        get => (bool)GetValue(CanBeDismissedByTappingOutsideOfPopupProperty);
        set => SetValue(CanBeDismissedByTappingOutsideOfPopupProperty, value);
    }

    internal Task<object?> Show(Page page)
    {
        Parent = page;
        Open.Add(this);
        return closed.Task;
    }

    public void Close(object? result = null)
    {
        Open.Remove(this);
        closed.TrySetResult(result);
    }
}
