/*
 * Shows a set of daily suggestions in a content view that binds to itself. Each load probes
 * connectivity, then takes the list from the daily-content API when online. Otherwise it falls
 * back to the last saved copy, or to built-in defaults. The first four suggestions are displayed,
 * and a command toggles between those four and the whole list. IsLoading and MoreButtonText are
 * plain properties announced by explicit OnPropertyChanged calls, while DisplayedSuggestions
 * notifies through its own collection events.
 */
using MINOVO.APIs.DailyContentService;
using MINOVO.Helpers;
using MINOVO.Models;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace MINOVO.Views.Layout.Controls
{
    public partial class DailySuggestionCV : ContentView
    {
        /// <summary>
        /// The instance is created once and only its contents change, so bindings keep a single
        /// reference.
        /// </summary>
        public ObservableCollection<DailySuggestionModel> DisplayedSuggestions { get; set; }
        public ICommand ToggleMoreCommand { get; }
        /// <summary>
        /// Has no notification of its own; each assignment is followed by an OnPropertyChanged for
        /// it.
        /// </summary>
        public string MoreButtonText { get; set; }
        public bool IsLoading { get; set; } = true; // État de chargement

        /// <summary>
        /// Full list from the latest load; DisplayedSuggestions is rebuilt from it on every load
        /// and toggle.
        /// </summary>
        private List<DailySuggestionModel> AllSuggestions;
        /// <summary>
        /// False means only the first four suggestions are shown.
        /// </summary>
        private bool _isExpanded = false;

        public DailySuggestionCV()
        {
            InitializeComponent();
            DisplayedSuggestions = new ObservableCollection<DailySuggestionModel>();
            ToggleMoreCommand = new Command(ToggleMore);
            MoreButtonText = "Voir plus";
            // XAML bindings resolve against this view's own properties.
            BindingContext = this;
            // Started without awaiting, so the constructor returns while loading continues.
            LoadSuggestionsAsync();
        }

        /// <summary>
        /// Reloads through the same path as the constructor, which also collapses the list back to
        /// four items.
        /// </summary>
        public async Task RefreshData()
        {
            await LoadSuggestionsAsync();
        }

        /// <summary>
        /// Vérifie si l'appareil a accès à Internet
        /// </summary>
        private async Task<bool> IsInternetAvailable()
        {
            try
            {
                // Only a 204 No Content response counts as online; any other status, a timeout
                // after five seconds, or any exception gives false.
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

        private async Task LoadSuggestionsAsync()
        {
            IsLoading = true;
            OnPropertyChanged(nameof(IsLoading));

            try
            {
                // Every branch that does not use fresh API data ends in the same fallback: the
                // list saved under "LastDailySuggestions", else the built-in list. An exception in
                // the fetch or the save also leads there.
                if (await IsInternetAvailable())
                {
                    // **On utilise GetAllDailySuggestionsAsync() en cas de connexion**
                    var apiSuggestions = await DailyApiClient.DailyService.GetAllDailySuggestionsAsync();

                    if (apiSuggestions != null)
                    {
                        // Blank text fields get placeholder values, so the view never shows empty
                        // entries; Id, Date and HymnId are copied unchanged.
                        AllSuggestions = apiSuggestions
                            .Select(s => new DailySuggestionModel
                            {
                                Id = s.Id,
                                Title = string.IsNullOrWhiteSpace(s.Title) ? "Titre inconnu" : s.Title,
                                Message = string.IsNullOrWhiteSpace(s.Message) ? "Message manquant." : s.Message,
                                ImageUrl = string.IsNullOrWhiteSpace(s.ImageUrl) ? "f.png" : s.ImageUrl,
                                Reference = string.IsNullOrWhiteSpace(s.Reference) ? "Référence inconnue" : s.Reference,
                                Date = s.Date,
                                HymnId = s.HymnId
                            })
                            .ToList();

                        // **Sauvegarde les données récupérées en local**
                        StorageHelper.SaveObject("LastDailySuggestions", AllSuggestions);
                    }
                    else
                    {
                        // **Charge les suggestions sauvegardées si API vide**
                        AllSuggestions = StorageHelper.LoadObject<List<DailySuggestionModel>>("LastDailySuggestions")
                                          ?? DailySuggestionModel.GetSuggestions();
                    }
                }
                else
                {
                    // **Charge les données sauvegardées localement en l'absence d'Internet**
                    AllSuggestions = StorageHelper.LoadObject<List<DailySuggestionModel>>("LastDailySuggestions")
                                      ?? DailySuggestionModel.GetSuggestions();
                }
            }
            catch (Exception)
            {
                // **Si l'API échoue, on charge les suggestions locales**
                AllSuggestions = StorageHelper.LoadObject<List<DailySuggestionModel>>("LastDailySuggestions")
                                  ?? DailySuggestionModel.GetSuggestions();
            }

            // **Affichage des 4 premières suggestions**
            DisplayedSuggestions.Clear();
            // With fewer items, Take shows them all: a list of three shows three.
            foreach (var s in AllSuggestions.Take(4))
            {
                DisplayedSuggestions.Add(s);
            }
            // Resets to collapsed so the next toggle expands.
            _isExpanded = false;
            MoreButtonText = "Voir plus";

            IsLoading = false;
            OnPropertyChanged(nameof(IsLoading));
            OnPropertyChanged(nameof(MoreButtonText));
        }

        /// <summary>
        /// Rebuilds the displayed list from AllSuggestions, then flips _isExpanded. With ten items,
        /// collapsed shows four and "Voir plus"; one toggle shows all ten and "Voir moins"; another
        /// returns to four.
        /// </summary>
        private void ToggleMore()
        {
            DisplayedSuggestions.Clear();

            if (_isExpanded)
            {
                foreach (var s in AllSuggestions.Take(4))
                    DisplayedSuggestions.Add(s);
                MoreButtonText = "Voir plus";
            }
            else
            {
                foreach (var s in AllSuggestions)
                    DisplayedSuggestions.Add(s);
                MoreButtonText = "Voir moins";
            }

            _isExpanded = !_isExpanded;
            OnPropertyChanged(nameof(MoreButtonText));
        }
    }
}
