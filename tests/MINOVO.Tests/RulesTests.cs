/*
 * Checks the audio view model's texts and fallbacks, the search carousel's wraparound and the
 * daily hymn's JSON reading directly on the app's classes, with no phone process.
 */
using System.Text.Json;
using MINOVO.Models;
using MINOVO.ViewModels;
using Xunit;

namespace MINOVO.Tests;

/// <summary>Rules of the first commit's code that need no phone.</summary>
public class RulesTests
{
    /// <summary>
    /// A blank English title, no English lyrics and only an English author make each language show
    /// some of its fallback texts.
    /// </summary>
    static Hymns Hymn(string reference) => new()
    {
        Reference = reference, TitleFR = "Rendons grâce", TitleEN = " ", LyricsFR = "1. Paroles",
        AuthorEn = "Sample choir", AudioLinkFr = "fr.mp3", AudioLinkEn = "en.mp3",
    };

    [Fact]
    public void AudioViewModelShowsTheLanguageWithPlaceholders()
    {
        var french = new SinggingWithAudioViewModel(Hymn("rms"), "FR");
        Assert.Equal(("Rendons Ministère au Seigneur", "Rendons grâce", "Auteur Inconnu", "fr.mp3"),
            (french.HymnReference, french.HymnTitle, french.Author, french.AudioUri));

        var english = new SinggingWithAudioViewModel(Hymn("CV"), "EN");
        Assert.Equal(("Christ is Victor", "Unknown title", "Lyrics not available.", "Sample choir", "en.mp3"),
            (english.HymnReference, english.HymnTitle, english.HymnContent, english.Author, english.AudioUri));

        // Only "FR" gives French texts, while any language but "en" plays the French audio.
        var lower = new SinggingWithAudioViewModel(Hymn(null), "fr");
        // A null reference falls back to Other, and lowercase fr still picks the French audio.
        Assert.Equal(("Other", "fr.mp3"), (lower.HymnReference, lower.AudioUri));
    }

    [Fact]
    public void SearchCarouselWrapsAroundBothWays()
    {
        var search = new SearchViewModel();
        Thread.Sleep(200); // the auto-cycle's first tick comes at once, the next after four seconds
        var first = search.Suggestion;
        for (var i = 0; i < search.AllSuggestions.Count; i++) search.NextCommand.Execute(null);
        Assert.Same(first, search.Suggestion);
        search.PrevCommand.Execute(null);
        // With the four suggestions this assumes, one step back from index i lands on (i + 3) % 4,
        // so from 0 it wraps to 3.
        Assert.Same(search.AllSuggestions[(search.AllSuggestions.IndexOf(first) + 3) % 4], search.Suggestion);
    }

    [Fact]
    public void DailyHymnReadsTheServiceSnakeCaseWithANumberForIsActive()
    {
        var daily = JsonSerializer.Deserialize<DailyG_CVModel>(
            """{"id":2,"date":"2026-12-13T00:00:00","title":"Rendons grâce","song_part":"Servons-le","hymn_id":6,"is_active":1}""");
        Assert.Equal((2, "Servons-le", 6, 1), (daily.Id, daily.SongPart, daily.HymnId, daily.IsActive));

        // A JSON true for is_active throws, because the model reads that field as a number.
        Assert.Throws<JsonException>(() => JsonSerializer.Deserialize<DailyG_CVModel>("""{"is_active":true}"""));
    }
}
