/*
 * Code-behind for a MAUI content page whose constructor builds its XAML layout and which declares
 * button click handlers.
 */
namespace MINOVO.Views.Pages;

public partial class Plan : ContentPage
{
    public Plan()
    {
        // Creates the XAML-declared controls and fields before the page is used.
        InitializeComponent();
    }

    private void OnAllButtonClicked(object sender, EventArgs e) { }
    private void OnMyButtonClicked(object sender, EventArgs e) { }

    private void OnCreateNewPlanButtonClicked(object sender, EventArgs e)
    {
    }
}
