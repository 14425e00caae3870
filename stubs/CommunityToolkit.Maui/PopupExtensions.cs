// Stand-in for CommunityToolkit.Maui's popup extensions, which are not served here.
using CommunityToolkit.Maui.Views;

namespace CommunityToolkit.Maui.Extensions;

public static class PopupExtensions
{
    public static void ShowPopup(this Page page, Popup popup) => popup.Show(page);

    /// <summary>Completes when the popup closes, with the result passed to Close.</summary>
    public static Task<object?> ShowPopupAsync(this Page page, Popup popup) => popup.Show(page);
}
