/*
 * Shows a popup with a hymn's English and French titles and reports the chosen language through a
 * callback. French or English passes "FR" or "EN" to it before closing; cancelling closes without
 * calling it.
 */
using MINOVO.Models;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Graphics;

namespace MINOVO.Views.Popups;

public partial class LanguageSelectionPopup : Popup
{
    private readonly Hymns _hymn;
    private readonly Action<string> _onLanguageSelected;

    public LanguageSelectionPopup(Hymns hymn, Action<string> onLanguageSelected)
    {
        InitializeComponent();
        _hymn = hymn;
        hymnTitleEn.Text = _hymn.TitleEN; 
        hymnTitleFr.Text = _hymn.TitleFR;
        _onLanguageSelected = onLanguageSelected;
    }

    private void OnFrenchSelected(object sender, EventArgs e)
    {
        // A null callback is skipped by the null-conditional call, and the popup still closes.
        _onLanguageSelected?.Invoke("FR");
        Close();
    }

    private void OnEnglishSelected(object sender, EventArgs e)
    {
        _onLanguageSelected?.Invoke("EN");
        Close();
    }

    private void OnCancel(object sender, EventArgs e)
    {
        Close();
    }
}
