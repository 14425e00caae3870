/*
 * Settings page that saves each choice in Preferences under string keys and opens the language
 * popup and the background picker.
 */
using System.Globalization;
using MINOVO.Views.Popups;

namespace MINOVO.Views.Pages;

public partial class SettingPage : ContentPage
{
    public SettingPage()
    {
        InitializeComponent();
        DarkModeSwitch.IsToggled = Preferences.Get("isDarkMode", false);
    }

    /// <summary>
    /// Applies the saved "isDarkMode" choice to the whole app.
    /// </summary>
    public void LoadTheme()
    {
        Application.Current.UserAppTheme = Preferences.Get("isDarkMode", false) ? AppTheme.Dark : AppTheme.Light;
    }

    private void OnDarkModeToggled(object sender, ToggledEventArgs e)
    {
        Preferences.Set("isDarkMode", e.Value);
        LoadTheme();
    }

    private void OnLanguageTapped(object sender, TappedEventArgs e)
    {
        this.ShowPopup(new AdvencedLanguageSelectorPopup(null));
    }

    /// <summary>
    /// The reading page reads "PreferredFontSize" for the lyrics.
    /// </summary>
    private void OnTextSizeClicked(object sender, EventArgs e)
    {
        // CommandParameter must be a string number; the invariant culture makes "18.5" parse the
        // same on a French-language phone.
        var size = double.Parse((string)((Button)sender).CommandParameter, CultureInfo.InvariantCulture);
        Preferences.Set("PreferredFontSize", size);
    }

    private void OnFontClicked(object sender, EventArgs e)
    {
        // The button's visible text is saved as the font family name.
        Preferences.Set("PreferredFontFamily", ((Button)sender).Text);
    }

    private async void OnBackgroundTapped(object sender, TappedEventArgs e)
    {
        // Opens the route registered in AppShell; ImageSelectionPage saves the choice and
        // navigates back.
        await Shell.Current.GoToAsync("ImageSelectionPage");
    }
}
