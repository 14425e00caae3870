using MINOVO.Views.Layout.Controls;
using System.Net;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Networking;
using MINOVO.Views.Popups;
using CommunityToolkit.Maui.Extensions;  
#if ANDROID
using AndroidApp = Android.App;
#endif

namespace MINOVO.Views.Pages;

public partial class MainPage : ContentPage
{
    
    
    public MainPage()
    {
        InitializeComponent();

        var settingsPage = new SettingPage();
        settingsPage.LoadTheme(); // Carica icona corretta

        BindingContext = this;
        
        if(!Preferences.Get("HasSeenOnboarding", false))
        {
             var onboardingScreen = new OnBoardingScreen();  
            // ✅ Utilizza CommunityToolkit.Maui per mostrare la finestra popup
            this.ShowPopup(onboardingScreen);
        }
    
    }

    bool _lastInternetAvailable = true;
    EventHandler<ConnectivityChangedEventArgs> _connectivityChanged;
    
    protected override async void OnAppearing()
    {
        base.OnAppearing();

        // --- Controlla connessione all’avvio ---
        _lastInternetAvailable = await IsInternetAvailable();
        if (!_lastInternetAvailable)
            await ShowSnackbar("Mode hors ligne", Color.FromHex("#9db0c3"), 8000);

        // --- Attiva monitoraggio connessione ---
        Connectivity.ConnectivityChanged -= _connectivityChanged;
        _connectivityChanged = async (s, e) =>
        {
            bool isNowOnline = await IsInternetAvailable();

            if (isNowOnline && !_lastInternetAvailable)
            {
                // da offline → online
                await ShowSnackbar("Connexion rétablie", Colors.Green, 4000);
            }
            else if (!isNowOnline && _lastInternetAvailable)
            {
                // da online → offline
                await ShowSnackbar("Mode hors ligne", Color.FromHex("#9db0c3"), 8000);
            }

            _lastInternetAvailable = isNowOnline;
        };
        Connectivity.ConnectivityChanged += _connectivityChanged;

        await SetGreetingMessage();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        Connectivity.ConnectivityChanged -= _connectivityChanged;
    }

    private async Task<bool> IsInternetAvailable()
    {
        try
        {
            using var client = new HttpClient();
            client.Timeout = TimeSpan.FromSeconds(5);
            var request = await client.GetAsync(MINOVO.Utils.Constants.ConnectivityProbeUrl);
            return request.StatusCode == HttpStatusCode.NoContent;
        }
        catch
        {
            return false;
        }
    }
    
    private async Task SetGreetingMessage()
    {
        var now = DateTime.Now;
        var selectedLanguage = Preferences.Get("SelectedLanguage", "FR");

        // 🔹 Calcola il saluto in base all'ora
        string greeting, worshipMessage;

        if (now.Hour >= 6 && now.Hour < 18)
        {
            greeting = selectedLanguage == "FR" ? "Bonjour" : "Good morning";
            worshipMessage = selectedLanguage == "FR" ? "Louez et adorez Dieu aujourd'hui" : "Praise and worship God today";
        }
        else
        {
            greeting = selectedLanguage == "FR" ? "Bonsoir" : "Good evening";
            worshipMessage = selectedLanguage == "FR" ? "Louez et adorez Dieu aujourd'hui" : "Praise and worship God today";
        }

        // 🔹 Assegna la prima scritta e l'icona PRIMA dell'animazione
        GreetingLabel.Text = greeting;
        GreetingIcon.Source = (now.Hour >= 6 && now.Hour < 18) ? "sunn.png" : "moon.png";

        // ✅ **Animazione di entrata per la prima scritta e icona**
        await Task.WhenAll(
            GreetingStack.FadeTo(1, 400),
            GreetingStack.TranslateTo(0, 0, 400, Easing.SinOut)
        );

        await Task.Delay(2000); // ✅ Pausa prima di cambiare la scritta

        // ✅ **Animazione SOLO per la scritta "Louez et adorez Dieu"**
        GreetingLabel.Opacity = 0;
        GreetingLabel.Text = worshipMessage;
        await GreetingLabel.FadeTo(1, 400);

        await Task.Delay(2000); // Mostra la scritta "Louez et adorez Dieu"

        // ✅ **Animazione di uscita**
        await Task.WhenAll(
            GreetingStack.FadeTo(0, 400),
            GreetingStack.TranslateTo(0, -10, 400, Easing.SinIn)
        );
    }
    
    
    private async void OnRefresh(object sender, EventArgs e)
    {
        GreetingLabel.Opacity = 0;
        await SetGreetingMessage();

        var online = await IsInternetAvailable();

        if (online)
        {
            // Aggiorna i dati dai server
            (DailyGCVSection.BindingContext as DailyLG_CV)?.LoadDailySuggestion();
            await (DailySuggestionSection.BindingContext as DailySuggestionCV)?.RefreshData();
            await (VideoSuggestionSection.BindingContext as VideoSuggestionCV)?.RefreshData();
        }

        refreshView.IsRefreshing = false;
    }
    
    
    private async Task ShowSnackbar(string message, Color backgroundColor, int durationMs = 3000)
    {
        Console.WriteLine("[Snackbar] Message: " + message);
        SnackbarLabel.Text = message;
        SnackbarLayout.BackgroundColor = backgroundColor;
        SnackbarLayout.IsVisible = true;

        // Animazione di entrata
        await SnackbarLayout.FadeTo(1, 250);
        await SnackbarLayout.TranslateTo(0, 0, 250);

        await Task.Delay(durationMs);

        // Animazione di uscita
        await SnackbarLayout.FadeTo(0, 250);
        await SnackbarLayout.TranslateTo(0, 30, 250);

        SnackbarLayout.IsVisible = false;
    }
 

}
