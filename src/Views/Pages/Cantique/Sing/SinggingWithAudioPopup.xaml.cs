using CommunityToolkit.Maui.Views;
using MINOVO.Models;
using MINOVO.ViewModels;

namespace MINOVO.Views.Pages.Cantique.Sing;

/// <summary>
/// Shows the hymn in the chosen language while its audio plays.
/// </summary>
public partial class SinggingWithAudioPopup : Popup
{
    public SinggingWithAudioPopup(Hymns hymn, string language)
    {
        InitializeComponent();
        BindingContext = new SinggingWithAudioViewModel(hymn, language);
    }

    private void OnCloseClicked(object sender, EventArgs e)
    {
        Close();
    }
}
