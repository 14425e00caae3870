/*
 * A popup for choosing French or English: each choice sets the shared language, passes its code to
 * the caller's callback, then closes, while cancel only closes.
 */
using CommunityToolkit.Maui.Views;
using MINOVO.Resources.Language;

namespace MINOVO.Views.Popups;

public partial class AdvencedLanguageSelectorPopup : Popup
{
    private readonly Action<string> _onLanguageSelected;

    public AdvencedLanguageSelectorPopup(Action<string> onLanguageSelected)
    {
        InitializeComponent();
        // May be null; the handlers then skip the callback.
        _onLanguageSelected = onLanguageSelected;
    }

    private void OnFrenchSelected(object sender, EventArgs e)
    {
        // The language is set before the callback runs, so the caller already sees it applied.
        LanguageManager.Instance.SetLanguage("FR");
        _onLanguageSelected?.Invoke("FR");
        Close();
    }

    private void OnEnglishSelected(object sender, EventArgs e)
    {
        LanguageManager.Instance.SetLanguage("EN");
        _onLanguageSelected?.Invoke("EN");
        Close();
    }

    private void OnCancel(object sender, EventArgs e)
    {
        Close();
    }
}
