namespace MINOVO.Views.Pages;

/// <summary>
/// The reading page's background choices: "Aucun" or one of the app's images.
/// </summary>
public partial class ImageSelectionPage : ContentPage
{
    public List<string> Images { get; } = new() { "Aucun", "motif", "spla", "theme_light", "theme_dark" };

    public ImageSelectionPage()
    {
        InitializeComponent();
        BindingContext = this;
    }

    private async void OnImageTapped(object sender, TappedEventArgs e)
    {
        var imageName = (string)((Frame)sender).BindingContext;
        Preferences.Set("BackgroundImage", imageName);
        MessagingCenter.Send(this, "ImageSelected", imageName);
        await Shell.Current.GoToAsync("..");
    }
}
