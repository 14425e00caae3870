using Xunit;

namespace MINOVO.Tests;

/// <summary>The app's jobs from its start in the phone, offline.</summary>
public class AppTests
{
    [Fact]
    public void FirstStartShowsTheOnboardingUntilCommencer()
    {
        string folder;
        using (var phone = new PhoneSession())
        {
            folder = phone.DataFolder;
            Assert.Contains("--- popup OnBoardingScreen ---", phone.Screen);
            // Tap looks for the first screen line that contains the text, so this partial label
            // finds the onboarding's next button on each of the four slides.
            for (var slide = 0; slide < 4; slide++) phone.Tap("(Suivant");
            Assert.Contains("Thème de l'application", phone.Screen);
            // Tap returns the screen drawn after it, and its header line names the app's theme, so
            // turning the switch on shows Dark at once.
            Assert.Contains("theme Dark", phone.Tap("(switch off)"));
            phone.Tap("(Suivant");
            Assert.DoesNotContain("OnBoardingScreen", phone.Tap("(Commencer)"));
        }
        // This second session on the same folder runs a new app process, so the skipped onboarding
        // and the dark theme must come from what the first session saved there.
        using var again = new PhoneSession(folder);
        Assert.DoesNotContain("OnBoardingScreen", again.Screen);
        Assert.Contains("theme Dark", again.Screen);
    }

    [Fact]
    public void HomeOfflineShowsTheBuiltInVerseAndSuggestionsAndShares()
    {
        using var phone = new PhoneSession();
        var home = phone.Do("back");
        Assert.Matches("Bonjour|Bonsoir", home);
        Assert.Contains("Mode hors ligne", home);
        Assert.Contains("Le fils de Dieu", home);
        foreach (var title in new[] { "Matin de Louange", "Verset du Jour", "Prière du Cœur", "Acte d'Amour" })
            Assert.Contains(title, home);

        // Icon-font icons are found by the code Glyphs prints for them; the share request is
        // printed before the screen, and ReadScreen keeps every line up to the closing ===, so it
        // is part of the returned text.
        Assert.Contains("[share] Partager l'hymne du jour: 🎵 *Hymne du Jour* 🎵\n📖 *Le fils de Dieu*", phone.Tap("<f064>"));
        Assert.Contains("--- popup DailyPopup ---", phone.Tap("<f5da>"));
        Assert.Contains("✍️ Auteur : Auteur inconnu", phone.Tap("(Partager"));
    }

    [Fact]
    public void SearchTabCyclesVideosOpensThemAndShowsTenStyles()
    {
        using var phone = new PhoneSession();
        phone.Do("back");
        var search = phone.Do("tab SearchPage");
        Assert.Contains("Searchs", search);
        foreach (var style in new[] { "Adoration", "Praise", "Elevation", "Worship Dance", "Gospel Fusion", "Contemporary", "Traditional", "Instrumental", "Choir", "Spiritual" })
            Assert.Contains(style, search);

        Assert.Contains("Message inspirant", phone.Tap("left.png"));
        // Tapping the side arrows moves the carousel to another suggestion, and its watch button
        // asks to open that suggestion's video link.
        Assert.Contains("[open] https://youtu.be/H-icFK94m4Q", phone.Tap("(Regarder la Vidéo)"));
        Assert.Contains("Chant de louange", phone.Tap("right.png"));
    }

    [Fact]
    public void NotificationsLoadThenShowThree()
    {
        using var phone = new PhoneSession();
        phone.Do("back");
        Assert.Contains("(loading...)", phone.Do("tab NotificationPage"));
        // wait 3 holds the phone three seconds before it draws the screen, so the list has
        // finished loading by then.
        var loaded = phone.Do("wait 3");
        Assert.DoesNotContain("(loading...)", loaded);
        foreach (var message in new[] { "Nouvelle mise à jour dispo", "Connexion non sécurisée détectée", "vous avez liker ce cantique" })
            Assert.Contains(message, loaded);
    }

    [Fact]
    public void SettingsSwitchThemeAndLanguage()
    {
        using var phone = new PhoneSession();
        phone.Do("back");
        phone.Do("tab SettingPage");
        Assert.Contains("theme Dark", phone.Tap("(switch off)"));
        // The first numbered element with no text of its own, drawn as (tap), opens the language
        // selector whose choice is tapped next.
        phone.Tap("(tap)");
        var english = phone.Tap("(Anglais - UI seulement)");
        Assert.Contains("Dark Mode", english);
        Assert.DoesNotContain("AdvencedLanguageSelectorPopup", english);
        phone.Do("tab MainPage");
        // refresh reloads the home page, and its greeting now comes in English.
        Assert.Matches("Good morning|Good evening", phone.Do("refresh"));
    }

    [Fact]
    public void SettingsReachTheReadingPage()
    {
        using var phone = new PhoneSession();
        phone.Do("back");
        phone.Do("tab SettingPage");
        phone.Tap("(Grande)");
        phone.Tap("(Lalezar)");
        Assert.Contains("=== ImageSelectionPage", phone.Tap("Image de fond de lecture"));
        // Tapping the image whose source holds spla picks it as the reading background and returns
        // to the settings page.
        Assert.Contains("=== SettingPage", phone.Tap("spla"));

        phone.Do("tab CantiquePage");
        var reading = phone.Tap("Ô Dieu fidèle");
        Assert.Contains("(font Lalezar 20)", reading);
        Assert.Contains("[image spla.png]", reading);
    }

    [Fact]
    public void PlanAndRecurrenceTabsOpen()
    {
        using var phone = new PhoneSession();
        phone.Do("back");
        var plan = phone.Do("tab PlanPage");
        Assert.Contains("=== Plan ", plan);
        Assert.Contains("(+)", plan);
        Assert.Contains("=== BoltPage ", phone.Do("tab BoltPage"));
    }
}
