/*
 * Shows a daily hymn excerpt that the user can open in a popup or share. On construction, it
 * fetches the day's entry from a remote service if a connectivity probe succeeds, and caches that
 * entry locally. Otherwise it uses the last cached entry, or a built-in French text if nothing is
 * cached. DailySuggestion is a plain property, so bindings refresh only when OnPropertyChanged is
 * raised for it. The tap handlers read the current value and return early, or show an alert, when
 * it is null.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using MINOVO.Views.Popups;
using CommunityToolkit.Maui.Views;
using MINOVO.Models;
using MINOVO.Helpers;

namespace MINOVO.Views.Layout.Controls;

public partial class DailyLG_CV : ContentView
{
    private CancellationTokenSource _likeAnimationCTS;

    /// <summary>
    /// Set by the load methods; because it raises no notification itself, each loader that should
    /// update the view calls OnPropertyChanged after assigning it.
    /// </summary>
    public DailyG_CVModel DailySuggestion { get; set; }

    public DailyLG_CV()
    {
        InitializeComponent();
        // LoadDailySuggestion is async void, so the constructor does not wait for it;
        // BindingContext is set while the fetch may still be running, and bindings update when
        // that method raises its notification.
        LoadDailySuggestion();
        BindingContext = this;
    }

    /// <summary>
    /// Builds a fixed entry and notifies bindings directly, without reading or writing the local
    /// cache.
    /// </summary>
    public void LoadDailyLGSuggestion()
    {
        DailySuggestion = new DailyG_CVModel
        {
            Id = 1,
            Date = DateTime.Now,
            Title = "The child of god",
            SongPart = "Le Fils de Dieu est la réponse à toute question que tu te poses. Dis-lui tout, il t'écoute. Son amour dure a toujours.",
            Author = "UNKNOWN",
            Image = "back2.jpg",
        };

        OnPropertyChanged(nameof(DailySuggestion));
    }

    /// <summary>
    /// Any exception inside the try, from the probe, the service call or the cache save, is routed
    /// to LoadLocalOrFallback, so DailySuggestion is assigned on every path that reaches the single
    /// notification at the end.
    /// </summary>
    public async void LoadDailySuggestion()
    {
        try
        {
            if (await IsInternetAvailable())
            {
                var dailySongs = await MINOVO.APIs.DailyContentService.DailyApiClient.DailyService.GetDailyGCVAsync();
                // Only the first entry is used; a null or empty list is treated like no result.
                var song = dailySongs?.FirstOrDefault();

                if (song != null)
                {
                    // Blank or whitespace fields are replaced with French placeholders, for
                    // example a Title of "   " becomes "Titre inconnu" and a missing Image becomes
                    // back2.jpg.
                    DailySuggestion = new DailyG_CVModel
                    {
                        Id = song.Id,
                        Date = song.Date,
                        Title = string.IsNullOrWhiteSpace(song.Title) ? "Titre inconnu" : song.Title,
                        SongPart = string.IsNullOrWhiteSpace(song.SongPart) ? "Parole manquante." : song.SongPart,
                        Author = string.IsNullOrWhiteSpace(song.Author) ? "Auteur inconnu" : song.Author,
                        Image = string.IsNullOrWhiteSpace(song.Image) ? "back2.jpg" : song.Image,
                        HymnId = song.HymnId
                    };

                    // Stores the entry under the same key that LoadLocalOrFallback reads when the
                    // network or the service fails.
                    StorageHelper.SaveObject("LastDailyGCV", DailySuggestion);
                }
                else
                {
                    LoadLocalOrFallback();
                }
            }
            else
            {
                LoadLocalOrFallback();
            }
        }
        catch (Exception)
        {
            LoadLocalOrFallback();
        }

        OnPropertyChanged(nameof(DailySuggestion));
    }

    private void LoadLocalOrFallback()
    {
        var localDaily = StorageHelper.LoadObject<DailyG_CVModel>("LastDailyGCV");
        if (localDaily != null)
        {
            DailySuggestion = localDaily;
        }
        else
        {
            SetOfflineFallback();
        }
    }


    /// <summary>
    /// Creates a fresh client per check and treats the network as available only when the probe
    /// answers 204 No Content within 5 seconds; any other status, a timeout or any exception yields
    /// false.
    /// </summary>
    private async Task<bool> IsInternetAvailable()
    {
        try
        {
            using var client = new HttpClient();
            client.Timeout = TimeSpan.FromSeconds(5);
            var response = await client.GetAsync(MINOVO.Utils.Constants.ConnectivityProbeUrl);
            return response.StatusCode == System.Net.HttpStatusCode.NoContent;
        }
        catch
        {
            return false;
        }
    }

    private void SetOfflineFallback()
    {
        DailySuggestion = new DailyG_CVModel
        {
            Id = 0,
            Date = DateTime.Now,
            Title = "Le fils de Dieu",
            SongPart = "Le Fils de Dieu est la réponse à toute question que tu te poses. Dis-lui tout, il t'écoute. Son amour dure à toujours.",
            Author = "Auteur inconnu",
            Image = "back2.jpg"
        };
    }

    async void OnImageTapped(object sender, EventArgs e)
    {
        if (DailySuggestion == null) return;

        var popup = new DailyPopup(DailySuggestion);
        await Application.Current.MainPage.ShowPopupAsync(popup);
    }

    async void OnShareTapped(object sender, TappedEventArgs e)
    {
        if (DailySuggestion == null)
        {
            await Application.Current.MainPage.DisplayAlert("Erreur", "Aucune donnée à partager.", "OK");
            return;
        }

        // Message for the system share sheet, combining the current title and excerpt with a fixed
        // link.
        string shareText = $"🎵 *Hymne du Jour* 🎵\n" +
                           $"📖 *{DailySuggestion.Title}*\n\n" +
                           $"🕊️ \"{DailySuggestion.SongPart}\"\n" +
                           $"📌 Découvre plus sur notre plateforme :👉 https://daily-songs.example";

        try
        {
            await Share.Default.RequestAsync(new ShareTextRequest
            {
                Text = shareText,
                Title = "Partager l'hymne du jour"
            });
        }
        catch (Exception ex)
        {
            // Any sharing failure ends in a generic alert, so the exception does not escape this
            // async void handler.
            await Application.Current.MainPage.DisplayAlert("Erreur", "Impossible de partager.", "OK");
        }
    }

    /// <summary>
    /// Opens the same popup as OnImageTapped, so tapping the image and tapping the read control
    /// behave identically.
    /// </summary>
    async void OnReadTapped(object sender, TappedEventArgs e)
    {
        if (DailySuggestion == null) return;

        var popup = new DailyPopup(DailySuggestion);
        await Application.Current.MainPage.ShowPopupAsync(popup);
    }

}
