using MINOVO.datas;
using MINOVO.Utils;
using Xunit;

namespace MINOVO.Tests;

/// <summary>The hymn list, the reading page and the audio popup, from the packaged hymns.</summary>
public class HymnTests
{
    /// <summary>
    /// The packaged hymns' French titles in the list's first order, by hymn number.
    /// </summary>
    static readonly string[] ByNumber = { "Ô Dieu fidèle", "Viens, Esprit Saint", "À toi la louange", "Louange à l'Éternel", "Jésus, mon berger", "Rendons grâce" };

    static PhoneSession HymnList(string folder = null)
    {
        var phone = new PhoneSession(folder);
        phone.Do("back");
        phone.Do("tab CantiquePage");
        phone.Do("wait 1"); // the list settles once its first filter has run
        return phone;
    }

    /// <summary>
    /// Keeps only the known titles that a screen shows, in the order of their first place on it, so
    /// each assertion checks both which hymns are listed and their order.
    /// </summary>
    static string[] Titles(string screen) =>
        ByNumber.Where(screen.Contains).OrderBy(title => screen.IndexOf(title, StringComparison.Ordinal)).ToArray();

    /// <summary>
    /// Cuts the screen from the slide popup's header on, so the text checked is the slide and not
    /// the reading page under it.
    /// </summary>
    static string Slide(string screen) => screen[screen.IndexOf("--- popup SlidePage ---")..];

    [Fact]
    public void ListLoadsByNumberThenSortsByTitleAndRefreshSortsAgain()
    {
        using var phone = HymnList();
        Assert.Equal(ByNumber, Titles(phone.Screen));
        Assert.Contains("003", phone.Screen);
        // Replacing the accented capitals lets À and Ô sort as A and O, which is the order the
        // title sort button gives.
        Assert.Equal(ByNumber.OrderBy(t => t.Replace("À", "A").Replace("Ô", "O")), Titles(phone.Tap("num2.png")));
        Assert.Equal(ByNumber, Titles(phone.Do("refresh")));
    }

    [Fact]
    public void FiltersSelectByReferenceAndStar()
    {
        using var phone = HymnList();
        string Filter(string button) { phone.Tap(button); return phone.Do("wait 1"); }
        Assert.Equal(new[] { "Viens, Esprit Saint", "À toi la louange", "Jésus, mon berger" }, Titles(Filter("(CV)")));
        Assert.Equal(new[] { "Ô Dieu fidèle", "Rendons grâce" }, Titles(Filter("(RDM)")));
        Assert.Equal(new[] { "Jésus, mon berger" }, Titles(Filter("(★)")));
        Assert.Equal(new[] { "Louange à l'Éternel" }, Titles(Filter("(Autres)")));
        Assert.Equal(ByNumber, Titles(Filter("(Tous)")));

        // The filter bar follows the list's messages: up hides it, down shows it.
        phone.Do($"scroll {phone.Number("(list)")} 200");
        // Scroll takes the delta from the last offset it sent: this step from 200 to 0 gives -200
        // and hides the bar, and the next one from 0 to 100 gives +100 and shows it.
        Assert.DoesNotContain("(CV)", phone.Do($"scroll {phone.Number("(list)")} 0"));
        Assert.Contains("(CV)", phone.Do($"scroll {phone.Number("(list)")} 100"));
    }

