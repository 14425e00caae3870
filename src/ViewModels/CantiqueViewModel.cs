/*
 * Loads hymns from the local database, tags each one with an image by its reference, and exposes a
 * filtered, sorted list to the UI. InitializeAsync fills the private Hymns list once, and every
 * later view is rebuilt from it by GetFilteredByReference and the search text, then ordered by the
 * mode ToggleSort last set. Changes to SearchText or SelectedFilter go through DebounceSearch,
 * which waits and then calls FilterHymnsAsync on the UI context. Both methods share one
 * CancellationTokenSource, so a newer change cancels a pending one. DisplayedHymns is replaced
 * rather than edited, so each rebuild raises its own change notification.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;
using MINOVO.datas;
using MINOVO.Models;
using MINOVO.Utils;
using MINOVO.Views.Popups;
using CommunityToolkit.Maui.Views;

namespace MINOVO.ViewModels
{
    public class CantiqueViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Milliseconds waited twice per change, once in DebounceSearch and again inside
        /// FilterHymnsAsync, so a result appears about 600 ms after the last change.
        /// </summary>
        private const int DebounceDelay = 300;

        /// <summary>
        /// Full set loaded by InitializeAsync and the source for every filter; it is null until
        /// then.
        /// </summary>
        private List<Hymns> Hymns { get; set; }
        private bool isLoading = true;
        /// <summary>
        /// The meaning is inverted: ToggleSort flips it first, then sorts by number when it is
        /// false and by French title when it is true. Because it starts at true, the first
        /// ToggleSort in InitializeAsync gives number order.
        /// </summary>
        private bool _isSortingByNumber = true;
        private HymnDataBase _db = new HymnDataBase();
        private bool isRefreshing;
        public bool IsLoading { get => isLoading; set { if (isLoading != value) { isLoading = value; OnPropertyChanged(nameof(IsLoading)); } } }
        /// <summary>
        /// Shared by DebounceSearch and FilterHymnsAsync; each one cancels the previous source
        /// before replacing it, so only the latest change can still finish.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private string _searchText;
        private string selectedFilter;
        public  ObservableCollection<Hymns> DisplayedHymns { get; set; } // Liste filtrée affichée
        public CantiqueViewModel()
        {
            DisplayedHymns = new ObservableCollection<Hymns>();
            SortCommand = new Command(ToggleSort);
            FilterCommand = new Command<string>(FilterByReference);
            HymnTappedCommand = new Command<Hymns>(OnOneHymnTapped);


        }

        /// <summary>
        /// Must run before the list shows anything. It copies the database if needed, loads all
        /// hymns, then sets the filter and the initial number order. On any exception the loading
        /// flag is cleared, the message goes to the console and DisplayedHymns keeps its previous
        /// contents.
        /// </summary>
        public async Task InitializeAsync()
        {
            try
            {
                await Constants.CopyDatabaseIfNotExistsAsync();
                IsLoading = true;
                // Charger la base de données
                Hymns = await _db.GetItemsAsync();
                // Assigner les bonnes images ici, après avoir chargé les données
                foreach (var hymn in Hymns)
                {

                    // The match is case-sensitive: only an exact "CV" or "RMS" gets its own image,
                    // and any other value, null included, gets back1.jpg.
                    hymn.ImageUrl = hymn.Reference switch
                    {
                        "CV" => "f.png",
                        "RMS" => "r.png",
                        _ => "back1.jpg",


                    };
                }

                IsLoading = false;

                // Setting the filter here also starts a debounced FilterHymnsAsync, which later
                // rebuilds DisplayedHymns from Hymns in the order ToggleSort sets below.
                SelectedFilter = "ALL";

                DisplayedHymns = new ObservableCollection<Hymns>(Hymns ?? new List<Hymns>());
                // Flips the flag from true to false, so the first list is in number order with the
                // num2 icon.
                ToggleSort();
                OnPropertyChanged(nameof(DisplayedHymns));
            }
            catch (Exception ex)
            {
                IsLoading = false;
                System.Console.WriteLine("Erreur lors du chargement des cantiques : " + ex.Message);
            }
        }

      



        public ICommand HymnTappedCommand { get;  }

        /// <summary>
        /// Runs as async void from HymnTappedCommand, and a null argument does nothing. With lyrics
        /// in both languages the user picks one in a popup whose callback navigates; otherwise it
        /// navigates directly. Both routes pass the hymn and the language code under the same two
        /// keys.
        /// </summary>
        private async void OnOneHymnTapped(Hymns selectedHymn)
        {
            if (selectedHymn != null)
            {
                System.Console.WriteLine("Hymn tapped: " + selectedHymn.TitleFR);
                bool hasFrench = !string.IsNullOrWhiteSpace(selectedHymn.LyricsFR);
                bool hasEnglish = !string.IsNullOrWhiteSpace(selectedHymn.LyricsEN);

             
                // Blank or whitespace lyrics count as missing, so if neither language has lyrics
                // the else branch still opens the page with "EN".
                if (hasFrench && hasEnglish)
                {
                    
                    var popup = new LanguageSelectionPopup(selectedHymn, async (selectedLang) =>
                    {
                        await Shell.Current.GoToAsync("SinggingwithoutSongPage", true, new Dictionary<string, object>
                        {
                            { "SelectedHymn",selectedHymn },
                            { "SelectedLanguage", selectedLang }
                        });
                    });
                  
                    await Application.Current.MainPage.ShowPopupAsync(popup);
                }
                else
                {
                    // Une seule langue dispo → page directe
                    string selectedLang = hasFrench ? "FR" : "EN";
                  
                    await Shell.Current.GoToAsync("SinggingwithoutSongPage", true, new Dictionary<string, object>
                    {
                        { "SelectedHymn",selectedHymn },
                        { "SelectedLanguage", selectedLang }
                    });
                }
            }
        }

        private void SetFilter(string filter)
        {
            SelectedFilter = filter;
        }




        /// <summary>
        /// Doesn't reload from the database. It only calls ToggleSort, so each refresh switches
        /// between number and title order, and then it clears both busy flags.
        /// </summary>
        public async Task RefreshHymnsAsync()
        {
            IsRefreshing = true;

            ToggleSort();
            IsRefreshing = false;
            IsLoading = false;
        }




        public Command SortCommand { get; }

        private string _sortIcon = "num2.png";
        /// <summary>
        /// Shows the current order: num2.png after a number sort, alpha2.png after a title sort.
        /// </summary>
        public string SortIcon
        {
            get => _sortIcon;
            set
            {
                if (_sortIcon != value)
                {
                    _sortIcon = value;
                    OnPropertyChanged(nameof(SortIcon));
                }
            }

        }

        /// <summary>
        /// On a null or empty list nothing is reordered and the icon stays the same, yet the flag
        /// is still flipped, so the next call sorts the other way.
        /// </summary>
        private void ToggleSort()
        {
            try
            {


                _isSortingByNumber = !_isSortingByNumber;

                if (DisplayedHymns != null && DisplayedHymns.Any())
                {
                    // Stores the digit count of the largest number in the shared static
                    // Hymns.NumLength; a highest Num of 245 gives 3.
                    Models.Hymns.NumLength = DisplayedHymns.Max(h => h.Num).ToString().Length;
                    if (!_isSortingByNumber)
                    {
                        DisplayedHymns = new ObservableCollection<Hymns>(DisplayedHymns.OrderBy(h => h.Num));
                        SortIcon = "num2.png";

                    }
                    else
                    {
                        DisplayedHymns = new ObservableCollection<Hymns>(DisplayedHymns.OrderBy(h => h.TitleFR, new AlphanumericComparer()));

                        SortIcon = "alpha2.png";
                    }

                    OnPropertyChanged(nameof(DisplayedHymns));
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Every change, even clearing the text, restarts the debounce, and the notification is
        /// raised after the search is scheduled.
        /// </summary>
        public string SearchText
        {
            get => _searchText;
            set
            {
                if (_searchText != value)
                {
                    _searchText = value;
                    DebounceSearch(); // Déclenchement avec debounce
                    OnPropertyChanged(nameof(SearchText));
                }
            }
        }


        /// <summary>
        /// Cancels any pending search and schedules FilterHymnsAsync after DebounceDelay. The token
        /// is checked once when the delay ends, so a change within that window stops it and only
        /// the last call filters.
        /// </summary>
        private void DebounceSearch()
        {
            _cancellationTokenSource?.Cancel(); // Annule la recherche en cours si elle existe

            _cancellationTokenSource = new CancellationTokenSource();
            var token = _cancellationTokenSource.Token;

            // The filter runs on the UI thread, which owns the token source and the bound list.
            Task.Delay(DebounceDelay).ContinueWith(async _ =>
            {
                if (!token.IsCancellationRequested)
                {
                    await FilterHymnsAsync();
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Filters by SelectedFilter, then matches the search text on a background task if it isn't
        /// blank, then sorts. It cancels and replaces the shared token again and waits a second
        /// DebounceDelay, so a change during that wait ends this call through the silent
        /// OperationCanceledException branch. Other errors are logged and leave the list as it was.
        /// </summary>
        private async Task FilterHymnsAsync()
        {
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();
            var token = _cancellationTokenSource.Token;

            try
            {
                await Task.Delay(DebounceDelay, token);

                var filteredByRef = GetFilteredByReference();

                var filtered = string.IsNullOrWhiteSpace(SearchText)
                    ? filteredByRef.ToList()
                    : await Task.Run(() =>
                    {
                        // The search text and every field pass through the same RemoveDiacritics
                        // and lower-casing, so both sides are compared in one form.
                        var normalizedSearch = SearchText?.RemoveDiacritics().ToLowerInvariant();
                        // Numbers match as substrings of their decimal text: searching "12" keeps
                        // 12, 112 and 120. Empty titles and authors are skipped.
                        return filteredByRef.Where(h =>
                            h.Num.ToString().Contains(normalizedSearch) ||
                            (!string.IsNullOrEmpty(h.TitleFR) && h.TitleFR.RemoveDiacritics().ToLowerInvariant().Contains(normalizedSearch)) ||
                            (!string.IsNullOrEmpty(h.TitleEN) && h.TitleEN.RemoveDiacritics().ToLowerInvariant().Contains(normalizedSearch)) ||
                            (!string.IsNullOrEmpty(h.AuthorFr) && h.AuthorFr.RemoveDiacritics().ToLowerInvariant().Contains(normalizedSearch)) ||
                            (!string.IsNullOrEmpty(h.AuthorEn) && h.AuthorEn.RemoveDiacritics().ToLowerInvariant().Contains(normalizedSearch))
                        ).ToList();
                    }, token);

                // The results keep the order ToggleSort last chose.
                DisplayedHymns = new ObservableCollection<Hymns>(_isSortingByNumber
                    ? filtered.OrderBy(h => h.TitleFR, new AlphanumericComparer())
                    : filtered.OrderBy(h => h.Num));
                OnPropertyChanged(nameof(DisplayedHymns));
            }
            catch (OperationCanceledException)
            {
                // Annulation silencieuse, c'est normal
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Erreur lors du filtrage : " + ex.Message);
            }
        }

        /// <summary>
        /// Handler for FilterCommand. With no hymns loaded it empties the list and stops. Otherwise
        /// it stores the filter, a no-op when called from the SelectedFilter setter, and schedules
        /// a debounced search.
        /// </summary>
        private async void FilterByReference(string reference)
        {
            if (Hymns == null)
            {
                DisplayedHymns = new ObservableCollection<Hymns>();
                return;
            }

            SelectedFilter = reference;

            DebounceSearch();

            OnPropertyChanged(nameof(SelectedFilter));
        }

        /// <summary>
        /// Filter keys map to references case-insensitively: "RDM" selects reference "RMS" and
        /// "Star" keeps liked hymns. "Others" keeps everything that is neither CV nor RMS, null
        /// references included, and an unknown key keeps all hymns.
        /// </summary>
        private IEnumerable<Hymns> GetFilteredByReference()
        {
            return SelectedFilter switch
            {
                "ALL" => Hymns,
                "Star" => Hymns.Where(h => h.Liked),
                "CV" => Hymns.Where(h => h.Reference?.ToUpperInvariant() == "CV"),
                "RDM" => Hymns.Where(h => h.Reference?.ToUpperInvariant() == "RMS"),
                "Others" => Hymns.Where(h => h.Reference?.ToUpperInvariant() != "CV" && h.Reference?.ToUpperInvariant() != "RMS"),
                _ => Hymns
            };
        }

        /// <summary>
        /// The setter raises its notification and then calls FilterByReference, which raises it
        /// again; an unchanged value does neither.
        /// </summary>
        public string SelectedFilter { get => selectedFilter; set { if (selectedFilter != value) { selectedFilter = value; OnPropertyChanged(nameof(SelectedFilter)); FilterByReference(selectedFilter); } } }
        public Command<string> FilterCommand { get; }

        public event PropertyChangedEventHandler? PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                if (isRefreshing != value)
                {
                    isRefreshing = value;
                    OnPropertyChanged(nameof(IsRefreshing));
                }
            }

        }
        /// <summary>
        /// Culture-aware comparison that ignores case and symbols, so "O Dieu!" and "o dieu"
        /// compare as equal. The culture is captured when each comparer is built.
        /// </summary>
        public class AlphanumericComparer : IComparer<string>
        {
            public int Compare(string x, string y)
             => _compareInfo.Compare(x, y, CompareOptions.IgnoreCase | CompareOptions.IgnoreSymbols);

            readonly CompareInfo _compareInfo = CultureInfo.CurrentCulture.CompareInfo;
        }

    }

}
