/*
 * Shows one hymn's title, lyrics, author and collection reference in French or English, chosen by
 * two Shell query parameters, with heart, audio, zoom, slideshow and back controls. Setting
 * SelectedHymn and OnAppearing both run LoadHymnDetails, which fills the labels only once a hymn
 * and a non-empty language are both present, so the order in which Shell assigns the two
 * parameters does not matter by the time the page appears. Font size, font family, background
 * image and theme are read from Preferences on each load. An ImageSelected message from
 * ImageSelectionPage writes the background preference and reloads. A heart tap flips Liked on the
 * hymn object and saves it through HymnDataBase.
 */
using CommunityToolkit.Maui.Views;

namespace MINOVO.Views.Pages.Cantique.read;

[QueryProperty(nameof(SelectedHymn), nameof(SelectedHymn))]
[QueryProperty(nameof(SelectedLanguage), nameof(SelectedLanguage))]
public partial class SinggingwithoutSongPage : ContentPage
{
    /// <summary>
    /// The SelectedHymn setter stores the same object in both hymn fields; the heart methods read
    /// currentHymn, while the label code reads the property.
    /// </summary>
    private Models.Hymns selectedHymn;
    public string SelectedLanguage { get; set; }
    private Models.Hymns currentHymn;
    /// <summary>
    /// Scroll state: the previous vertical offset and whether the bottom bar counts as shown,
    /// compared on each scroll event.
    /// </summary>
    private double lastScrollY;
    private bool bottomBarVisible = true;
    private bool animationInProgress;
    public Models.Hymns SelectedHymn
    {
        get => selectedHymn;
        set
        {
            selectedHymn = value;
            currentHymn = value;
            // If SelectedLanguage has not been assigned yet, this load does nothing and
            // OnAppearing fills the labels later.
            LoadHymnDetails();
            UpdateHeartUI();
        }

    }
    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        // Removes the subscription that the constructor made for this page instance, so the
        // handler stops touching this page's controls once it leaves the screen.
        MessagingCenter.Unsubscribe<ImageSelectionPage, string>(this, "ImageSelected");
    }
    public SinggingwithoutSongPage()
    {
        InitializeComponent();
        // Hides Shell's tab bar for this page, and sets the page as its own BindingContext so the
        // XAML can bind to its properties.
        Shell.SetTabBarIsVisible(this, false);
        BindingContext = this;
        loadToolBar();
        MessagingCenter.Subscribe<ImageSelectionPage, string>(this, "ImageSelected", (sender, imageName) =>
        {
            Preferences.Set("BackgroundImage", imageName);
            // "Aucun" clears the background; any other name is used as the image source exactly as
            // given, without adding a file extension.
            if (imageName == "Aucun")
            {
                backgroundImage.Source = null;
                backgroundImage.Opacity = 0.0;
            }
            else
            {
                backgroundImage.Source = imageName;
                backgroundImage.Opacity = 0.5;
            }
            LoadHymnDetails();
        });
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        LoadHymnDetails();
        UpdateHeartUI();
        // "motif" is the default when no background was chosen. This block runs after
        // LoadHymnDetails, so its source with ".png" appended and its 0.2 opacity are what stand
        // once the page appears.
        string savedImage = Preferences.Get("BackgroundImage", "motif");
        if (savedImage == "Aucun")
        {
            backgroundImage.Source = null;
            backgroundImage.Opacity = 0;
        }
        else
        {
            backgroundImage.Source = savedImage + ".png";
            backgroundImage.Opacity = 0.2;
        }
    }

    private void LoadHymnDetails()
    {
        // Nothing on the page changes while either input is missing.
        if (SelectedHymn != null && !string.IsNullOrEmpty(SelectedLanguage))
        {
            // The comparison is case-sensitive: "FR" picks the French fields, while any other
            // value, including "fr", picks the English ones; blank text falls back to "Inconnu" or
            // "Unknown".
            hymnTitleLabel.Text = SelectedLanguage == "FR"
              ? (!string.IsNullOrWhiteSpace(SelectedHymn.TitleFR) ? SelectedHymn.TitleFR : "Inconnu")
              : (!string.IsNullOrWhiteSpace(SelectedHymn.TitleEN) ? SelectedHymn.TitleEN : "Unknown");

            hymnContentLabel.Text = SelectedLanguage == "FR"
                ? (!string.IsNullOrWhiteSpace(SelectedHymn.LyricsFR) ? SelectedHymn.LyricsFR : "Inconnu")
                : (!string.IsNullOrWhiteSpace(SelectedHymn.LyricsEN) ? SelectedHymn.LyricsEN : "Unknown");
            // Upper-casing lets "cv" match "CV"; a null Reference becomes an empty prefix and
            // falls through to the "Autre"/"Other" label.
            string prefix = SelectedHymn.Reference?.ToUpperInvariant() ?? "";

            string reference = SelectedLanguage == "FR"
                ? (prefix == "CV"
                    ? "Christ est Vainqueur - " + SelectedHymn.NumFormatted
                    : prefix == "RMS"
                        ? "Rendons Ministère au Seigneur - " + SelectedHymn.NumFormatted
                        : "Autre - " + SelectedHymn.NumFormatted)
                : (prefix == "CV"
                    ? "Christ is Victor - " + SelectedHymn.NumFormatted
                    : prefix == "RMS"
                        ? "Render Ministry to the Lord - " + SelectedHymn.NumFormatted
                        : "Other - " + SelectedHymn.NumFormatted);
            hymnReferenceLabel.Text = reference;
            Author.Text = SelectedLanguage == "FR" ? (!string.IsNullOrWhiteSpace(selectedHymn.AuthorFr) ? selectedHymn.AuthorFr : "Inconnu") : (!string.IsNullOrWhiteSpace(selectedHymn.AuthorEn) ? selectedHymn.AuthorEn : "Unknown");
            // Colorer le cœur si liké
            heartLabel.TextColor = SelectedHymn.Liked ? Colors.Red : Colors.Gray;
            bool isDark = Preferences.Get("isDarkMode", true);
            back.Source = isDark ? "backicon.png" : "back_light.png";
            // A blank link for the chosen language disables the audio image and dims it to 0.3
            // opacity, so OnAudioImageTapped cannot fire.
            string audioUrl = SelectedLanguage == "FR" ? selectedHymn.AudioLinkFr : selectedHymn.AudioLinkEn;
            bool hasAudio = !string.IsNullOrWhiteSpace(audioUrl);

            // Activer ou désactiver l’image audio
            audio.IsEnabled = hasAudio;
            audio.Opacity = hasAudio ? 1.0 : 0.3;
            //taillage du text
            double savedSize = Preferences.Get("PreferredFontSize", 17.0);
            hymnContentLabel.FontSize = savedSize;

            //chagement de police
            var savedFont = Preferences.Get("PreferredFontFamily", "Inria Serif");
            hymnContentLabel.FontFamily = savedFont;


            string openimage = Preferences.Get("BackgroundImage", "motif");
            if (openimage == "Aucun")
            {
                backgroundImage.Source = null;
                backgroundImage.Opacity = 0.0;
            }
            else
            {
                backgroundImage.Source = openimage;
                backgroundImage.Opacity = 0.5;
            }

        }
    }
   
    /// <summary>
    /// The information popup is awaited first, so the audio popup opens only after it closes; it is
    /// skipped once HideAudioInfoPopup is true.
    /// </summary>
    private async void OnAudioImageTapped(object sender, EventArgs e)
    {
        // Affiche le popup d'information audio si la préférence n'est pas définie à cacher
        if (!Preferences.Get("HideAudioInfoPopup", false)) // "HideAudioInfoPopup" est la clé de préférence
        {
            var popup = new AudioInfoPopup();
            await this.ShowPopupAsync(popup); // 'this' est la page actuelle
        }
        // Si SelectedHymn et SelectedLanguage sont valides, ouvre SinggingWithAudioPopup
        if (SelectedHymn != null && !string.IsNullOrEmpty(SelectedLanguage))
        {
            var popup = new Pages.Cantique.Sing.SinggingWithAudioPopup(SelectedHymn, SelectedLanguage); // Utilise ton popup existant
            // Shown on Shell's current page rather than directly on this page.
            await Shell.Current.CurrentPage.ShowPopupAsync(popup);
        }
    }

    /// <summary>
    /// ".." pops back to the previous page in Shell's navigation stack.
    /// </summary>
    private async void OnBackImageTapped(object sender, TappedEventArgs e) => await Shell.Current.GoToAsync("..");


    /// <summary>
    /// The heart tap waits for this pulse before its own; the other callers do not wait.
    /// </summary>
    public async Task UpdateHeartUI()
    {
        if (currentHymn == null) return;
        
        await heartLabel.ScaleTo(1.5, 100, Easing.CubicIn);
        heartLabel.TextColor = currentHymn.Liked ? Colors.Red : Colors.Gray;
        await heartLabel.ScaleTo(1.0, 100, Easing.CubicOut);
    }
    /// <summary>
    /// Returns on a null hymn before flipping Liked, so nothing is saved without a hymn.
    /// </summary>
    private async void OnHeartTapped(object sender, EventArgs e)
    {
        if (currentHymn == null) return;

        // Inverse l'état local
        currentHymn.Liked = !currentHymn.Liked;
        //Mettre à jour la couleur du cœur
        await UpdateHeartUI();

        // Animation de zoom avant
        await heartLabel.ScaleTo(1.5, 100, Easing.CubicIn);
        heartLabel.TextColor = currentHymn.Liked ? Colors.Red : Colors.Gray;
        await heartLabel.ScaleTo(1.0, 100, Easing.CubicOut);

        // Sauvegarde dans la base de données
        var dbService = new datas.HymnDataBase();
        // The change is kept in memory on the hymn object first and written to storage only after
        // both scale pulses finish.
        await dbService.SaveHymnAsync(currentHymn);
    }
    private async void OnFollowUsClicked(object sender, EventArgs e)
    {
        var uri = new Uri("https://hymnbook.example/");
        await Launcher.Default.OpenAsync(uri);
    }

    /// <summary>
    /// Starts at 20 whatever size LoadHymnDetails applied, so the first zoom-in gives 22 even when
    /// 17 was saved.
    /// </summary>
    double currentFontSize = 20;

    private void OnZoomInTapped(object sender, System.EventArgs e)
    {
        currentFontSize += 2;
        hymnContentLabel.FontSize = currentFontSize;
    }

    private void OnZoomOutTapped(object sender, System.EventArgs e)
    {
        // Steps of 2 from 20 stop at 10: at 12 the size drops to 10, and at 10 it stays.
        if (currentFontSize > 10)
            currentFontSize -= 2;

        hymnContentLabel.FontSize = currentFontSize;
    }
    private void loadToolBar()
    {
        bool isDark = Preferences.Get("isDarkMode", true);
        if (isDark)
        {
            diapo.Source = "presentation_white.png";
            zoom_in.Source = "zoom_in_white.png";
            zoom_out.Source = "zoom_out_white.png";
        }
        else
        {
            diapo.Source = "presentation_white.png";
            zoom_in.Source = "zoom_in_white.png";
            zoom_out.Source = "zoom_out_white.png";
        }
    }
    private async void OnScrollViewScrolled(object sender, ScrolledEventArgs e)
    {
        if (animationInProgress) return;

        var scroll = e.ScrollY;

        // An offset change counts only when it is more than 10 from the previous event: from 100,
        // an offset of 111 hides the bar and 105 does nothing. Because lastScrollY is updated on
        // every event, steady movement of 10 or less per event never switches the state.
        if (scroll > lastScrollY + 10 && bottomBarVisible)
        {
            animationInProgress = true;
            Shell.SetTabBarIsVisible(this, false);
            bottomBarVisible = false;
            animationInProgress = false;
        }
        else if (scroll < lastScrollY - 10 && !bottomBarVisible)
        {
            animationInProgress = true;
            Shell.SetTabBarBackgroundColor(this, Color.FromArgb("#F5EEE6"));
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetTabBarForegroundColor(this, Color.FromArgb("#F5EEE6"));
            bottomBarVisible = true;
            animationInProgress = false;
        }

        lastScrollY = scroll;
    }
    private void OnDiapoTapped(object sender, EventArgs e)
    {
        // Passes the lyrics as currently displayed, or an empty string when the label has no text.
        var popup = new SlidePage(hymnContentLabel.Text ?? "");
        this.ShowPopup(popup);
    }
}