    [Fact]
    public void SearchMatchesNumbersAndIgnoresAccents()
    {
        using var phone = HymnList();
        string Search(string text) { phone.Do($"type {phone.Number("(search")} {text}"); return phone.Do("wait 1"); }
        // Typing digits filters by hymn number, and three hymns still match 12, kept in their list
        // order.
        Assert.Equal(new[] { "À toi la louange", "Jésus, mon berger", "Rendons grâce" }, Titles(Search("12")));
        Assert.Equal(new[] { "Louange à l'Éternel" }, Titles(Search("eternel")));
        Assert.Contains("Aucun cantique disponible", Search("psaume"));
    }

    [Fact]
    public void SwipeSharePrintsBothLanguages()
    {
        using var phone = HymnList();
        // A list item is drawn before its swipe items, so the number after the item's own number
        // is its swipe share action.
        var number = int.Parse(phone.Number("To You be the praise")) + 1;
        var shared = phone.Do($"tap {number}");
        Assert.Contains("[share] Partager ce cantique inspirant: 🎵 *À toi la louange / To You be the praise* 🎵", shared);
        Assert.Contains("1. À toi la louange, Seigneur de bonté,", shared);
        Assert.Contains("1. To You be the praise, O Lord of all grace,", shared);
    }

    [Fact]
    public void TwoLanguageHymnAsksTheLanguageAndFrenchOnlyOpensDirectly()
    {
        using var phone = HymnList();
        Assert.Contains("--- popup LanguageSelectionPopup ---", phone.Tap("To You be the praise"));
        var french = phone.Tap("FRENCH");
        Assert.Contains("=== SinggingwithoutSongPage", french);
        // The header shows the hymn's reference as a full name together with its number.
        Assert.Contains("Christ est Vainqueur - 012", french);
        Assert.Contains("Ta main nous relève, ton nom est chanté.", french);

        phone.Tap("backicon.png");
        var direct = phone.Tap("Ô Dieu fidèle");
        Assert.DoesNotContain("--- popup", direct);
        Assert.Contains("Rendons Ministère au Seigneur - 003", direct);
        // Inconnu is the author placeholder for a hymn with no author.
        Assert.Contains("Inconnu", direct);
    }

    [Fact]
    public void ReadingPageSavesTheHeartZoomsAndShowsSlides()
    {
        string folder;
        using (var phone = HymnList())
        {
            folder = phone.DataFolder;
            phone.Tap("Ô Dieu fidèle");
            phone.Tap("<f004>");
            Assert.Contains("(font Inria Serif 22)", phone.Tap("zoom_in_white.png"));
            for (var step = 0; step < 6; step++) phone.Tap("zoom_out_white.png");
            // One zoom in took the size from 20 to 22, and six zoom outs bring it down to 10, a
            // step of 2 each way.
            Assert.Contains("(font Inria Serif 10)", phone.Screen);
            var slide = Slide(phone.Tap("presentation_white.png"));
            Assert.Contains("1. Ô Dieu fidèle, ta parole est vraie,", slide);
            Assert.DoesNotContain("2. Chaque matin", slide);
            var next = Slide(phone.Tap("(⟩)"));
            Assert.Contains("2. Chaque matin ta grâce est nouvelle,", next);
            Assert.DoesNotContain("1. Ô Dieu fidèle", next);
            Assert.Contains("1. Ô Dieu fidèle", Slide(phone.Tap("(⟨)")));
            phone.Tap("(Fermer)");
            Assert.Contains("=== CantiquePage", phone.Tap("backicon.png"));
        }
        using var again = HymnList(folder);
        again.Tap("(★)");
        // The heart tapped in the first session is kept in the data folder, so the starred filter
        // now lists this hymn beside the one that was starred from the start.
        Assert.Equal(new[] { "Ô Dieu fidèle", "Jésus, mon berger" }, Titles(again.Do("wait 1")));
    }

    [Fact]
    public async Task SlidesKeepAChorusBeforeItsMarker()
    {
        var folder = Directory.CreateTempSubdirectory("minovo-phone-").FullName;
        // Installing the device services on the folder lets HymnDataBase in this test process use
        // the same data that the phone started next will read.
        Phone.DeviceServices.Install(folder);
        var database = new HymnDataBase();
        var hymn = (await database.GetItemsAsync()).Single(h => h.Num == 3);
        // Adds a chorus line followed by its marker after the last verse; the next slide must
        // still show the line before the marker.
        hymn.LyricsFR += "\nGloire à toi, Seigneur !\n(ch)";
        await database.SaveHymnAsync(hymn);

        using var phone = HymnList(folder);
        phone.Tap("Ô Dieu fidèle");
        phone.Tap("presentation_white.png");
        var next = phone.Tap("(⟩)");
        Assert.Contains("Gloire à toi, Seigneur !", Slide(next));
    }

    [Fact]
    public void AudioButtonNeedsALinkThenShowsTheInfoAndTheAudioPopup()
    {
        using var phone = HymnList();
        phone.Tap("Ô Dieu fidèle");
        // With no audio link the audio button is drawn but disabled.
        Assert.Contains("[image audio.png] (disabled)", phone.Screen);
        phone.Tap("backicon.png");

        phone.Tap("Let us give thanks");
        phone.Tap("FRENCH");
        var info = phone.Tap("audio.png");
        Assert.Contains("--- popup AudioInfoPopup ---", info);
        Assert.Contains("Cliquez sur le bouton Partager", phone.Tap("(Suivant"));
        phone.Tap("(checkbox unchecked)");
        var audio = phone.Tap("(Fermer)");
        Assert.Contains("--- popup SinggingWithAudioPopup ---", audio);
        foreach (var text in new[] { "Rendons Ministère au Seigneur", "Rendons grâce", "Chœur de l'exemple", "1. Rendons grâce au Seigneur, car il est bon,", "(media rms120_fr.mp3 Playing)", "☆" })
            Assert.Contains(text, audio);
        Assert.Contains("★", phone.Tap("☆"));

        phone.Tap("(Fermer)");
        // The info checkbox was ticked before closing, so the audio button now goes straight to
        // the audio popup.
        Assert.Contains("--- popup SinggingWithAudioPopup ---", phone.Tap("audio.png"));
    }

    [Fact]
    public async Task LoadHymnsFromAnExistingFileSavesTheBuiltInHymns()
    {
        var folder = Directory.CreateTempSubdirectory("minovo-data-").FullName;
        Phone.DeviceServices.Install(folder);
        var database = new HymnDataBase();
        var shepherd = (await database.GetItemsAsync()).Single(h => h.Num == 112);
        shepherd.Liked = false;
        await database.SaveHymnAsync(shepherd);

        // A missing file leaves the saved hymns as they are, so the unliked hymn stays unliked.
        await UtilsFunction.LoadHymnsFromJsonAsync(Path.Combine(folder, "missing.json"));
        Assert.False((await database.GetItemsAsync()).Single(h => h.Num == 112).Liked);

        var file = Path.Combine(folder, "hymns.json");
        File.WriteAllText(file, "[]");
        await UtilsFunction.LoadHymnsFromJsonAsync(file);
        // With an existing file, even an empty one, the built-in hymns are saved again, so hymn
        // 112 is liked once more.
        Assert.True((await new HymnDataBase().GetItemsAsync()).Single(h => h.Num == 112).Liked);
    }
}
