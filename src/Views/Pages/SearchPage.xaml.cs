/*
 * Code-behind for a MAUI content page whose constructor loads its XAML-declared layout.
 */
namespace MINOVO.Views.Pages;

public partial class SearchPage : ContentPage
{
    public SearchPage()
    {
        InitializeComponent();
    }
}
