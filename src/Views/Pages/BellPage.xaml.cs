/*
 * Loads the page's XAML layout and binds it to a new notification view model.
 */
using MINOVO.ViewModels;

namespace MINOVO.Views.Pages;

public partial class BellPage : ContentPage
{
    public BellPage()
    {
        InitializeComponent();
        // Each constructed page gets its own view model instance.
        BindingContext = new NotificationViewModel();
    }
}
