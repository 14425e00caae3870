/*
 * Holds a rotating carousel of video suggestions for a bindable view. The constructor fills a
 * fixed list, shows its first item, then starts a timer that advances it. _currentIndex is the
 * shared cursor that both the timer ticks and the Next and Prev commands move, wrapping at either
 * end. Each move publishes the item through Suggestion. The watch command hands the current item's
 * URL to the platform launcher.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using MINOVO.Models;
using Microsoft.Maui.Controls;

namespace MINOVO.ViewModels
{
    public class SearchViewModel : BindableObject
    {
        /// <summary>
        /// Kept in a field so the timer stays referenced for as long as the view model lives.
        /// </summary>
        private Timer _timer;
        private int _currentIndex = 0;
        private VideoSuggestionModel _suggestion;
        private string _searchText;

        public ObservableCollection<VideoSuggestionModel> AllSuggestions { get; set; }

        public VideoSuggestionModel Suggestion
        {
            get => _suggestion;
            set
            {
                _suggestion = value;
                // Raises change notification on every set, even when the value is unchanged,
                // unlike SearchText below.
                OnPropertyChanged();
            }
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                if (_searchText != value)
                {
                    _searchText = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Each read of these properties builds a new Command around the matching private method.
        /// </summary>
        public ICommand NextCommand => new Command(NextSuggestion);
        public ICommand PrevCommand => new Command(PrevSuggestion);
        public ICommand WatchVideoCommand => new Command(OpenVideo);

        public SearchViewModel()
        {
            LoadSuggestions();
            StartAutoCycle();
        }

        private void LoadSuggestions()
        {
            AllSuggestions = new ObservableCollection<VideoSuggestionModel>
            {
                new VideoSuggestionModel("Message inspirant", "Regardez cette vidéo motivante pour commencer la journée.", "https://youtu.be/H-icFK94m4Q?si=rBdSiKrelX2HdHpx", "at.png", "Psaumes 23:1"),
                new VideoSuggestionModel("Chant de louange", "Une belle chanson pour méditer et prier.", "https://youtu.be/oydEFhfW0pE?si=YgHAX3Mu9N0Bcs2e", "at2.png", "Éphésiens 5:19"),
                new VideoSuggestionModel("Chant de louange", "Une belle chanson pour méditer et prier.", "https://youtu.be/oydEFhfW0pE?si=YgHAX3Mu9N0Bcs2e", "at2.png", "Éphésiens 5:19"),
                new VideoSuggestionModel("Chant de louange", "Une belle chanson pour méditer et prier.", "https://youtu.be/oydEFhfW0pE?si=YgHAX3Mu9N0Bcs2e", "at2.png", "Éphésiens 5:19"),
            };

            Suggestion = AllSuggestions.FirstOrDefault();
        }

        private void NextSuggestion()
        {
            // Wraps to zero past the end: with the four items loaded above, index 3 becomes
            // (3+1)%4 = 0.
            _currentIndex = (_currentIndex + 1) % AllSuggestions.Count;
            Suggestion = AllSuggestions[_currentIndex];
        }

        private void PrevSuggestion()
        {
            // Adding Count before the modulo keeps the result non-negative: from index 0 with four
            // items, (0-1+4)%4 = 3, the last item.
            _currentIndex = (_currentIndex - 1 + AllSuggestions.Count) % AllSuggestions.Count;
            Suggestion = AllSuggestions[_currentIndex];
        }

        private void StartAutoCycle()
        {
            // Fires immediately and then every 4 seconds, so the first tick moves from item 0 to
            // item 1. Each tick is posted to the UI thread, where the buttons also move the index.
            var uiContext = SynchronizationContext.Current;
            _timer = new Timer(_ => uiContext.Post(__ => NextSuggestion(), null), null, TimeSpan.Zero, TimeSpan.FromSeconds(4));
        }

        private void OpenVideo()
        {
            try
            {
                // The returned task is discarded; a malformed VideoUrl makes the Uri constructor
                // throw, and the catch below logs that.
                _ = Microsoft.Maui.ApplicationModel.Launcher.OpenAsync(new Uri(Suggestion.VideoUrl));
            }
            catch (Exception ex)
            {
                Console.WriteLine("Erreur lors de l'ouverture de la vidéo: " + ex.Message);
            }
        }
    }
}
