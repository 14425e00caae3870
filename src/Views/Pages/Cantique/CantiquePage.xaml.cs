/*
 * Hymn list code-behind: owns its view model, loads it once, toggles the filter buttons on
 * HymnList messages and reloads on pull to refresh.
 */
using MINOVO.ViewModels;
using MINOVO.Views.Layout.Controls;

namespace MINOVO.Views.Pages.Cantique;

/// <summary>
/// The hymn list, with its filters, sort, search and pull to refresh.
/// </summary>
public partial class CantiquePage : ContentPage
{
    private readonly CantiqueViewModel viewModel = new();
    private bool initialized;

    public CantiquePage()
    {
        InitializeComponent();
        BindingContext = viewModel;
        MessagingCenter.Subscribe<HymnList>(this, "ShowFilterButtons", sender => FilterButtons.IsVisible = true);
        MessagingCenter.Subscribe<HymnList>(this, "HideFilterButtons", sender => FilterButtons.IsVisible = false);
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // OnAppearing runs on every return to the page; setting the flag before the await keeps
        // InitializeAsync to a single call.
        if (!initialized)
        {
            initialized = true;
            await viewModel.InitializeAsync();
        }
    }

    private async void OnRefreshing(object sender, EventArgs e)
    {
        await viewModel.RefreshHymnsAsync();
    }
}
