/*
 * Loads video suggestions from the daily content service into a bindable collection that the
 * control displays. When a connectivity probe fails or loading throws, it falls back to a list
 * cached in local storage. The constructor binds the control to itself and starts loading;
 * RefreshData reloads on demand. Each suggestion gets a thumbnail URL derived from its video link.
 * Tapping a bound Frame or Image opens YouTube links in a popup and other links through the system
 * launcher.
 */
using MINOVO.APIs.DailyContentService;
using MINOVO.Helpers;
using MINOVO.Models;
using MINOVO.Views.Popups;
using CommunityToolkit.Maui.Views;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net.Http;
using System.Windows.Input;

namespace MINOVO.Views.Layout.Controls;

public partial class VideoSuggestionCV : ContentView, INotifyPropertyChanged
{
    private bool _isLoading;
    private bool _moreIsVisible;
    /// <summary>
    /// Full result of the latest load, from the service or the cache, and copied into
    /// DisplayedSuggestions.
    /// </summary>
    private List<VideoSuggestionModel> AllSuggestions;
    private bool _isExpanded;

    public bool IsLoading
    {
        get => _isLoading;
        set
        {
            if (_isLoading != value)
            {
                _isLoading = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }
    }


    public bool MoreIsVisible
    {
        get => _moreIsVisible;
        set
        {
            if (_moreIsVisible != value)
            {
                _moreIsVisible = value;
                OnPropertyChanged(nameof(MoreIsVisible));
            }
        }
    }

    /// <summary>
    /// Declared with new, so it hides the inherited event, and OnPropertyChanged below raises only
    /// this one.
    /// </summary>
    public new event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public ObservableCollection<VideoSuggestionModel> DisplayedSuggestions { get; set; }
    public ICommand ToggleMoreCommand { get; }
    public ICommand OpenVideoCommand { get; }
    public string MoreButtonText { get; set; }

    public VideoSuggestionCV()
    {
        InitializeComponent();
        DisplayedSuggestions = new ObservableCollection<VideoSuggestionModel>();
        MoreButtonText = "Voir plus";
        BindingContext = this;
        // Not awaited, so the constructor returns while loading continues, with IsLoading true
        // until it ends.
        LoadSuggestionsAsync();
    }

    private string GetThumbnailFromVideoUrl(string videoUrl)
    {
        if (string.IsNullOrWhiteSpace(videoUrl))
        {
            // Local fallback image used whenever no thumbnail can be derived.
            return "f.png";
        }

        try
        {
            var uri = new Uri(videoUrl);
            var host = uri.Host.ToLower();

            // YouTube
            if (host.Contains("youtu.be"))
            {
                var id = uri.Segments.LastOrDefault()?.Trim('/')?.Split('?')?.FirstOrDefault();
                if (!string.IsNullOrEmpty(id))
                    return $"https://img.youtube.com/vi/{id}/hqdefault.jpg";
            }
            else if (host.Contains("youtube.com"))
            {
                // For "?v=abc&t=10" the pairs are "v=abc" and "t=10", and the first pair with key
                // v yields id abc; a pair containing a second '=' is skipped.
                var queryPairs = uri.Query.TrimStart('?').Split('&');
                foreach (var pair in queryPairs)
                {
                    var parts = pair.Split('=');
                    if (parts.Length == 2 && parts[0] == "v")
                        return $"https://img.youtube.com/vi/{parts[1]}/hqdefault.jpg";
                }
            }

            // Vimeo
            if (host.Contains("vimeo.com"))
            {
                var id = uri.Segments.LastOrDefault()?.Trim('/');
                if (!string.IsNullOrEmpty(id))
                    return $"https://vumbnail.com/{id}.jpg";
            }

            // Dailymotion
            if (host.Contains("dailymotion.com") || host.Contains("dai.ly"))
            {
                var id = uri.Segments.LastOrDefault()?.Trim('/');
                if (!string.IsNullOrEmpty(id))
                    return $"https://www.dailymotion.com/thumbnail/video/{id}";
            }
        }
        catch (Exception)
        {
        }

        // Reached for unknown hosts, links without an id, or when Uri rejects a relative or
        // malformed string.
        return "f.png";
    }


    private async Task LoadSuggestionsAsync()
    {
        IsLoading = true;
        try
        {
            // The online branch refreshes the "LastVideos" cache, which the offline and error
            // branches read back.
            if (await IsInternetAvailable())
            {
                var suggestions = await DailyApiClient.DailyService.GetAllVideoSuggestionsAsync();

                // Blank fields become display placeholders; a blank VideoUrl becomes "#", which
                // OpenVideo ignores, while the thumbnail is built from the raw value and so falls
                // back to f.png.
                AllSuggestions = suggestions.Select(s => new VideoSuggestionModel
                {
                    Id = s.Id,
                    Title = string.IsNullOrWhiteSpace(s.Title) ? "Titre inconnu" : s.Title,
                    Description = string.IsNullOrWhiteSpace(s.Description) ? "Description non disponible." : s.Description,
                    VideoUrl = string.IsNullOrWhiteSpace(s.VideoUrl) ? "#" : s.VideoUrl,
                    ThumbnailUrl = GetThumbnailFromVideoUrl(s.VideoUrl),
                    Reference = string.IsNullOrWhiteSpace(s.Reference) ? "Référence inconnue" : s.Reference,
                }).ToList();

                StorageHelper.SaveObject("LastVideos", AllSuggestions);
            }
            else
            {
                AllSuggestions = StorageHelper.LoadObject<List<VideoSuggestionModel>>("LastVideos") ?? new List<VideoSuggestionModel>();
            }
        }
        catch (Exception)
        {
            // Any failure in fetching or mapping uses the cached list, or an empty one if nothing
            // was saved.
            AllSuggestions = StorageHelper.LoadObject<List<VideoSuggestionModel>>("LastVideos") ?? new List<VideoSuggestionModel>();
        }

        DisplayedSuggestions.Clear();
        foreach (var suggestion in AllSuggestions)
        {
            DisplayedSuggestions.Add(suggestion);
        }

        // All suggestions are shown, so the more button is hidden; MoreButtonText has no notifying
        // setter, hence the explicit notification.
        MoreButtonText = "";
        MoreIsVisible = false;
        OnPropertyChanged(nameof(MoreButtonText));

        IsLoading = false;
    }


    private async Task<bool> IsInternetAvailable()
    {
        try
        {
            using var client = new HttpClient();
            client.Timeout = TimeSpan.FromSeconds(5);
            var response = await client.GetAsync(MINOVO.Utils.Constants.ConnectivityProbeUrl);
            // Only a 204 No Content reply counts as online; other statuses, a timeout after 5
            // seconds or any exception give false.
            return response.StatusCode == System.Net.HttpStatusCode.NoContent;
        }
        catch
        {
            return false;
        }
    }

    public async Task RefreshData()
    {
        // Empties the view at once while the reload runs.
        DisplayedSuggestions.Clear();
        await LoadSuggestionsAsync();
    }


    private async Task OpenVideo(string url)
    {
        // "#" is the placeholder set during mapping for a missing link.
        if (string.IsNullOrWhiteSpace(url) || url == "#")
            return;

        // A substring test on the whole URL, matching the hosts handled in
        // GetThumbnailFromVideoUrl.
        if (url.Contains("youtube.com") || url.Contains("youtu.be"))
        {
            var popup = new YouTubePlayerPopup(url);
            await Application.Current.MainPage.ShowPopupAsync(popup);
        }
        else
        {
            try
            {
                await Launcher.Default.OpenAsync(url);
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Erreur", "Impossible d'ouvrir la vidéo.", "OK");
            }
        }
    }

    /// <summary>
    /// Acts only when the tapped Frame or Image has a VideoSuggestionModel as its BindingContext;
    /// other senders are ignored.
    /// </summary>
    private async void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        string url = null;

        if (sender is Frame frame && frame.BindingContext is VideoSuggestionModel suggestionFromFrame)
        {
            url = suggestionFromFrame.VideoUrl;
        }
        else if (sender is Image image && image.BindingContext is VideoSuggestionModel suggestionFromImage)
        {
            url = suggestionFromImage.VideoUrl;
        }

        if (url != null)
        {
            await OpenVideo(url);
        }
    }
}
