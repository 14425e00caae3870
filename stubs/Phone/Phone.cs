// Stands in for the phone, which does not run here. It starts the app from
// MauiProgram.CreateMauiApp() on one main thread with the device services of DeviceServices.cs,
// draws the current page and the popups over it as text, numbering what a finger can use, and
// carries out the commands a user types: tap, type, search, scroll, refresh, back, tab, net,
// wait, quit.
using System.Reflection;
using System.Text;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Handlers;

namespace Phone;

public sealed class Phone
{
    readonly MainThread main = new();
    readonly PhoneConnectivity connectivity;
    readonly List<Element> numbered = new();
    readonly Dictionary<ItemsView, Dictionary<object, View>> itemViews = new();
    readonly Dictionary<ItemsView, double> listOffsets = new();
    Window window = null!;
    Page? shownPage;

    /// <summary>How long the phone lets the app work after a command before drawing the screen.</summary>
    static readonly TimeSpan Settle = TimeSpan.FromMilliseconds(700);

    public Phone(string dataFolder)
    {
        connectivity = DeviceServices.Install(dataFolder);
        DispatcherProvider.SetCurrent(main);
        SynchronizationContext.SetSynchronizationContext(main);
        main.Invoke(() =>
        {
            var mauiApp = MINOVO.MauiProgram.CreateMauiApp();
            var context = new MauiContext(mauiApp.Services);
            var app = (IApplication)mauiApp.Services.GetRequiredService<IApplication>();
            app.Handler = new Handler<IApplication>(context);
            window = (Window)app.CreateWindow(new ActivationState(context));
            window.Handler = new Handler<IWindow>(context);
            return Appear();
        });
        Thread.Sleep(Settle);
    }

