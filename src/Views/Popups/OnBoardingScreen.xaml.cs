/*
 * Shows a popup that walks through a fixed list of six onboarding slides, each an image, title and
 * description, one at a time. The previous and next buttons change the position by one and redraw
 * through ShowSlide. The fifth slide also shows a dark-mode switch that applies the app theme and
 * saves it in Preferences. The last slide shows a checkbox, and closing the popup saves an
 * onboarding-seen flag.
 */
using Microsoft.Maui.Storage;


namespace MINOVO.Views.Popups;

public partial class OnBoardingScreen : CommunityToolkit.Maui.Views.Popup
{
    public List<string> ThemeImages { get; set; } = new List<string>
    {
        "theme_dark.png",
        "theme_light.png"
    };
    /// <summary>
    /// Index of the slide on screen, kept within 0 to slides.Count - 1 by the button handlers.
    /// </summary>
    private int currentIndex = 0;
    private readonly List<(string image, string title, string description)> slides = new()
{
    ("slide1.jpg", "Bienvenue dans JALMEVAN Hymn", "Explorez une bibliothèque complète de cantiques inspirés, accessibles partout dans le monde."),
    ("slide2.jpg", "Téléchargez et écoutez hors ligne", "Enregistrez vos chants préférés et profitez-en même sans connexion internet."),
    ("slide3.jpg", "Chantez en groupe, vivez l’unité", "Synchronisez vos écoutes pour chanter en famille, en cellule ou entre amis, partout où vous êtes."),
    ("slide4.png", "Mode Karaoké Interactif", "Affichez les paroles pendant la lecture pour apprendre, chanter et adorer plus facilement."),
    ("theme_dark.png", "Thème de l'application", "Choisissez entre le mode clair ou sombre pour adapter l’apparence à votre goût."),
    ("spla.png", "C’est parti !", "Vous êtes prêt à découvrir les cantiques du JALMEVAN.")
};

    public OnBoardingScreen()
    {
        InitializeComponent();
        ShowSlide(currentIndex);
    }
    /// <summary>
    /// Sets currentIndex itself, so the caller only needs a valid index. At the ends the matching
    /// button is disabled: with six slides, index 5 gives 5 &lt; 5 false, so Next turns off.
    /// </summary>
    private void ShowSlide(int index)
    {
        currentIndex = index;
        SlideImage.Source = slides[index].image;
        SlideImage.IsVisible = true;
        SlideText.Text = slides[index].title;
        SlideTextd.Text = slides[index].description;

        PrevButton.IsEnabled = index > 0;
        NextButton.IsEnabled = index < slides.Count - 1;
        // Index 4 is tied to the theme slide here and below, so reordering slides means updating
        // both checks.
        themeSelector.IsVisible = index == 4;

        if (index == 4)
        {
            // When the user has picked no theme, the system's requested theme sets the switch's
            // starting position.
            bool isDark = Application.Current?.UserAppTheme == AppTheme.Dark
                          || (Application.Current?.UserAppTheme == AppTheme.Unspecified
                              && Application.Current?.RequestedTheme == AppTheme.Dark);

            ThemeSwitch.IsToggled = isDark;
        }
        NoShowAgainCheckBox.IsVisible = index == slides.Count - 1;
    }

    private void ThemeSwitch_Toggled(object sender, ToggledEventArgs e)
    {
        bool isDark = e.Value;

        // Returns early when the app theme already matches the switch, so no preference is
        // written.
        if (Application.Current?.UserAppTheme == (isDark ? AppTheme.Dark : AppTheme.Light))
            return;

        Preferences.Set("isDarkMode", isDark);
        if (Application.Current != null)
            Application.Current.UserAppTheme = isDark ? AppTheme.Dark : AppTheme.Light;
    }



    private void OnPrevClicked(object sender, EventArgs e)
    {
        if (currentIndex > 0)
        {
            currentIndex--;
            ShowSlide(currentIndex);
        }
    }

    private void OnNextClicked(object sender, EventArgs e)
    {
        if (currentIndex < slides.Count - 1)
        {
            currentIndex++;
            ShowSlide(currentIndex);
        }
    }

    private void OnCloseClicked(object sender, EventArgs e)
    {
        // Written on every close, whatever the checkbox shows.
        Preferences.Set("HasSeenOnboarding", true);
        this.Close();
    }

}