    /// <summary>Carries out one command and returns the screen after it.</summary>
    public string Run(string command)
    {
        var words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return Screen();
        string? answer;
        try
        {
            answer = main.Invoke(() => Do(words));
        }
        catch (Exception e)
        {
            answer = $"[error] {e.GetBaseException().Message}";
        }
        if (answer != null) Console.WriteLine(answer);
        main.Invoke(Appear);
        Thread.Sleep(words[0] == "wait" ? TimeSpan.FromSeconds(double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)) : Settle);
        return Screen();
    }

    async Task<string?> Do(string[] w)
    {
        int Number() => int.Parse(w[1]);
        Element Target() => Number() > 0 && Number() <= numbered.Count ? numbered[Number() - 1] : throw new ArgumentException($"no element {w[1]}");
        switch (w[0])
        {
            case "tap": return Tap(Target());
            case "type": ((InputView)Target()).Text = w.Length > 2 ? w[2] : ""; return null;
            case "search": ((SearchBar)Target()).OnSearchButtonPressed(); return null;
            case "scroll": Scroll(Target(), double.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture)); return null;
            case "refresh":
                var refreshView = Walk(CurrentPage()).OfType<RefreshView>().FirstOrDefault();
                if (refreshView == null) return "nothing to refresh here";
                refreshView.IsRefreshing = true;
                return null;
            case "back":
                var popup = Popup.Open.LastOrDefault();
                if (popup != null)
                {
                    if (!popup.CanBeDismissedByTappingOutsideOfPopup) return "this popup stays until it is closed";
                    popup.Close();
                }
                else if (Shell.Current.Navigation.NavigationStack.Count > 1) await Shell.Current.Navigation.PopAsync();
                else return "nothing to go back to";
                return null;
            case "tab":
                var tab = Shell.Current.Items.SelectMany(i => i.Items).SelectMany(s => s.Items)
                    .FirstOrDefault(c => string.Equals(c.Route, w[1], StringComparison.OrdinalIgnoreCase) || string.Equals(c.Title, w[1], StringComparison.OrdinalIgnoreCase));
                if (tab == null) return $"no tab {w[1]}";
                await Shell.Current.GoToAsync("//" + tab.Route);
                return null;
            case "net": connectivity.Switch(w[1] == "on"); return null;
            case "wait": return null;
            default: return $"unknown command {w[0]}";
        }
    }

    static string? Tap(Element element)
    {
        if (element is VisualElement { IsEnabled: false }) return "that is disabled";
        switch (element)
        {
            // SendClicked raises Clicked and runs the button's command, but raises no Pressed or
            // Released, which a finger on a device raises around the click.
            case Button button: button.SendClicked(); break;
            case ImageButton imageButton: imageButton.SendClicked(); break;
            case Switch toggle: toggle.IsToggled = !toggle.IsToggled; break;
            case CheckBox box: box.IsChecked = !box.IsChecked; break;
            case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                foreach (var gesture in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(gesture, [view, null]);
                break;
            default: return "nothing happens";
        }
        return null;
    }

    void Scroll(Element element, double y)
    {
        if (element is ScrollView scrollView) scrollView.SetScrolledPosition(0, y);
        else if (element is ItemsView list)
        {
            listOffsets.TryGetValue(list, out var last);
            listOffsets[list] = y;
            // Only the vertical offset and delta are filled; horizontal values and the visible
            // item indices stay at their defaults, unlike a device's list, which reports them on
            // each scroll.
            list.SendScrolled(new ItemsViewScrolledEventArgs { VerticalOffset = y, VerticalDelta = y - last });
        }
    }

    /// <summary>Raises Disappearing and Appearing when the page on screen has changed.</summary>
    Page Appear()
    {
        var page = CurrentPage();
        if (page != shownPage)
        {
            shownPage?.SendDisappearing();
            shownPage = page;
            page.SendAppearing();
        }
        return page;
    }

    /// <summary>The page on screen; a tab's page is made when the tab is first shown, as a Shell renderer does.</summary>
    Page CurrentPage()
    {
        if (Shell.Current?.CurrentItem?.CurrentItem?.CurrentItem is IShellContentController content)
            content.GetOrCreateContent();
        return Shell.Current?.CurrentPage ?? window.Page!;
    }

    /// <summary>Draws the current page and the popups over it.</summary>
    public string Screen() => main.Invoke(() =>
    {
        var page = Appear();
        numbered.Clear();
        var screen = new StringBuilder();
        var route = Shell.Current?.CurrentState?.Location?.ToString();
        screen.AppendLine($"=== {page.GetType().Name} ({route}) theme {Application.Current!.RequestedTheme} ===");
        if (Shell.Current != null && Shell.GetTabBarIsVisible(page))
            screen.AppendLine("tabs: " + string.Join(" | ", Shell.Current.CurrentItem.Items.Select(s => s == Shell.Current.CurrentItem.CurrentItem ? $"*{s.Title}*" : s.Title)));
        // A popup covers the page: only the popup on top can be used.
        var popups = Popup.Open.ToList();
        Draw(page, screen, "", popups.Count == 0);
        foreach (var popup in popups)
        {
            screen.AppendLine($"--- popup {popup.GetType().Name} ---");
            Draw(popup, screen, "", popup == popups[^1]);
        }
        screen.Append("===");
        return screen.ToString();
    });

    void Draw(Element element, StringBuilder screen, string indent, bool usable)
    {
        if (element is VisualElement { IsVisible: false }) return;
        var line = Describe(element);
        if (usable && IsUsable(element))
        {
            numbered.Add(element);
            line = $"[{numbered.Count}] {line ?? "(tap)"}";
        }
        if (line != null)
        {
            screen.AppendLine(indent + line);
            indent += "  ";
        }
        foreach (var child in Children(element))
            Draw(child, screen, indent, usable);
    }

    static bool IsUsable(Element element) => element is Button or ImageButton or Switch or CheckBox or InputView or ScrollView or ItemsView
        || element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

    static string? Describe(Element element)
    {
        var disabled = element is VisualElement { IsEnabled: false } ? " (disabled)" : "";
        return element switch
        {
            Label label => Glyphs(label.Text ?? label.FormattedText?.ToString() ?? "") + Font(label) + disabled,
            Button button => $"({button.Text}){disabled}",
            ImageButton imageButton => $"(image button {Source(imageButton.Source)})",
            Image image => $"[image {Source(image.Source)}]{disabled}",
            SearchBar search => $"(search \"{search.Text}\" {search.Placeholder})",
            InputView input => $"(entry \"{input.Text}\")",
            Switch toggle => $"(switch {(toggle.IsToggled ? "on" : "off")})",
            CheckBox box => $"(checkbox {(box.IsChecked ? "checked" : "unchecked")})",
            ActivityIndicator { IsRunning: true } => "(loading...)",
            WebView web => $"(web {(web.Source as UrlWebViewSource)?.Url})",
            MediaElement media => $"(media {media.Source} {media.CurrentState})",
            RefreshView { IsRefreshing: true } => "(refreshing...)",
            ItemsView => "(list)",
            ScrollView => "(scroll)",
            SwipeView => "(swipe for more)",
            _ => null,
        };
    }

    /// <summary>A text of several lines, such as lyrics, shows the font it is drawn in.</summary>
    static string Font(Label label) => label.Text?.Contains('\n') == true && label.FontSize > 0 ? $"  (font {label.FontFamily} {label.FontSize})" : "";

    /// <summary>Icon-font glyphs (private-use characters) show as their code.</summary>
    static string Glyphs(string text) =>
        string.Concat(text.Select(c => c is >= '\ue000' and <= '\uf8ff' ? $"<{(int)c:x4}>" : c.ToString()));

    static string? Source(ImageSource? source) => source switch
    {
        FileImageSource file => file.File,
        UriImageSource uri => uri.Uri?.ToString(),
        _ => null,
    };

    IEnumerable<Element> Children(Element element)
    {
        switch (element)
        {
            case ItemsView list:
                var items = list.ItemsSource?.Cast<object>().ToList() ?? [];
                if (list is StructuredItemsView { Header: View header }) yield return Parented(header, list);
                foreach (var item in items)
                    yield return ItemView(list, item);
                if (items.Count == 0 && list.EmptyView is View empty) yield return Parented(empty, list);
                if (items.Count == 0 && list.EmptyView is string text) yield return new Label { Text = text };
                if (list is StructuredItemsView { Footer: View footer }) yield return Parented(footer, list);
                break;
            case SwipeView swipe:
                yield return swipe.Content;
                foreach (var item in new[] { swipe.LeftItems, swipe.RightItems, swipe.TopItems, swipe.BottomItems }.SelectMany(i => i).OfType<SwipeItemView>())
                    yield return item;
                break;
            default:
                foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
                    yield return child;
                break;
        }
    }

    static View Parented(View view, Element parent)
    {
        view.Parent ??= parent;
        return view;
    }

    /// <summary>An item of a list, built once from the list's template, under the list.</summary>
    View ItemView(ItemsView list, object item)
    {
        if (!itemViews.TryGetValue(list, out var views))
            itemViews[list] = views = new(ReferenceEqualityComparer.Instance);
        if (!views.TryGetValue(item, out var view))
        {
            // Each item's view is made once, kept for the list's life and never recycled, and
            // every item is drawn, where a device's CollectionView builds views only for items in
            // sight and reuses them.
            var template = list.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, list) : list.ItemTemplate;
            view = template?.CreateContent() as View ?? new Label { Text = item.ToString() };
            view.BindingContext = item;
            view.Parent = list;
            views[item] = view;
        }
        return view;
    }

    static IEnumerable<Element> Walk(Element element) =>
        new[] { element }.Concat(((IVisualTreeElement)element).GetVisualChildren().OfType<Element>().SelectMany(Walk));

    /// <summary>
    /// The app's and the window's handler: gives the app's elements a MauiContext over the app's
    /// services, where animations find their IAnimationManager.
    /// </summary>
    sealed class Handler<T> : ElementHandler<T, object> where T : class, IElement
    {
        public Handler(IMauiContext context) : base(new PropertyMapper<T>())
        {
            SetMauiContext(context);
        }

        /// <summary>
        /// Returns a bare object, so the app and window get no native counterpart; on a device
        /// MAUI's handlers create the platform's own application and window objects here.
        /// </summary>
        protected override object CreatePlatformElement() => new();
    }
}
